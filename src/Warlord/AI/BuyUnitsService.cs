/*
 * Spends an AI team's money at each of its unoccupied production buildings, starting with the
 * building nearest the enemy headquarters. A single determination service is shared across the
 * loop. Its enemy and income snapshot stays fixed, while each purchase lowers the team money that
 * the next building's choice reads.
 */
namespace Warlord.AI
{
    using System.Collections.Generic;
    using System.Linq;
    using Assets.Scripts.AI.Services;
    using Warlord.Cells;
    using Warlord.Teams;
    using Warlord.Extensions;
    using Warlord.Units;

    public class BuyUnitsService
    {
        public BuyUnitsService()
        {
        }

        public void Process(List<Cell> cells, Team team)
        {
            // Order them so that the most massive units are created in those cells where it is harder to reach.
            var idleBuildingsForUnits = cells
                .Where(c => c.HasBuilding() && c.GetBuilding().GetTeam() == team && c.GetBuilding().GetBuildingType().GetBuildableUnitTypes().Any() && !c.HasUnit())
                .OrderBy(c => team.GetDistanceToEnemyHeadquarter(cells, c));

            var service = new BuyUnitDeterminationService(cells, team);
            foreach (Cell cell in idleBuildingsForUnits)
            {
                IUnitType preferredUnitToBuy = service.GetUnitTypeToBuy(cell);
                if (preferredUnitToBuy != null)
                {
                    Unit.Create(cell, preferredUnitToBuy, team);
                    // The money is deducted right after creation, so the next building's
                    // affordability checks see the reduced balance.
                    team.SpendMoney(preferredUnitToBuy.GetPrice());
                }
            }
        }
    }
}
