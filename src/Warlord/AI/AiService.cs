/*
 * Runs one AI team's turn as a Unity coroutine. It takes the team's unit cells in the order given
 * by the process-order service and executes the highest-scoring action for each one. It then lets
 * the buy service act for the team and calls onComplete. Each unit's choice builds a fresh
 * repository, so the heat map is recomputed from the board after earlier units have acted. After
 * an attack or capture it checks for game over and ends early, still calling onComplete. The
 * visualization methods run one validation and paint its per-cell scores for inspection.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Services;
using UnityEngine;
using Warlord.Actions;
using Warlord.AI.Validations;
using Warlord.Cells;
using Warlord.Stage;
using Warlord.Teams;
using Warlord.Utils;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

namespace Warlord.AI
{
    public class AiService
    {
        private readonly List<Cell> cells;
        private readonly List<Team> teams;
        private readonly int currentDay;
        private readonly Weather weather;
        private readonly UnitProcessOrderService unitProcessOrderService;
        private readonly BuyUnitsService buyUnitsService;
        /// <summary>
        /// Shared by GetBestActionOrNull and VisualizeValidation and reset before each timed call;
        /// only VisualizeValidation reads the elapsed time.
        /// </summary>
        private Stopwatch stopwatch;

        public AiService(List<Cell> cells, List<Team> teams, int currentDay, Weather weather)
        {
            this.cells = cells;
            this.teams = teams;
            this.currentDay = currentDay;
            this.weather = weather;
            unitProcessOrderService = new UnitProcessOrderService();
            buyUnitsService = new BuyUnitsService();
            stopwatch = new Stopwatch();
        }

        public IEnumerator Process(Team team, System.Action onComplete)
        {
            // The order is fixed once, before any unit acts, so units bought at the end of this
            // turn are not processed until the next turn.
            List<Cell> cellsWithUnits = unitProcessOrderService.GetProcessOrderedCellsWithUnits(cells, team);

            yield return new WaitForSeconds(0.1f);

            foreach (var cellWithUnit in cellsWithUnits)
            {
                var action = GetBestActionOrNull(cellWithUnit);
                if (action != null)
                {
                    action.Execute();

                    // Compares exact runtime types, so only these two action classes trigger the
                    // game-over check; other actions go straight to the delay.
                    if (action.GetType() == typeof(AttackAction) || action.GetType() == typeof(CaptureAction))
                    {
                        var gameOverDetermination = new GameOverDeterminationService(cells, teams);
                        if (gameOverDetermination.GameIsOver(currentDay))
                        {
                            // On game over the loop stops, the remaining units do not act, buying
                            // is skipped, and the caller is still notified.
                            onComplete();
                            yield break;
                        }
                    }

                    // With the fast setting the pause is 1.5 s in debug builds and 0.3 s
                    // otherwise; without it the pause is 1 s.
                    var waitForSecondsAfterUnitAction = LocalSettings.Instance.ShowFastAiFight ? (Debug.isDebugBuild ? 1.5f : 0.3f) : 1f;
                    yield return new WaitForSeconds(waitForSecondsAfterUnitAction);
                }

                // This extra 0.1 s pause runs for every unit, including those that found no
                // action.
                yield return new WaitForSeconds(0.1f);
            }

            buyUnitsService.Process(cells, team);

            // The fast setting gives a 1 s pause here and the normal setting gives 0.1 s, the
            // reverse of the per-unit choice above.
            var waitForSecondsAfterAllUnits = LocalSettings.Instance.ShowFastAiFight ? 1f : 0.1f;
            yield return new WaitForSeconds(waitForSecondsAfterAllUnits);

            onComplete();
        }

        public IAction GetBestActionOrNull(Cell cellWithUnit)
        {
            // Built per unit because the repository's heat map is computed in its constructor for
            // the unit's team from the current board.
            var repository = new AiServiceRepository(cells, weather, cellWithUnit.GetUnit().GetTeam());
            var validationFactory = new AiValidationFactory(repository);

            var evaluationByAction = new Dictionary<IAction, float>();

            var validations = validationFactory.GetValidations(cellWithUnit.GetUnit().GetUnitType());
            foreach (var validation in validations)
            {
                stopwatch.Reset();
                stopwatch.Start();
                var validationResult = validation.Process(cellWithUnit);
                stopwatch.Stop();
                // Dictionary.Add throws if two validations return the same action key, so each
                // action may be scored by only one validation.
                validationResult.EvaluationByAction.Keys.ToList().ForEach(a => { evaluationByAction.Add(a, validationResult.EvaluationByAction[a]); });
            }

            if (evaluationByAction.Any())
            {
                // OrderByDescending is stable, so ties go to the action inserted first. For
                // example, {A:5, B:8, C:8} returns B.
                var bestAction = evaluationByAction.OrderByDescending(d => d.Value).First().Key;
                return bestAction;
            }

            return null;
        }

        public void VisualizeValidation(Cell cellWithUnit, IAiValidation validation)
        {
            stopwatch.Reset();
            stopwatch.Start();
            var result = validation.Process(cellWithUnit);
            stopwatch.Stop();
            Debug.Log(validation.GetType().Name + " processed in " + stopwatch.ElapsedMilliseconds + " MS");
            // Colors come from each cell's raw score, and the labels below show the same scores
            // rounded to integers.
            var colorByCell = result.EvaluationByCell.ToDictionary(c => c.Key, c => ColorMapperService.GetColor(c.Value));
            CallbackManager.Instance.Visualize(colorByCell);

            CallbackManager.Instance.VisualizeHexCellLabels(result.EvaluationByCell.ToDictionary(c => c.Key, c => Mathf.RoundToInt(c.Value).ToString()));
        }

        public void ClearVisualization()
        {
            // Passing empty dictionaries removes every color and label painted by
            // VisualizeValidation.
            CallbackManager.Instance.Visualize(new Dictionary<Cell, Color>());
            CallbackManager.Instance.VisualizeHexCellLabels(new Dictionary<Cell, string>());
        }

        /// <summary>
        /// Builds validations from a unit type and team without needing a cell that holds a unit.
        /// </summary>
        public List<IAiValidation> GetValidations(Warlord.Units.IUnitType unitType, Team team)
        {
            var repository = new AiServiceRepository(cells, weather, team);
            var validationFactory = new AiValidationFactory(repository);
            return validationFactory.GetValidations(unitType);
        }
    }
}
