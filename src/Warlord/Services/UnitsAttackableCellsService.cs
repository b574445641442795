/*
 * Finds the cells a unit can attack, with the rule chosen by whether its unit type has a wide
 * shot. Without one, reach is the neighbors of the cell it attacks from; with one, the range is
 * left to WideShotCalculationService. GetAttackableEnemies keeps only cells holding another team's
 * unit, seen from a planned attack position. GetAllAttackableCells lists every cell in reach,
 * whatever occupies it.
 */
using System.Collections.Generic;
using System.Linq;
using Warlord.Cells;
using Warlord.Combat;
using Warlord.Units;
using Warlord.Utils;

namespace Warlord.Services
{
    public class UnitsAttackableCellsService
    {
        public UnitsAttackableCellsService()
        {
        }

        public List<Cell> GetAttackableEnemies(Weather weather, Cell cellWithUnit, Cell cellWhereUnitIsGoingToAttack)
        {
            Unit unit = cellWithUnit.GetUnit();
            // A null wide shot means the unit can only hit adjacent cells.
            if (unit.GetUnitType().GetWideShot() == null)
            {
                return cellWhereUnitIsGoingToAttack.GetNeighbors()
                    .Where(c => c.HasUnit() && c.GetUnit().GetTeam() != unit.GetTeam())
                    .ToList();
            }

            WideShotCalculationService wideShotCalculationService = new WideShotCalculationService();
            return wideShotCalculationService.GetAttackableWideShotCellsWithEnemies(weather, cellWithUnit, cellWhereUnitIsGoingToAttack);
        }

        public List<Cell> GetAllAttackableCells(Weather weather, Cell cellWithUnit)
        {
            Unit unit = cellWithUnit.GetUnit();
            // Unit types that cannot attack get an empty list, never null.
            if (!CombatCharacteristics.CanAttack(unit.GetUnitType()))
            {
                return new List<Cell>();
            }

            if (unit.GetUnitType().GetWideShot() == null)
            {
                // Every cell the unit can move to contributes its neighbors. Distinct drops
                // repeats, so a neighbor shared by two reachable cells appears once.
                PathFinderMap pathFinderMap = new PathFinderMap(weather, cellWithUnit, false);
                List<Cell> cells = pathFinderMap
                    .GetCellsThatCanBeMovedTo().Keys.SelectMany(c => c
                        .GetNeighbors()).Distinct().ToList();
                return cells;
            }

            // Wide-shot reach is measured only from the unit's current cell, not from the cells it
            // could move to.
            WideShotCalculationService wideShotCalculationService = new WideShotCalculationService();
            return wideShotCalculationService.GetAttackableWideShotCells(weather, cellWithUnit);
        }
    }
}
