/*
 * Default input state when nothing is selected. A click is routed by priority: a movable unit
 * switches to unit selection, otherwise an empty building that can build units switches to buying,
 * otherwise the menu opens. In each case the new state receives the same click right away.
 * Hovering a unit highlights its attackable cells in red, and hovering any other cell clears the
 * highlight.
 */
using Warlord.Cells;
using System.Linq;
using System.Collections.Generic;
using Warlord.Buildings;
using Warlord.Units;
using Warlord.Services;
using Warlord.Control;
using UnityEngine;

namespace Warlord.Control {
    public class OnEmptySelection : IInputState {
        private InputATM inputATM;

        public OnEmptySelection(InputATM inputATM) {
            this.inputATM = inputATM;
        }

        public void ProcessCellClick(Cell cell) {
            if (CellHasUnitThatCanBeMoved(cell)) {
                inputATM.SetState(InputStateType.OnUnitSelection);
                // Re-dispatching the same click lets the new state start from this cell without
                // waiting for another click.
                inputATM.Execute(cell);
            }
            else if (CellHasBuildingThatCanBuildUnit(cell)) {
                inputATM.SetState(InputStateType.OnBuyUnitBuildingSelection);
                inputATM.Execute(cell);
            }
            else {
                inputATM.SetState(InputStateType.OnMenuSelection);
                inputATM.Execute(cell);
            }
        }

        private bool CellHasBuildingThatCanBuildUnit(Cell cell) {
            // An occupied cell cannot buy, because Unit.Create places the new unit on this same
            // cell.
            if (cell.HasUnit()) {
                return false;
            }
            Building building = cell.GetBuilding();
            if (building == null) {
                return false;
            }
            if (!building.GetBuildingType().GetBuildableUnitTypes().Any()) {
                return false;
            }
            // In the dev environment the building's team is ignored.
            if (Stage.GlobalSettings.Instance.IsDevEnvironment) {
                return true;
            }
            if (building.GetTeam() == inputATM.GetCurrentTeam()) {
                return true;
            }
            return false;
        }

        private bool CellHasUnitThatCanBeMoved(Cell cell) {
            Unit unit = cell.GetUnit();
            if (unit == null) {
                return false;
            }
            // In the dev environment any unit can be selected, whatever its team or active flag.
            if (Stage.GlobalSettings.Instance.IsDevEnvironment) {
                return true;
            }
            if (unit.GetTeam() != inputATM.GetCurrentTeam()) {
                return false;
            }
            if (!unit.IsActive()) {
                return false;
            }
            return true;
        }

        public void Activate() { }

        public void CleanUp() {
            CallbackManager.Instance.Visualize(new Dictionary<Cell, Color>());
        }

        public void OnCellHover(Cell cell) {
            if (cell.HasUnit()) {
                var unitsAttackableCellsService = new UnitsAttackableCellsService();
                // Each attackable cell under the current weather is mapped to red.
                var colorByCell = unitsAttackableCellsService.GetAllAttackableCells(inputATM.GetWeather(), cell).ToDictionary(c => c, c => Color.red);
                CallbackManager.Instance.Visualize(colorByCell);
            }
            else {
                CleanUp();
            }
        }
    }
}
