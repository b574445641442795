using Warlord.AI;
using Warlord.Cells;
using Warlord.Stage;

namespace Warlord.Control {
    /// <summary>
    /// The computer's turn: the AI plays the current team as a coroutine, then the turn ends.
    /// Clicks are ignored meanwhile.
    /// </summary>
    public class OnAiProcessing : IInputState {
        private InputATM inputATM;
        private AiService aiService;

        public OnAiProcessing(InputATM inputATM, AiService aiService) {
            this.inputATM = inputATM;
            this.aiService = aiService;
        }

        public void ProcessCellClick(Cell cell) { }

        public void Activate() {
            StageManager.Instance.StartCoroutine(aiService.Process(inputATM.GetCurrentTeam(), () => {
                inputATM.SetState(InputStateType.OnNextTurn);
            }));
        }

        public void CleanUp() { }

        public void OnCellHover(Cell cell) { }
    }
}
