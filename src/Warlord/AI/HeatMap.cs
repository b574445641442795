/*
 * Scores how dangerous each cell is for one team. For every enemy unit it adds that unit's lookup
 * damage against Rockets to each cell the enemy can attack, summing where ranges overlap. It is
 * built once in the constructor; cells that no enemy reaches are absent and treated as zero heat.
 * Two queries use it to move a wide-shot unit: fleeing from cells above 40 heat, and advancing
 * toward the enemy headquarters.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Warlord.Cells;
using Warlord.Combat;
using Warlord.Extensions;
using Warlord.Services;
using Warlord.Teams;
using Warlord.Units;
using Warlord.Utils;

namespace Warlord.AI
{
    public class HeatMap
    {
        private readonly List<Cell> cells;
        private readonly Team team;
        private readonly Weather weather;
        private readonly Dictionary<Cell, float> heatByCell;

        public HeatMap(List<Cell> cells, Team team, Weather weather)
        {
            this.cells = cells;
            this.team = team;
            this.weather = weather;
            var unitsAttackableCellsService = new UnitsAttackableCellsService();
            heatByCell = new Dictionary<Cell, float>();
            var enemyCellsWithUnits = cells.Where(c => c.HasUnit() && c.GetUnit().GetTeam() != team).ToList();
            foreach (var enemyCellWithUnit in enemyCellsWithUnits)
            {
                // Damage against Rockets is used as the target type for every enemy, whichever
                // unit later reads the map.
                var damage = CombatCharacteristics.GetDamageLookup(enemyCellWithUnit.GetUnit().GetUnitType().GetType(), typeof(Rockets));
                var enemyAttackableCells = unitsAttackableCellsService.GetAllAttackableCells(weather, enemyCellWithUnit);
                foreach (var cell in enemyAttackableCells)
                {
                    if (heatByCell.ContainsKey(cell))
                    {
                        // Overlapping threats add up: enemies dealing 30 and 25 that both reach a
                        // cell give it 55.
                        heatByCell[cell] += damage;
                    }
                    else
                    {
                        heatByCell.Add(cell, damage);
                    }
                }
            }
        }

        public Cell GetBestFleePositionOrNull(Cell cellWithWideShotUnit)
        {
            var pathFinderMap = new PathFinderMap(weather, cellWithWideShotUnit, false);
            // Only a unit on a critical cell flees. It picks the reachable non-critical cell with
            // the lowest heat, or returns null if none is safe.
            if (PositionCauseCriticalDamage(cellWithWideShotUnit))
            {
                return pathFinderMap.GetCellsThatCanBeMovedTo().Keys.Where(c => !PositionCauseCriticalDamage(c)).OrderBy((c) => heatByCell.ContainsKey(c) ? heatByCell[c] : 0).FirstOrDefault();
            }

            return null;
        }

        private bool PositionCauseCriticalDamage(Cell cell)
        {
            // The threshold is strictly greater than 40, so a cell at exactly 40 is not critical.
            return heatByCell.ContainsKey(cell) && heatByCell[cell] > 40;
        }

        public Cell GetBestMoveUpPositionOrNull(Cell cellWithWideShotUnit)
        {
            var pathFinderMap = new PathFinderMap(weather, cellWithWideShotUnit, false);
            var enemyBaseCell = team.GetEnemyHeadquarterCell(cells);
            // Returns null when the enemy headquarters is missing or cannot be reached even over
            // several turns.
            if (enemyBaseCell != null && pathFinderMap.CanBeReachedInMultipleTurns(enemyBaseCell))
            {
                var pathFinderService = new PathFinderService();
                var path = pathFinderService.GetPath(cellWithWideShotUnit, enemyBaseCell, pathFinderMap);
                var trimmedPath = pathFinderService.CutCellsThatCantBeReachedInSingleTurn(path, pathFinderMap);
                // A one-turn slice with fewer than two cells yields null; otherwise its last cell
                // is the target position.
                if (trimmedPath.Count >= 2)
                {
                    return trimmedPath.Last();
                }
            }

            return null;
        }
    }
}
