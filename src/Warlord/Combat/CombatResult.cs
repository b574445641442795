/*
 * Holds the damage values from one fight, one for the attacking unit and one for the defending
 * unit, fixed once the constructor sets them.
 */
namespace Warlord.Combat
{
    public class CombatResult
    {
        public readonly float DamageToAttackingUnit;
        public readonly float DamageToDefendingUnit;

        public CombatResult(float damageToAttackingUnit, float damageToDefendingUnit)
        {
            DamageToAttackingUnit = damageToAttackingUnit;
            DamageToDefendingUnit = damageToDefendingUnit;
        }
    }
}
