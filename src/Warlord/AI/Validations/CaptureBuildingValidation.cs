/*
 * Proposes capture moves for the unit on the given cell. A capturable building from the repository
 * is kept only if the unit could capture it within three turns at its current energy, and only if
 * the path map can reach it at all. Buildings reachable this turn get a CaptureAction; the rest
 * get a MoveAction along the trimmed path toward them. Both kinds are scored from GetEvaluation.
 */
using Warlord.Actions;
using Warlord.AI.Validations;
using Warlord.Cells;
using Warlord.Units;
namespace Warlord.AI.Validations
{
    public class CaptureBuildingValidation : IAiValidation
    {
        private AiServiceRepository repository;

        public CaptureBuildingValidation(AiServiceRepository repository)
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
            var capturableCells = repository.GetCapturableBuildingCells(cellWithUnit);
            ValidationResult validationResult = new ValidationResult();
            foreach (var cell in capturableCells)
            {
                // Capture resistance divided by the unit's energy. For example, resistance 200 at
                // energy 100 gives 2 turns and is kept, while at energy 50 it gives 4 and the
                // building is skipped.
                float turnsUntilCapture = cell.GetBuilding().GetCaptureResistance() / cellWithUnit.GetUnit().GetEnergy();
                if(turnsUntilCapture > 3) continue;
                if (pathFinderMap.CanBeReachedInMultipleTurns(cell))
                {
                    var buildingEvaluation = GetEvaluation(
                        pathFinderMap.GetRemainingPower(cell),
                        cell.GetBuilding().GetBuildingType().GetAmountOfMoneyPerTurn()
                    );
                    // Together with the factor on the Add call below, a target reachable this turn
                    // scores its evaluation times 100, so 82 becomes 8200.
                    buildingEvaluation = pathFinderMap.CanBeReachedInOneTurn(cell) ? buildingEvaluation * 10 : buildingEvaluation;
                    if (pathFinderMap.CanBeReachedInOneTurn(cell))
                    {
                        validationResult.Add(
                            cell,
                            new CaptureAction(
                                repository.GetWeather(), 
                                cellWithUnit, 
                                cell, 
                                null
                            ),
                            buildingEvaluation*10
                        );
                    }
                    else
                    {
                        var path = repository.GetTrimmedPath(
                            cellWithUnit,
                            cell,
                            pathFinderMap
                        );
                        if (path.Count > 1)
                        {
                            // A building reached in a later turn scores half its evaluation, so 82
                            // gives 41.
                            validationResult.Add(
                                cell,
                                new MoveAction(path),
                                buildingEvaluation * 0.5f
                            );
                        }
                    }
                }
            }

            return validationResult;
        }
        private static float GetEvaluation(float pathMapValue, float buildingMoneyPerTurn)
        {
            // Base 30, plus a tenth of the remaining movement, plus a twentieth of the income per
            // turn. For example, remaining 20 and income 1000 give 30 + 2 + 50 = 82.
            return 30 + pathMapValue / 10 + buildingMoneyPerTurn / 20;
        }
    }
}
