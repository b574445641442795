/*
 * Input state for buying a unit at a building. The first click records the building's cell and
 * asks the UI for a choice among the building type's buildable units. The choice comes back
 * through ProcessChosenUnit, which creates the unit if the team can afford it, charges the price
 * and returns to empty selection. A second click sends an empty unit list with a null callback and
 * also returns to empty selection.
 */
using System;
using Warlord.Stage;
using System.Linq;
using System.Collections.Generic;
using Warlord.Cells;
using Warlord.Units;
using Assets.Scripts.Tutorial;

namespace Warlord.Control {
    public class OnBuyUnitBuildingSelection : IInputState {
        InputATM inputAtm;
        private Cell cell;

        public OnBuyUnitBuildingSelection(InputATM inputAtm) {
            this.inputAtm = inputAtm;
        }

        public void ProcessCellClick(Cell cell) {
            if (this.cell == null) {
                this.cell = cell;
                List<IUnitType> unitTypes = cell.GetBuilding().GetBuildingType().GetBuildableUnitTypes().ToList();
                CallbackManager.Instance.OnChooseUnitToBuyRequest(cell.transform.position, inputAtm.GetCurrentTeam(), unitTypes, x => {
                    ProcessChosenUnit(x);
                });
            }
            else {
                CallbackManager.Instance.OnChooseUnitToBuyRequest(cell.transform.position, inputAtm.GetCurrentTeam(), new List<IUnitType>(), null);
                inputAtm.SetState(InputStateType.OnEmptySelection);
            }
        }

        public void ProcessChosenUnit(int unitTypeId) {
            // Only unit types priced at or below the owning team's money qualify. For example,
            // with 800 money a type priced 1000 is filtered out, so the chosen id fails the
            // Contains check and nothing is bought.
            List<IUnitType> unitTypes = cell.GetBuilding().GetBuildingType().GetBuildableUnitTypes().Where(ut => ut.GetPrice() <= cell.GetBuilding().GetTeam().GetMoney()).ToList();
            if (unitTypes.Contains(UnitTypeFactory.GetById(unitTypeId))) {
                IUnitType unitType = UnitTypeFactory.GetById(unitTypeId);
                if (unitType.GetType() == typeof(Apc)) {
                    CallbackManager.Instance.UpdateTutorial(TutorialManager.TutorialUserAction.BuyApc);
                }
                // The unit is created before the charge. The money is then taken from the new
                // unit's team through the cell, and that team is the building's team passed here.
                Unit.Create(cell, unitType, cell.GetBuilding().GetTeam(), GlobalSettings.Instance.IsDevEnvironment, 100);
                cell.GetUnit().GetTeam().SpendMoney(unitType.GetPrice());
                CallbackManager.Instance.PlaySound("BuyUnitClick");
                inputAtm.UpdateHud();
            }
            inputAtm.SetState(InputStateType.OnEmptySelection);

        }

        public void Activate() { }

        public void CleanUp() { }

        public void OnCellHover(Cell cell) { }
    }
}
