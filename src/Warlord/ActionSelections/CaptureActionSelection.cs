/*
 * Offers capturing a building on the target cell. Execution runs the capture with a callback that
 * refreshes the HUD. It then checks for game over and moves to the finishing state or the
 * empty-selection state.
 */
using Assets.Scripts.Services;
using Warlord.Actions;
using Warlord.Cells;
using Warlord.Control;

namespace Warlord.ActionSelections
{
    public class CaptureActionSelection : IActionSelection
    {
        private Cell cellWithUnit;
        private Cell cellWithBuilding;

        public CaptureActionSelection(Cell cellWithUnit, Cell cellWithBuilding)
        {
            this.cellWithUnit = cellWithUnit;
            this.cellWithBuilding = cellWithBuilding;
        }

        public bool CanBeExecuted()
        {
            // Requires a building whose type can be captured and that accepts this unit. The
            // unit's type must be able to capture, and the target cell must be empty or be the
            // unit's own cell.
            return cellWithBuilding.HasBuilding() &&
                cellWithBuilding.GetBuilding().GetBuildingType().CanBeCaptured() &&
                cellWithBuilding.GetBuilding().CanBeCaptured(cellWithUnit.GetUnit()) &&
                (
                    !cellWithBuilding.HasUnit() ||
                    cellWithUnit == cellWithBuilding
                ) &&
                cellWithUnit.GetUnit().GetUnitType().CanCaptureBuilding();
        }

        public void Execute(InputATM inputAtm)
        {
            CaptureAction captureAction = new CaptureAction(inputAtm.GetWeather(), cellWithUnit, cellWithBuilding, () => { inputAtm.UpdateHud(); });
            captureAction.Execute();

            GameOverDeterminationService gameOverDeterminationService =
                new GameOverDeterminationService(inputAtm.GetCells(), inputAtm.GetTeams());

            // A capture can end the game, so this check runs before the ordinary return to empty
            // selection.
            if (gameOverDeterminationService.GameIsOver(inputAtm.GetCurrentDayNumber()))
            {
                inputAtm.SetState(InputStateType.OnGameFinish);
                return;
            }

            inputAtm.SetState(InputStateType.OnEmptySelection);
        }

        public string GetUiName()
        {
            return "Capture";
        }
    }
}
