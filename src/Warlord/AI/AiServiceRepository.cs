/*
 * Query layer for the AI validations. It wraps the shared cell list and weather, and builds a
 * HeatMap of enemy threat for one team when constructed. Each query filters the whole cell list
 * with LINQ when called, so its result reflects the board at that moment. The heat map, by
 * contrast, stays as it was at construction. The path helper returns the part of a multi-turn path
 * that a unit can cover this turn.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Warlord.Buildings;
using Warlord.Cells;
using Warlord.Extensions;
using Warlord.Services;
using Warlord.Teams;
using Warlord.Units;
using Warlord.Utils;

namespace Warlord.AI
{
    public class AiServiceRepository
    {
        private readonly List<Cell> cells;
        private readonly Weather weather;
        /// <summary>
        /// Computed once in the constructor and never refreshed; callers needing an updated threat
        /// map must create a new repository.
        /// </summary>
        public HeatMap HeatMap;

        public AiServiceRepository(List<Cell> cells, Weather weather, Team team)
        {
            this.cells = cells;
            this.weather = weather;
            HeatMap = new HeatMap(cells, team, weather);
        }

        public Weather GetWeather() => weather;

        public List<Cell> GetTrimmedPath(Cell from, Cell to, PathFinderMap pathFinderMap)
        {
            // This check only logs; the path lookup still runs either way.
            if (!pathFinderMap.CanBeReachedInMultipleTurns(to))
            {
                Debug.LogError("requested illegal path");
            }

            var pathFinderService = new PathFinderService();
            var path = pathFinderService.GetPath(from, to, pathFinderMap);
            if (path == null)
            {
                // A null path is logged, then still passed on to the trimming call.
                Debug.LogError("path is null");
            }

            // Keeps only the leading cells that the unit can reach within a single turn's
            // movement.
            var trimmedPath = pathFinderService.CutCellsThatCantBeReachedInSingleTurn(path, pathFinderMap);
            return trimmedPath;
        }

        public List<Cell> GetCapturableBuildingCells(Cell cellWithUnit)
        {
            var team = cellWithUnit.GetUnit().GetTeam();
            // A building qualifies when it is capturable, not owned by the unit's team, and either
            // empty or occupied by this same unit, so a capture in progress stays a target.
            var result = cells.Where(c => c.HasBuilding()
                                          && c.GetBuilding().GetTeam() != team
                                          && (!c.HasUnit() || (c.HasUnit() && c == cellWithUnit))
                                          && c.GetBuilding().GetBuildingType().CanBeCaptured()).ToList();
            return result;
        }

        public List<Cell> GetCellsWithEnemies(Team team)
        {
            var result = cells.Where(c => c.HasUnit() && c.GetUnit().GetTeam() != team).ToList();
            return result;
        }

        public List<Cell> GetCellsWhereUnitCanHeal(Cell cellWithUnit)
        {
            // Own-team buildings with a nonzero heal amount, either empty or already occupied by
            // the asking unit.
            var result = cells.Where(c => c.HasBuilding()
                                          && (!c.HasUnit() || c == cellWithUnit)
                                          && c.GetBuilding().GetBuildingType().GetUnitHealAmount() != 0
                                          && c.GetBuilding().GetTeam() == cellWithUnit.GetUnit().GetTeam())
                .ToList();
            return result;
        }


        /// <summary>
        /// Own capturing units that can be reached, excluding those standing on buildings other
        /// than own capturable ones. They are sorted by remaining power, highest first: units at 5
        /// and 2 come out as 5, then 2.
        /// </summary>
        public List<Cell> GetCellsWithUnitsToPickupOrderedByDistanceAsc(Team team, PathFinderMap map)
        {
            var result = cells.Where(c => c.HasUnit()
                                          && c.GetUnit().GetTeam() == team
                                          && c.GetUnit().GetUnitType().CanCaptureBuilding()
                                          && map.CanBeReachedInMultipleTurns(c)
                                          && (!c.HasBuilding() || c.HasBuilding() && c.GetBuilding().GetBuildingType().CanBeCaptured() && c.GetBuilding().GetTeam() == team))
                .OrderByDescending(c => map.GetRemainingPower(c))
                .ToList();
            return result;
        }

        /// <summary>
        /// Neutral buildings sort before enemy ones, then by remaining power ascending. A neutral
        /// cell at 3 precedes an enemy cell at 1, and a neutral cell at 1 precedes a neutral cell
        /// at 3.
        /// </summary>
        public List<Cell> GetCellsWithBuildingsToUnloadOrderedByDistanceDesc(Team team, PathFinderMap map)
        {
            var result = cells.Where(c => c.HasBuilding() && c.GetBuilding().GetBuildingType().CanBeCaptured()
                                          && c.GetBuilding().GetTeam() != team
                                          && !c.HasUnit()
                                          && map.CanBeReachedInMultipleTurns(c))
                .OrderBy(c => c.GetBuilding().GetTeam().GetTeamTypeId() == TeamTypeId.Neutral ? 0 : 1) // prefer neutral (to capture buildings)
                .ThenBy(c => map.GetRemainingPower(c))
                .ToList();
            return result;
        }

        public List<Cell> GetCellsWithTransportUnits(Team team, PathFinderMap map, IUnitType unitType)
        {
            // Matches on the runtime Type of the given unit type; the transport must be an own
            // unit with no passenger and a remaining power that is not negative.
            var result = cells.Where(c => c.HasUnit()
                                          && c.GetUnit().GetUnitType().GetUnitTypesThatCanBeTransported().Contains(unitType.GetType())
                                          && c.GetUnit().GetTeam() == team
                                          && !c.GetUnit().HasPassenger()
                                          && map.GetRemainingPower(c) >= 0).ToList();
            return result;
        }

        public Cell GetHqCell(Team team)
        {
            // Returns null when the team has no headquarters, and throws if more than one matches.
            var result = cells.SingleOrDefault(c => c.HasBuilding() && c.GetBuilding().GetTeam() == team && c.GetBuilding().GetBuildingType().GetType() == typeof(Headquarter));
            return result;
        }

        public List<Cell> GetUnitsToWideShotAttack(Cell cellWithUnit)
        {
            var calculationService = new WideShotCalculationService();
            // Passes the unit's own cell as both attacker and firing position, so only targets
            // attackable from where it stands now count.
            var result = calculationService.GetAttackableWideShotCellsWithEnemies(weather, cellWithUnit, cellWithUnit);
            return result;
        }
        
    }
}
