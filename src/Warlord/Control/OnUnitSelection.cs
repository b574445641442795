/*
 * Input state entered when a movable unit is clicked. It gathers the actions valid with the unit's
 * own cell as both start and target. A single action runs at once with a click sound, while
 * several are offered through the UI. A second click sends an empty action list and returns to
 * empty selection.
 */
using Warlord.Stage;
using System.Linq;
using Warlord.ActionSelections;
using System.Collections.Generic;
using Warlord.Cells;
using Warlord.Control;
using Warlord.Units;
using UnityEngine;

namespace Warlord.Control {
    public class OnUnitSelection : IInputState {
        private InputATM inputATM;
        private InputStateFactory inputStateFactory;
        private Cell startCell;

        public OnUnitSelection(InputATM inputATM, InputStateFactory inputStateFactory) {
            this.inputATM = inputATM;
            this.inputStateFactory = inputStateFactory;
        }

        public void ProcessCellClick(Cell cell) {
            if (startCell != null) {
                CallbackManager.Instance.OnChooseActionRequest(cell.transform.position, new List<IActionSelection>(), null);
                inputATM.SetState(InputStateType.OnEmptySelection);
                return;
            }
            startCell = cell;

            var actionSelectionFactory = new ActionSelectionFactory(inputATM, inputStateFactory);
            var actions = actionSelectionFactory.GetValidActionSelections(startCell, startCell);

            // With exactly one action the menu is skipped, and the click sound plays only on this
            // path.
            if (actions.Count == 1) {
                CallbackManager.Instance.PlaySound("ClickOnCell");

                OnChosenAction(actions.First());
            }
            else {
                CallbackManager.Instance.OnChooseActionRequest(cell.transform.position, actions, x => {
                    OnChosenAction(x);
                });
            }
        }

        public void OnChosenAction(IActionSelection actionSelection) {
            actionSelection.Execute(inputATM);
        }

        public void Activate() { }

        public void CleanUp() {
            CallbackManager.Instance.OnChooseActionRequest(Vector3.zero, new List<IActionSelection>(), null);
            CallbackManager.Instance.Visualize(new Dictionary<Cell, Color>());
            CallbackManager.Instance.VisualizeHexCellLabels(new Dictionary<Cell, string>());
        }

        public void OnCellHover(Cell cell) { }
    }
}
