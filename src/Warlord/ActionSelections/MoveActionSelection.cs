/*
 * Offers moving the selected unit to the target cell. When the target is the unit's own cell, it
 * instead hands that cell to the unit-move selection state.
 */
using Warlord.Actions;
using Warlord.Cells;
using Warlord.Control;

namespace Warlord.ActionSelections
{
    public class MoveActionSelection : IActionSelection
    {
        private InputStateFactory inputStateFactory;
        private Cell cellWithUnit;
        private Cell cellToMakeTheAction;

        public MoveActionSelection(
            Cell cellWithUnit,
            Cell cellToMakeTheAction)
        {
            this.cellWithUnit = cellWithUnit;
            this.cellToMakeTheAction = cellToMakeTheAction;
        }

        public bool CanBeExecuted()
        {
            // A move is allowed onto an empty cell or onto the unit's own cell.
            bool canBeExecuted = !cellToMakeTheAction.HasUnit() ||
                cellWithUnit == cellToMakeTheAction;
            return canBeExecuted;
        }

        public void Execute(InputATM inputAtm)
        {
            // Choosing the unit's own cell switches to the move-selection state first and then
            // feeds the same cell to the controller, so that state receives it.
            if (cellWithUnit == cellToMakeTheAction)
            {
                inputAtm.SetState(InputStateType.OnUnitMoveSelection);
                inputAtm.Execute(cellWithUnit);
            }
            else
            {
                MoveAction moveAction = new MoveAction(inputAtm.GetWeather(), cellWithUnit, cellToMakeTheAction);
                moveAction.Execute();
                CallbackManager.Instance.PlaySound("MoveToClick", null);
                inputAtm.SetState(InputStateType.OnEmptySelection);
            }
        }

        public string GetUiName()
        {
            return "Move";
        }
    }
}
