/*
 * Offers unloading a carried passenger next to the target cell. It collects neighbouring land
 * cells that are free and shows them in green through a cell-picking state. On a valid pick, it
 * deactivates the carrier and the passenger and runs a TransportUnloadAction.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Warlord.Actions;
using Warlord.Cells;
using Warlord.Control;

namespace Warlord.ActionSelections
{
    public class TransportUnloadActionSelection : IActionSelection
    {
        private InputATM inputAtm;
        private InputStateFactory inputStateFactory;
        private Cell cellWithUnit;
        private Cell cellToMakeTheAction;

        public TransportUnloadActionSelection(InputATM inputAtm, InputStateFactory inputStateFactory, Cell cellWithUnit, Cell cellToMakeTheAction)
        {
            this.inputAtm = inputAtm;
            this.inputStateFactory = inputStateFactory;
            this.cellWithUnit = cellWithUnit;
            this.cellToMakeTheAction = cellToMakeTheAction;
        }

        private List<Cell> GetUnloadLocations()
        {
            // A neighbour holding the carrier itself counts as free, since the carrier moves from
            // it to the target cell. Water cells never qualify.
            return cellToMakeTheAction.GetNeighbors().Where(c => (!c.HasUnit() || c == cellWithUnit) && !c.CellType.IsWater()).ToList();
        }

        public bool CanBeExecuted()
        {
            // Needs a carried passenger and at least one free land neighbour of the target cell.
            return cellWithUnit.GetUnit().HasPassenger() && GetUnloadLocations().Any();
        }

        public void Execute(InputATM inputAtm)
        {
            IInputState inputState = inputStateFactory.GetOnChooseCellState(GetUnloadLocations(), Color.green, OnChooseCell);
            inputAtm.SetState(inputState);
        }

        private void OnChooseCell(Cell cell)
        {
            List<Cell> unloadLocations = GetUnloadLocations();
            if (unloadLocations.Contains(cell))
            {
                // Both units are deactivated before the unload runs. A pick outside the list skips
                // this and only returns to empty selection.
                cellWithUnit.GetUnit().Deactivate();
                cellWithUnit.GetUnit().GetPassenger().Deactivate();

                TransportUnloadAction transportUnloadAction = new TransportUnloadAction(inputAtm.GetWeather(),
                    cellWithUnit, cellToMakeTheAction, cell);
                transportUnloadAction.Execute();
            }

            inputAtm.SetState(InputStateType.OnEmptySelection);
        }

        public string GetUiName()
        {
            return "Unload";
        }
    }
}
