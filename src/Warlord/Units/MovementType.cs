/*
 * Terrain class a unit moves in, returned by IUnitType.GetMovementType.
 */
namespace Warlord.Units
{
    public enum MovementType
    {
        LAND,
        AIR,
        WATER
    }
}
