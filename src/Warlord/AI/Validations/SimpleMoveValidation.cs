/*
 * Proposes plain moves for the unit on the given cell in one of two modes, chosen by its energy.
 * Below 70 energy it heads for healing cells whose building cannot produce units, and targets
 * reachable this turn outscore later ones. Otherwise, if it stands on a capturable building it
 * cannot capture itself, it is offered moves to reachable cells without a building. In both modes
 * a move is emitted only when its trimmed path has more than one cell.
 */
using System.Collections.Generic;
using System.Linq;
using Warlord.AI.Validations;
using Warlord.Cells;
using Warlord.Actions;
using Warlord.Units;
using UnityEngine;

namespace Warlord.AI.Validations
{
    public class SimpleMoveValidation : IAiValidation
    {
        private AiServiceRepository repository;

        public SimpleMoveValidation(AiServiceRepository repository)
        {
            this.repository = repository;
        }

        public ValidationResult Process(Cell cellWithUnit)
        {
            PathFinderMap pathFinderMap = new PathFinderMap(
                repository.GetWeather(),
                cellWithUnit,
                false
            );
            var potentiallyBetterPositionCells = repository.GetCellsWhereUnitCanHeal(cellWithUnit);
            // Keeps only heal cells whose building has no buildable unit types, so production
            // buildings are never chosen as heal targets here.
            potentiallyBetterPositionCells = potentiallyBetterPositionCells.Where(
                c => c.GetBuilding().GetBuildingType().GetBuildableUnitTypes().Any()==false
            ).ToList();
            ValidationResult validationResult = new ValidationResult();
            // The threshold is strict: a unit at exactly 70 energy takes the other branch.
            bool needHeal = cellWithUnit.GetUnit().GetEnergy() < 70;
            if (needHeal)
            {
                foreach (Cell cell in potentiallyBetterPositionCells)
                {
                    if (pathFinderMap.CanBeReachedInMultipleTurns(cell))
                    {
                        var path = repository.GetTrimmedPath(
                            cellWithUnit,
                            cell,
                            pathFinderMap
                        );
                        if (path.Count > 1) {
                            if (pathFinderMap.CanBeReachedInOneTurn(cell))
                            {
                                // Reachable this turn: scored by missing energy plus 200, so a unit
                                // at 40 energy scores 260.
                                validationResult.Add(
                                    cell,
                                    new MoveAction(path),
                                    100 - cellWithUnit.GetUnit().GetEnergy() + 200
                                );
                            }
                            else 
                            {
                                // Not reachable this turn: scored by remaining movement (below zero
                                // here) plus 200, which is below the least the one-turn branch gives.
                                validationResult.Add(
                                    cell,
                                    new MoveAction(path),
                                    pathFinderMap.GetRemainingPower(cell) + 200
                                );
                            }
                        }
                    }
                }
            }
            else
            {
                // All three conditions must hold. When not healing, a unit that can capture, or
                // one standing on an empty or non-capturable cell, gets no move at all.
                if (cellWithUnit.HasBuilding() && 
                    cellWithUnit.GetBuilding().GetBuildingType().CanBeCaptured() && 
                    cellWithUnit.GetUnit().GetUnitType().CanCaptureBuilding() == false)
                {
                    Dictionary<Cell, string> cellsWithUnitsThatCanBeMovedTo = pathFinderMap.GetCellsThatCanBeMovedTo();
                    // Removing the start cell keeps the unit from being offered its own position.
                    cellsWithUnitsThatCanBeMovedTo.Remove(cellWithUnit);
                    // Only cells without a building qualify, so the unit never steps onto another
                    // building, capturable or not.
                    var cellsThatCanBeMovedTo = cellsWithUnitsThatCanBeMovedTo.Keys.Where(c => c.HasBuilding() == false).ToList();
                    foreach (Cell cell in cellsThatCanBeMovedTo)
                    {
                        var path = repository.GetTrimmedPath(
                            cellWithUnit,
                            cell,
                            pathFinderMap
                        );
                        if (path is not null && path.Count > 1)
                        {
                            // Scored by remaining movement alone, so the reachable empty cells
                            // that cost least to reach rank highest.
                            validationResult.Add(
                                cell,
                                new MoveAction(path),
                                pathFinderMap.GetRemainingPower(cell)
                            );

                        }
                    }
                }
            }
            return validationResult;
        }
    }
}
