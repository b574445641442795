/*
 * Holds one unit type's movement costs and turns a single step between two cells into a power cost
 * for PathFinderMapFactory. The cost sums a height term, a terrain term, a forest surcharge for
 * land units, a street discount and an enemy-unit surcharge. A total of 10000 or more means the
 * step is not allowed and returns null; any other total is scaled by the weather.
 */
using Warlord.Cells;
using Warlord.Utils;

namespace Warlord.Units
{
    public class PathPenalty
    {
        private float height;
        private float lowland;
        private float water;
        private float buildingAndStreetBonus;

        public PathPenalty(float height, float lowland, float water, float streetBonus)
        {
            // This only logs a warning and construction continues. A bonus above the lowland cost
            // can make a flat street step negative, which would add power.
            if (streetBonus > lowland)
            {
                UnityEngine.Debug.LogWarning("building- and streetbonus should not be higher than lowland cost");
            }


            this.height = height;
            this.lowland = lowland;
            this.water = water;
            this.buildingAndStreetBonus = streetBonus;
        }

        public float? GetCost(Weather weather, Cell from, Cell to, Unit movingUnit)
        {
            // Height difference is measured in sixths. For example, heights 2 and 5 give 0.5,
            // which times an Apc's 10000 height cost adds 5000.
            float heightDifference = UnityEngine.Mathf.Abs(to.CellType.GetHeight() - from.CellType.GetHeight()) / 6;
            float cost = heightDifference * height;

            // Harbors and cells holding a TransportShip charge by the mover's kind rather than by
            // terrain: lowland for LAND, nothing for AIR and water for WATER.
            if (to.HasBuilding() && to.GetBuilding().GetBuildingType().GetType() == typeof(Buildings.Harbor) ||
                to.HasUnit() && to.GetUnit().GetUnitType().GetType() == typeof(TransportShip))
            {
                switch (movingUnit.GetUnitType().GetMovementType())
                {
                    case MovementType.LAND:
                        cost += lowland;
                        break;
                    case MovementType.AIR:
                        cost += 0;
                        break;
                    case MovementType.WATER:
                        cost += water;
                        break;
                }
            }
            else
            {
                // Outside harbors and transport ships, water cells cost the water value and all
                // other cells cost the lowland value.
                cost += to.CellType.IsWater() ? water : lowland;
            }

            if (to.HasBuilding() && to.GetBuilding().GetBuildingType().GetType() == typeof(Buildings.Trees) &&
                movingUnit.GetUnitType().GetMovementType() == MovementType.LAND)
            {
                cost += 20;
            }

            if (to.HasStreet())
            {
                cost -= buildingAndStreetBonus;
            }

            if (to.HasUnit() && movingUnit.GetTeam() != to.GetUnit().GetTeam())
            {
                // This surcharge alone reaches the cutoff, so enemy cells are blocked unless the
                // street discount outweighs the other terms.
                cost += 10000;
            }

            float? returnValue = null;
            if (cost < 10000)
            {
                // Weather scales only allowed costs, after the cutoff test; for example, a cost of
                // 25 with an influence of 1.5 becomes 37.5.
                returnValue = cost * weather.GetMovementPenaltyInfluence();
            }

            return returnValue;
        }
    }
}
