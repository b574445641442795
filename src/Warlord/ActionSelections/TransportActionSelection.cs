/*
 * Offers loading the selected unit into a friendly carrier on the target cell, then runs a
 * TransportAction and returns to the empty-selection state.
 */
using Warlord.Actions;
using Warlord.Cells;
using Warlord.Control;

namespace Warlord.ActionSelections
{
    public class TransportActionSelection : IActionSelection
    {
        private Cell cellWithUnit;
        private Cell cellToMakeTheAction;

        public TransportActionSelection(Cell cellWithUnit, Cell cellToMakeTheAction)
        {
            this.cellWithUnit = cellWithUnit;
            this.cellToMakeTheAction = cellToMakeTheAction;
        }

        public bool CanBeExecuted()
        {
            // The carrier must be on the same team and must list the passenger's unit type class
            // among those it can carry. The match compares the runtime Type of the unit type
            // object exactly, so a subclass of a listed type does not match.
            return cellToMakeTheAction.HasUnit() && cellToMakeTheAction.GetUnit().GetTeam() == cellWithUnit.GetUnit().GetTeam() &&
                cellToMakeTheAction.GetUnit().GetUnitType().GetUnitTypesThatCanBeTransported().Contains(cellWithUnit.GetUnit().GetUnitType().GetType());
        }

        public void Execute(InputATM inputAtm)
        {
            TransportAction transportAction = new TransportAction(inputAtm.GetWeather(), cellWithUnit, cellToMakeTheAction);

            transportAction.Execute();
            inputAtm.SetState(InputStateType.OnEmptySelection);
        }

        public string GetUiName()
        {
            return "Transport";
        }
    }
}
