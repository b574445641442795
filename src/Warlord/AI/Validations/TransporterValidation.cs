/*
 * Plans moves for a transport unit relative to its team's headquarters, and returns nothing when
 * the team has none. A loaded transporter scores the neighbors of candidate buildings as drop-off
 * points: it unloads at once where a neighbor is reachable this turn and moves toward it
 * otherwise. An empty transporter instead moves toward neighbors of the units the repository lists
 * for pickup. Both candidate lists arrive sorted from the repository, and the helpers add every
 * action to the one ValidationResult passed down to them.
 */
using System.Collections.Generic;
using System.Linq;
using Warlord.Actions;
using Warlord.AI.Validations;
using Warlord.Cells;
using Warlord.Teams;
using Warlord.Units;
namespace Warlord.AI.Validations
{
    public class TransporterValidation : IAiValidation
    {
        private AiServiceRepository repository;

        public TransporterValidation(AiServiceRepository repository)
        {
            this.repository = repository;
        }

        public ValidationResult Process(Cell cellWithUnit)
        {
            ValidationResult validationResult = new ValidationResult();
            PathFinderMap pathFinderMap = new PathFinderMap(
                repository.GetWeather(),
                cellWithUnit,
                false
            );
            // The headquarters cell anchors the unload scoring, and without it no action of either
            // kind is proposed.
            var headquarter = repository.GetHqCell(cellWithUnit.GetUnit().GetTeam());
            if(headquarter == null)
            {
                return validationResult;
            }
            if (cellWithUnit.GetUnit().HasPassenger())
            {
                //for simplicity only unload at neighbor buildings
                List<Cell> cellsWithBuildingsToUnload = repository.GetCellsWithBuildingsToUnloadOrderedByDistanceDesc(
                        cellWithUnit.GetUnit().GetTeam(),
                        pathFinderMap
                );
                // Each pass takes the first cell and then removes it. This walks the list in the
                // repository's order and leaves the list empty afterwards.
                while (cellsWithBuildingsToUnload.Any())
                {
                    var cell = cellsWithBuildingsToUnload.First();
                    // Every neighbor of the building is tried as a drop-off spot, so one building
                    // can receive several scored entries.
                    foreach (var neighbor in cell.GetNeighbors())
                    {
                        ProcessPossibleUnloadPosition(repository.GetWeather(), cellWithUnit, validationResult, pathFinderMap, cell, neighbor, headquarter);
                    }
                    cellsWithBuildingsToUnload.Remove(cell);
                }
            }
            else
            {
                //find unit which needs to be picked up
                List<Cell> cellsWithPlayerUnits = repository.GetCellsWithUnitsToPickupOrderedByDistanceAsc(
                        cellWithUnit.GetUnit().GetTeam(),
                        pathFinderMap);
                while (cellsWithPlayerUnits.Any())
                {
                    var cell = cellsWithPlayerUnits.First();
                    foreach (var neighbor in cell.GetNeighbors())
                    {
                        // Every neighbor of the waiting unit is tried as an approach spot.
                        ProcessPossiblePickupPosition(cellWithUnit, validationResult, pathFinderMap, cell, neighbor);
                    }
                    cellsWithPlayerUnits.Remove(cell);
                }
            }
            return validationResult;
        }

        /// <summary>
        /// Scores one neighbor of a unit waiting for pickup. Only a MoveAction toward that neighbor
        /// is ever created here; no pickup action is.
        /// </summary>
        private void ProcessPossiblePickupPosition(Cell cellWithUnit, ValidationResult result, PathFinderMap pathFinderMap, Cell pickupUnitCell, Cell neighbor)
        {
            if (pathFinderMap.CanBeReachedInMultipleTurns(neighbor))
            {
                var path = repository.GetTrimmedPath(
                    cellWithUnit,
                    neighbor,
                    pathFinderMap
                );
                if (path.Count > 1)
                {
                    // Remaining movement at the neighbor plus 100, e.g. 30 becomes 130, and 26
                    // when not reachable this turn.
                    var value = pathFinderMap.GetRemainingPower(neighbor) + 100;
                    //lower value when it cant reach the cell this turn
                    value = pathFinderMap.CanBeReachedInOneTurn(neighbor) ? value : value * 0.2f;
                    // Keyed by the neighbor cell itself, unlike unload entries, which are keyed by
                    // the building.
                    result.Add(
                        neighbor,
                        new MoveAction(path),
                        value
                    );
                }
            }
        }

        /// <summary>
        /// Scores one neighbor of a candidate building as a drop-off spot. The action targets the
        /// neighbor, but the entry is keyed by the building cell.
        /// </summary>
        private void ProcessPossibleUnloadPosition(Warlord.Utils.Weather weather,Cell cellWithUnit, ValidationResult result, PathFinderMap pathFinderMap, Cell building, Cell neighbor, Cell headquarter)
        {
            if (pathFinderMap.CanBeReachedInMultipleTurns(neighbor))
            {
                // Farther from headquarters scores higher, plus 20 for a building that produces
                // units and 30 when it is neutral, e.g. 10 + 20 + 30 = 60, or 48
                // when not reachable this turn.
                float distance = (building.DistanceTo(headquarter));
                distance += building.GetBuilding().GetBuildingType().GetBuildableUnitTypes().Any() ? 20 : 0;
                distance += building.GetBuilding().GetTeam().GetTeamTypeId() == TeamTypeId.Neutral ? 30 : 0;
                //lower value when it cant reach the cell this turn
                distance = pathFinderMap.CanBeReachedInOneTurn(neighbor) ? distance : distance * 0.8f;
                // Reachable this turn: the transporter unloads onto the neighbor directly and
                // keeps the full value.
                if (pathFinderMap.CanBeReachedInOneTurn(neighbor))
                {
                    TransportUnloadAction transportUnloadAction = new TransportUnloadAction(
                        weather,
                        cellWithUnit,
                        neighbor,
                        building
                    );
                    result.Add(
                        building,
                        transportUnloadAction,
                        distance
                    );
                }
                else if (pathFinderMap.CanBeReachedInMultipleTurns(neighbor))
                {
                    // Otherwise the transporter only travels along the trimmed path toward the
                    // neighbor, carrying the reduced value.
                    var path = repository.GetTrimmedPath(
                        cellWithUnit,
                        neighbor,
                        pathFinderMap
                    );
                    if (path.Count > 1)
                    {
                        var moveAction = new MoveAction(path);
                        result.Add(
                            building,
                            moveAction,
                            distance
                        );
                    }
                }
            }
        }
    }
}
