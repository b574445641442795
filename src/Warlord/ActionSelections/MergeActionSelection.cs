/*
 * Offers merging the selected unit into another unit on the target cell, then runs a MergeAction
 * and returns to the empty-selection state.
 */
using Warlord.Actions;
using Warlord.Cells;
using Warlord.Control;

namespace Warlord.ActionSelections
{
    public class MergeActionSelection : IActionSelection
    {
        private Cell cellWithUnit;
        private Cell cellToMakeTheAction;

        public MergeActionSelection(Cell cellWithUnit, Cell cellToMakeTheAction)
        {
            this.cellWithUnit = cellWithUnit;
            this.cellToMakeTheAction = cellToMakeTheAction;
        }

        public bool CanBeExecuted()
        {
            // The target must be a different cell holding a unit of the same team and the same
            // unit type, compared with ==. The first test rules out merging a unit with itself.
            return cellWithUnit != cellToMakeTheAction && cellToMakeTheAction.HasUnit() &&
                cellToMakeTheAction.GetUnit().GetTeam() == cellWithUnit.GetUnit().GetTeam() &&
                cellToMakeTheAction.GetUnit().GetUnitType() == cellWithUnit.GetUnit().GetUnitType();
        }

        public void Execute(InputATM inputAtm)
        {
            MergeAction mergeAction = new MergeAction(inputAtm.GetWeather(), cellWithUnit, cellToMakeTheAction);

            mergeAction.Execute();

            inputAtm.SetState(InputStateType.OnEmptySelection);
        }

        public string GetUiName()
        {
            return "Merge";
        }
    }
}
