/*
 * Each frame picks the mouse or the gamepad as the active control. The mouse raycasts from the
 * pointer to the cell under it, while the stick steps the selection marker one cell at a time and
 * moves the camera with it. Either path reports hovers and clicks to the InputATM given by
 * SetInputATM, which has to be set before Update first finds a cell. UiIsActive, kept a frame back
 * in uiWasActive, blocks gamepad board input while a panel waits for a choice.
 */
using Warlord.Cells;
using Warlord.Stage;
using Warlord.UserInterface;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Warlord.Control {
    /// <summary>
    /// Turns mouse and gamepad input into hovers and clicks on cells for the InputATM, and moves the
    /// selection marker. Editor and turn commands from the UI are forwarded to the InputATM.
    /// </summary>
    public class InputManager : MonoBehaviour {
        /// <summary>
        /// Overwritten by each Instantiate call; the gamepad UI adapter treats null as meaning
        /// there is no board.
        /// </summary>
        public static InputManager Instance;
        public SelectedCellVisualization selectedCellVisualization;
        // Set by the panels while they wait for a choice; the gamepad then drives the UI only.
        public bool UiIsActive;
        /// <summary>
        /// Set by a stick push past 0.5 or an Action1 press, and cleared by any mouse movement or
        /// left click; while it is set, the pointer no longer moves the marker.
        /// </summary>
        public bool isGamepadControl;
        private InputATM inputATM;
        private Vector3 lastMousePosition;
        private bool uiWasActive;
        /// <summary>
        /// Seconds until the next stick step. It runs down every frame and may go negative, and
        /// each step resets it to 0.2, so a held stick moves at most five cells a second.
        /// </summary>
        private float gamepadMoveCooldown;

        public static InputManager Instantiate(SelectedCellVisualization selectedCellVisualizationPrefab) {
            Instance = new GameObject("InputManager").AddComponent<InputManager>();
            Instance.selectedCellVisualization = UnityEngine.Object.Instantiate(selectedCellVisualizationPrefab);
            return Instance;
        }

        public void SetInputATM(InputATM inputATM) {
            this.inputATM = inputATM;
        }

        private void Update() {
            if (Input.mousePosition != lastMousePosition || Input.GetMouseButtonDown(0)) {
                lastMousePosition = Input.mousePosition;
                isGamepadControl = false;
            }
            // Skipping this while the pointer is over UI keeps a button click from also clicking
            // the cell behind it.
            if (!isGamepadControl && !EventSystem.current.IsPointerOverGameObject()) {
                Cell cell = GetCellAt(Input.mousePosition);
                if (cell != null) {
                    // MoveSelection reports a hover only when MoveToCell returns true, so a
                    // pointer resting on one cell sends no repeated hovers.
                    MoveSelection(cell);
                    if (Input.GetMouseButtonDown(0)) {
                        inputATM.Execute(cell);
                    }
                }
            }

            var device = InControl.InputManager.ActiveDevice;
            gamepadMoveCooldown -= Time.deltaTime;
            Vector2 stick = device.LeftStick;
            if (stick.magnitude > 0.5f || device.Action1.WasPressed) {
                isGamepadControl = true;
                if (selectedCellVisualization.GetCell() == null) {
                    // With no marker yet, the first pad input puts it on the cell at the screen
                    // centre; if the centre is off the map, MoveSelection gets null and does
                    // nothing.
                    MoveSelection(GetCellAt(new Vector3(Screen.width / 2, Screen.height / 2, 0)));
                }
            }
            // A press in the frame the UI opens or closes belongs to the UI, not to the board.
            if (!UiIsActive && !uiWasActive && selectedCellVisualization.GetCell() != null) {
                if (stick.magnitude > 0.5f && gamepadMoveCooldown <= 0) {
                    gamepadMoveCooldown = 0.2f;
                    // The camera follows the marker by the same step.
                    Camera.main.transform.position += selectedCellVisualization.Move(device.LeftStick);
                    inputATM.OnCellHover(selectedCellVisualization.GetCell());
                }
                if (device.Action1.WasPressed) {
                    inputATM.Execute(selectedCellVisualization.GetCell());
                }
            }
            uiWasActive = UiIsActive;
        }

        private Cell GetCellAt(Vector3 screenPosition) {
            RaycastHit hit;
            // Any collider counts; the hit point goes to HexGrid, which returns null when it lies
            // off the map.
            if (Physics.Raycast(Camera.main.ScreenPointToRay(screenPosition), out hit)) {
                return StageManager.Instance.hexGrid.GetCell(hit.point);
            }
            return null;
        }

        private void MoveSelection(Cell cell) {
            if (cell != null && selectedCellVisualization.MoveToCell(cell)) {
                inputATM.OnCellHover(cell);
            }
        }

        public void SetLevelName(string name) {
            inputATM.SetLevelName(name);
        }

        public void TurnOffConstructionMode() {
            inputATM.SetState(InputStateType.OnEmptySelection);
        }

        public void ActivateEditTerrainState(int cellTypeId) {
            inputATM.ActivateEditTerrainState(cellTypeId);
        }

        public void ActivateEditBuildingState(int buildingTypeId, int teamTypeId) {
            inputATM.ActivateEditBuildingState(buildingTypeId, teamTypeId);
        }

        public void ActivateStreetBuildingState() {
            inputATM.ActivateStreetBuildingState();
        }

        public void SaveMap(string levelName) {
            inputATM.SaveMap(levelName);
        }

        public void FinishTurn() {
            inputATM.SetState(InputStateType.OnNextTurn);
        }

        public void SetAiTesting() {
            inputATM.SetAiTesting();
        }

        public void AiProcess() {
            inputATM.SetState(InputStateType.OnAiProcessing);
        }
    }
}
