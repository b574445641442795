/*
 * Final input state. On activation it asks the game-over service for the losing team and announces
 * the first other team as the winner. Any click afterwards loads the main menu scene.
 */
using Warlord.Cells;
using Assets.Scripts.Services;
using System.Linq;

namespace Warlord.Control {
    public class OnGameFinish : IInputState {
        InputATM inputAtm;

        public OnGameFinish(InputATM inputATM) {
            this.inputAtm = inputATM;
        }

        public void ProcessCellClick(Cell cell) {
            UnityEngine.SceneManagement.SceneManager.LoadScene("mainmenu");
        }

        public void Activate() {
            var gameOverService = new GameOverDeterminationService(inputAtm.GetCells(), inputAtm.GetTeams());
            var losingTeam = gameOverService.GetLosingTeam();
            var winningTeam = inputAtm.GetTeams().Where(t => t != losingTeam).First();

            // The completion callback is empty, so this state is left only through a cell click.
            CallbackManager.Instance.OnShowNextTurnRequest(winningTeam.GetTeamType().GetName() + " wins!", () => {
            });
        }

        public void CleanUp() { }

        public void OnCellHover(Cell cell) { }
    }
}
