/*
 * Input state for choosing where a selected unit goes. The first click stores the start cell and
 * highlights in green every cell the pathfinder reaches under the current weather. A second click
 * on a reachable cell gathers the valid actions from start to target, runs a lone move action
 * directly, and otherwise asks the UI to choose. A click on an unreachable cell returns to empty
 * selection.
 */
using System.Collections.Generic;
using System.Linq;
using Warlord.Cells;
using Warlord.ActionSelections;
using Warlord.Units;
using Warlord.Control;
using UnityEngine;

namespace Warlord.Control {
    public class OnUnitMoveSelection : IInputState {
        private InputATM inputATM;
        private InputStateFactory inputStateFactory;
        private Cell startCell;
        private Cell toCell;

        public OnUnitMoveSelection(InputATM inputATM, InputStateFactory inputStateFactory) {
            this.inputATM = inputATM;
            this.inputStateFactory = inputStateFactory;
        }

        public void ProcessCellClick(Cell cell) {
            if (startCell == null) {
                startCell = cell;

                var map = new PathFinderMap(inputATM.GetWeather(), cell);
                var reachableCells = map.GetCellsThatCanBeMovedTo();
                var colorByCell = reachableCells.Keys.ToDictionary(c => c, c => Color.green);
                CallbackManager.Instance.Visualize(colorByCell);
            }
            else {
                toCell = cell;

                // The pathfinder map is rebuilt from the start cell instead of being kept from the
                // first click.
                var map = new PathFinderMap(inputATM.GetWeather(), startCell);
                if (map.GetCellsThatCanBeMovedTo().Keys.Contains(cell)) {
                    var actionSelectionFactory = new ActionSelectionFactory(inputATM, inputStateFactory);
                    var actions = actionSelectionFactory.GetValidActionSelections(startCell, toCell);
                    // Only a single plain move skips the menu; a single action of any other type
                    // still goes through the choice.
                    if (actions.Count == 1 && actions.First().GetType() == typeof(MoveActionSelection)) {
                        OnChosenAction(actions.First());
                    }
                    else {
                        CallbackManager.Instance.OnChooseActionRequest(cell.transform.position, actions, x => {
                            OnChosenAction(x);
                        });
                    }
                }
                else {
                    inputATM.SetState(InputStateType.OnEmptySelection);
                }
            }
        }

        public void OnChosenAction(IActionSelection actionSelection) {
            // The action receives the input machine, and this state changes no state itself
            // afterwards.
            actionSelection.Execute(inputATM);

        }

        public void Activate() { }

        public void CleanUp() {
            CallbackManager.Instance.OnChooseActionRequest(startCell.transform.position, new List<IActionSelection>(), null);
            CallbackManager.Instance.Visualize(new Dictionary<Cell, Color>());
            CallbackManager.Instance.VisualizeHexCellLabels(new Dictionary<Cell, string>());
        }

        public void OnCellHover(Cell cell) { }
    }
}
