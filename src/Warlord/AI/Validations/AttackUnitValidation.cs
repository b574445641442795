/*
 * Scores attacks on every enemy unit by trying each cell next to it as a position for the acting
 * unit. A position is kept when its combat money balance is positive and the unit can reach it
 * over some number of turns. If it is reachable in one turn it yields an AttackAction; otherwise
 * it yields a MoveAction along the trimmed path. The two helpers rescale the score before it is
 * weighted.
 */
using Warlord.Actions;
using Warlord.Cells;
using Warlord.Services;
using Warlord.Units;

namespace Warlord.AI.Validations
{
    public class AttackUnitValidation : IAiValidation
    {
        private AiServiceRepository repository;

        public AttackUnitValidation(AiServiceRepository repository)
        {
            this.repository = repository;
        }

        public ValidationResult Process(Cell cellWithUnit)
        {
            var calculation = new CombatCalculationService();
            var map = new PathFinderMap(repository.GetWeather(), cellWithUnit, false);
            var result = new ValidationResult();
            var cellsWithEnemies = repository.GetCellsWithEnemies(cellWithUnit.GetUnit().GetTeam());

            foreach (var cellWithEnemy in cellsWithEnemies)
            {
                var neighbors = cellWithEnemy.GetNeighbors();
                foreach (var neighbor in neighbors)
                {
                    // The balance is computed for fighting from this neighbor cell, so each
                    // neighbor of the same enemy gets its own score.
                    float evaluation = calculation.GetCombatMoneyBalance(repository.GetWeather(), neighbor, cellWithUnit.GetUnit(), cellWithEnemy, cellWithEnemy.GetUnit());
                    bool hasExpectedProfit = evaluation > 0;
                    bool isReachable = map.CanBeReachedInMultipleTurns(neighbor);

                    // Only positive balances pass this check, and the helpers then multiply by
                    // positive factors, so the score stays positive.
                    if (hasExpectedProfit && isReachable)
                    {
                        var path = repository.GetTrimmedPath(cellWithUnit, neighbor, map);

                        evaluation = DemonizeUnitsThatAreCapturingBuildings(cellWithEnemy, evaluation);
                        evaluation = AvoidMovingToBuildings(neighbor, evaluation);

                        bool reachableOnOneTurn = map.CanBeReachedInOneTurn(neighbor);
                        const float weightOnOneTurnOperation = 0.32f;
                        // Example: a balance of 100 against a capturing enemy becomes 1000, and is
                        // halved to 500 if the neighbor has a building. It is then stored as 160
                        // for an immediate attack, or 5 for a move.
                        if (reachableOnOneTurn)
                        {
                            var attackAction = new AttackAction(repository.GetWeather(), cellWithUnit, cellWithEnemy, neighbor);
                            result.Add(cellWithEnemy, attackAction, evaluation * weightOnOneTurnOperation);
                        }
                        else if (map.CanBeReachedInMultipleTurns(neighbor) && path.Count > 1)
                        {
                            const float weightOnMultipleTurns = 0.01f;
                            result.Add(cellWithEnemy, new MoveAction(path), evaluation * weightOnMultipleTurns);
                        }
                    }
                }
            }


            return result;
        }

        private float AvoidMovingToBuildings(Cell neighbor, float evaluation)
        {
            if (neighbor.HasBuilding())
            {
                const float buildingPenalty = 0.5f;
                evaluation *= buildingPenalty;
            }

            return evaluation;
        }

        private float DemonizeUnitsThatAreCapturingBuildings(Cell cell, float evaluation)
        {
            // A unit counts as capturing when its type can capture and it stands on a building
            // owned by another team.
            bool unitIsCapturing = cell.GetUnit().GetUnitType().CanCaptureBuilding() &&
                                   cell.HasBuilding() &&
                                   cell.GetBuilding().GetTeam() != cell.GetUnit().GetTeam();

            if (unitIsCapturing)
            {
                evaluation *= 10;
            }

            return evaluation;
        }
    }
}
