/*
 * Input state that performs the change of turn on activation. If the game is over it switches to
 * the finish state. Otherwise it advances the round, heals units, deactivates every unit,
 * reactivates the current team's units, pays income after day 0 and refreshes the HUD. It then
 * continues at once or after the next-turn prompt, and moves to AI processing or empty selection
 * depending on the current team.
 */
using Assets.Scripts.Data;
using Assets.Scripts.Services;
using Warlord.Animations;
using Warlord.Cells;
using Warlord.Teams;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Warlord.Control {
    public class OnNextTurn : IInputState {
        InputATM inputAtm;
        List<Cell> cells;

        public OnNextTurn(List<Cell> cells, InputATM inputAtm) {
            this.cells = cells;
            this.inputAtm = inputAtm;
        }

        public void Activate() {
            var gameOverService = new GameOverDeterminationService(cells, inputAtm.GetTeams());
            if (gameOverService.GameIsOver(inputAtm.GetCurrentDayNumber())) {
                inputAtm.SetState(InputStateType.OnGameFinish);
                // Returning here skips the round advance, so a finished game does not start
                // another turn.
                return;
            }

            string prompt = inputAtm.NextRound();
            Team currentTeam = inputAtm.GetCurrentTeam();
            HealUnits(currentTeam);
            // Deactivating every unit before reactivating the current team's leaves all other
            // teams' units inactive.
            DeactivateAllUnits();
            ReactivateAllUnits(currentTeam);

            if (inputAtm.GetCurrentDayNumber() != 0) {
                IncreaseMoney(currentTeam);
            }
            inputAtm.UpdateHud();

            // With fast AI fights the prompt is skipped and the next state is chosen immediately.
            if (Stage.LocalSettings.Instance.ShowFastAiFight) {
                OnRequestFinished();
            }
            else {
                CallbackManager.Instance.OnShowNextTurnRequest(prompt,
                    () => { OnRequestFinished(); });
            }

        }

        private void ReactivateAllUnits(Team currentTeam) {
            cells.Where(c => c.HasUnit() && c.GetUnit().GetTeam() == currentTeam).ToList().ForEach(c => c.GetUnit().Reactivate());
        }

        private void DeactivateAllUnits() {
            cells.Where(c => c.HasUnit()).ToList().ForEach(c => c.GetUnit().Deactivate());
        }

        private void IncreaseMoney(Team currentTeam) {
            var moneyPerDayCalculationService = new MoneyPerDayCalculationService();
            float moneyGain = moneyPerDayCalculationService.GetMoneyPerDay(cells, currentTeam);
            // Spending a negative amount adds money; a gain of 300, for example, is passed as
            // -300.
            currentTeam.SpendMoney(-moneyGain);

        }

        private void HealUnits(Team currentTeam) {
            // A unit heals only if it belongs to the current team and has energy below 100. It
            // must also stand on a same-team building whose type heals a non-zero amount.
            List<Cell> healedCells = cells.Where(c => c.HasUnit() && c.GetUnit().GetTeam() == currentTeam && c.GetUnit().GetEnergy() < 100 && c.HasBuilding() && c.GetBuilding().GetTeam() == currentTeam && c.GetBuilding().GetBuildingType().GetUnitHealAmount() != 0).ToList();
            healedCells.ForEach(c => c.GetUnit().Heal(c.GetBuilding().GetBuildingType().GetUnitHealAmount()));

            var unitHealEffect = new UnitHealEffect();
            unitHealEffect.KickOff(healedCells);
        }

        private void OnRequestFinished() {
            if (inputAtm.GetCurrentTeam().IsAi()) {
                inputAtm.SetState(InputStateType.OnAiProcessing);
            }
            else {
                inputAtm.SetState(InputStateType.OnEmptySelection);
            }
        }

        public void ProcessCellClick(Cell cell) { }

        public void CleanUp() { }

        public void OnCellHover(Cell cell) { }
    }

}
