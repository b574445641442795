/*
 * Returns the team's unit cells sorted by a rank derived from each unit type's abilities, so units
 * are processed in that order. Units with a wide shot come first, then ordinary units, then
 * building capturers, and transports last. The sort is stable, so units with equal ranks keep
 * their order from the cell list.
 */
namespace Warlord.AI
{
    using System.Linq;
    using System.Collections.Generic;
    using Warlord.Cells;
    using Warlord.Teams;
    using Warlord.Units;

    public class UnitProcessOrderService
    {
        public UnitProcessOrderService()
        {
        }

        public List<Cell> GetProcessOrderedCellsWithUnits(List<Cell> cells, Team team)
        {
            // The order is important because the first state of the cell changes during the process.
            var cellsWithUnits = cells
                .Where(c => c.HasUnit() && c.GetUnit().GetTeam() == team)
                .OrderBy(c => this.GetOrderNumber(c.GetUnit().GetUnitType()))
                .ToList();

            return cellsWithUnits;
        }

        private int GetOrderNumber(IUnitType unitType)
        {
            // The capture check comes before the wide-shot check, so a type that can capture ranks
            // 2 even if it also has a wide shot.
            if (unitType.CanCaptureBuilding())
            {
                return 2;
            }
            if (unitType.GetUnitTypesThatCanBeTransported().Any())
            {
                return 3;
            }
            if (unitType.GetWideShot() != null)
            {
                return 0;
            }

            return 1;
        }
    }
}
