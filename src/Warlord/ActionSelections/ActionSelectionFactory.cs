/*
 * Builds the list of actions a player can choose for a unit and a target cell. It creates one
 * candidate of each of the seven kinds listed below, each holding the unit's cell and the target
 * cell, and keeps only those whose own CanBeExecuted check passes. The attack, wide-shot and
 * unload candidates also receive the input controller and the state factory, because executing
 * them switches to a cell-picking input state.
 */
using System.Collections.Generic;
using System.Linq;
using Warlord.Cells;
using Warlord.Control;

namespace Warlord.ActionSelections
{
    public class ActionSelectionFactory
    {
        private InputATM inputAtm;
        private InputStateFactory inputStateFactory;

        public ActionSelectionFactory(InputATM inputAtm, InputStateFactory inputStateFactory)
        {
            this.inputAtm = inputAtm;
            this.inputStateFactory = inputStateFactory;
        }

        public List<IActionSelection> GetValidActionSelections(Cell cellWithUnit, Cell cellToMakeTheAction)
        {
            List<IActionSelection> actionSelections = new List<IActionSelection>();

            actionSelections.Add(new MoveActionSelection(cellWithUnit, cellToMakeTheAction));
            actionSelections.Add(new AttackActionSelection(inputAtm, inputStateFactory, cellWithUnit, cellToMakeTheAction));
            actionSelections.Add(new WideShotActionSelection(inputAtm, inputStateFactory, cellWithUnit, cellToMakeTheAction));
            actionSelections.Add(new CaptureActionSelection(cellWithUnit, cellToMakeTheAction));
            actionSelections.Add(new TransportActionSelection(cellWithUnit, cellToMakeTheAction));
            actionSelections.Add(new TransportUnloadActionSelection(inputAtm, inputStateFactory, cellWithUnit, cellToMakeTheAction));
            actionSelections.Add(new MergeActionSelection(cellWithUnit, cellToMakeTheAction));

            // The filtered list keeps the order in which the candidates were added above, and it
            // is empty when no action applies.
            List<IActionSelection> validActionSelections =
                actionSelections.Where(actionSelection => actionSelection.CanBeExecuted()).ToList();

            return validActionSelections;
        }
    }
}
