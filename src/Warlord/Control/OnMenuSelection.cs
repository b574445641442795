/*
 * Input state for the game menu. The first click stores the cell and offers Exit Map, Save, Load
 * and End Turn at its position. The picked entry is dispatched by its UI name to a save prompt, a
 * load prompt, a scene change or the next-turn state. Cleanup sends empty requests for the menu
 * and both file prompts.
 */
using Warlord.ActionSelections;
using Warlord.Cells;
using Warlord.Teams;
using System.Collections.Generic;
using Assets.Scripts.Tutorial;

namespace Warlord.Control {
    public class OnMenuSelection : IInputState {
        private InputATM inputATM;
        private Cell clickedCell;

        public OnMenuSelection(InputATM inputATM) {
            this.inputATM = inputATM;
        }

        public void ProcessCellClick(Cell cell) {
            // A stored cell means the menu is already showing, so any further click only returns
            // to empty selection.
            if (clickedCell != null) {
                inputATM.SetState(InputStateType.OnEmptySelection);
                return;
            }
            clickedCell = cell;

            List<IActionSelection> actions = new List<IActionSelection>();
            actions.Add(new EmptyActionSelection("Exit Map"));
            // Save is offered only after day 0 and outside the tutorial. On day 0, for example,
            // the menu has three entries.
            if (inputATM.GetCurrentDayNumber() != 0 && !CallbackManager.Instance.IsTutorial()) {
                actions.Add(new EmptyActionSelection("Save"));
            }
            actions.Add(new EmptyActionSelection("Load"));

            actions.Add(new EmptyActionSelection("End Turn"));

            CallbackManager.Instance.OnChooseActionRequest(cell.transform.position, actions, x => {
                OnChosenAction(x);
            });
        }

        public void OnChosenAction(IActionSelection action) {
            // Matching is by display text, so these cases must stay identical to the names added
            // above.
            switch (action.GetUiName()) {
                case "Save":
                    CallbackManager.Instance.OnChooseSavePathRequest(OnSavefileResponse);
                    break;
                case "Load":
                    CallbackManager.Instance.OnChooseSavefileToLoadRequest(OnLoadSavefileResponse);
                    break;
                case "Exit Map":
                    UnityEngine.SceneManagement.SceneManager.LoadScene("mainmenu");
                    break;
                case "End Turn":
                    CallbackManager.Instance.UpdateTutorial(TutorialManager.TutorialUserAction.NextRound);
                    inputATM.SetState(InputStateType.OnNextTurn);
                    break;
            }
        }

        private void OnSavefileResponse(string filename) {
            // The save path is the chosen file name under Unity's persistent data folder.
            inputATM.SaveGame(UnityEngine.Application.persistentDataPath + "/" + filename);
            inputATM.SetState(InputStateType.OnEmptySelection);
        }

        private void OnLoadSavefileResponse(string filename) {
            string path = UnityEngine.Application.persistentDataPath + "/" + filename;
            // The load path is handed over through local settings, and then the playground scene
            // is loaded.
            Stage.LocalSettings.Instance.LevelPath = path;
            UnityEngine.SceneManagement.SceneManager.LoadScene("playground");
        }

        public void Activate() { }

        public void CleanUp() {
            CallbackManager.Instance.OnChooseActionRequest(UnityEngine.Vector3.zero, new List<IActionSelection>(), null);
            CallbackManager.Instance.OnChooseSavePathRequest(null);
            CallbackManager.Instance.OnChooseSavefileToLoadRequest(null);
        }

        public void OnCellHover(Cell cell) { }
    }
}
