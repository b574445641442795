/*
 * Positions a wide-shot unit using the repository's heat map. It may offer a move to the best flee
 * position, scored 6, and a move to the best move-up position, scored 5, so fleeing ranks above
 * advancing. Each candidate is used only when the heat map returns one and a fresh path map shows
 * it reachable this turn.
 */
using UnityEngine;
using Warlord.AI.Validations;
using Warlord.Actions;
using Warlord.Cells;
using Warlord.Services;
using Warlord.Units;

namespace Warlord.AI.Validations
{
    public class WideShotPositioningValidation : IAiValidation
    {
        private AiServiceRepository repository;

        public WideShotPositioningValidation(AiServiceRepository repository)
        {
            this.repository = repository;
        }

        public ValidationResult Process(Cell cellWithUnit)
        {
            ValidationResult validationResult = new ValidationResult();
            var fleeCell = repository.HeatMap.GetBestFleePositionOrNull(cellWithUnit);
            if (fleeCell != null)
            {
                var pathFinderMap = new PathFinderMap(
                    repository.GetWeather(),
                    cellWithUnit,
                    false
                );
                if (pathFinderMap.CanBeReachedInOneTurn(fleeCell))
                {
                    var pathFinderService = new PathFinderService();
                    // Because the target is reachable this turn, the full path from
                    // PathFinderService is used directly, with no trimming or length check.
                    var path = pathFinderService.GetPath(cellWithUnit, fleeCell, pathFinderMap);
                    validationResult.Add(
                        fleeCell,
                        new MoveAction(path),
                        6
                    );
                }
            }

            var moveUpCell = repository.HeatMap.GetBestMoveUpPositionOrNull(cellWithUnit);
            if (moveUpCell != null)
            {
                // This branch builds its own path map, so the move-up candidate is checked
                // independently of the flee candidate.
                var pathFinderMap = new PathFinderMap(
                    repository.GetWeather(),
                    cellWithUnit,
                    false
                );
                if (pathFinderMap.CanBeReachedInOneTurn(moveUpCell))
                {
                    var pathFinderService = new PathFinderService();
                    var path = pathFinderService.GetPath(cellWithUnit, moveUpCell, pathFinderMap);
                    validationResult.Add(
                        moveUpCell,
                        new MoveAction(path),
                        5
                    );
                }
            }
            return validationResult;
        }
    }
}
