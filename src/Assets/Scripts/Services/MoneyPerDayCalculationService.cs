/*
 * Sums the per-turn money of every building on the given cells owned by the given team, as that
 * team's daily income. With no such building the sum is 0.
 */
using System.Collections.Generic;
using System.Linq;
using Warlord.Cells;
using Warlord.Teams;

namespace Assets.Scripts.Services
{
    public class MoneyPerDayCalculationService
    {
        public MoneyPerDayCalculationService()
        {
        }

        public float GetMoneyPerDay(List<Cell> cells, Team team)
        {
            return cells.Where(c => c.HasBuilding() && c.GetBuilding().GetTeam() == team).Sum(c => c.GetBuilding().GetBuildingType().GetAmountOfMoneyPerTurn());
        }
    }
}
