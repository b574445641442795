using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Warlord.Control {
    /// <summary>
    /// Sits beside the EventSystem: the gamepad's Action1 clicks the selected button while the
    /// pad drives the UI.
    /// </summary>
    public class InControlInputModuleActionAdapter : MonoBehaviour {
        private bool uiWasActive;

        private void Update() {
            // A press in the frame a panel opens belongs to the board, not to the new buttons.
            if (UiIsActive() && uiWasActive && InControl.InputManager.ActiveDevice.Action1.WasPressed) {
                GameObject selected = EventSystem.current.currentSelectedGameObject;
                Button button = selected == null ? null : selected.GetComponent<Button>();
                if (button != null && button.interactable) {
                    button.onClick.Invoke();
                }
            }
            uiWasActive = UiIsActive();
        }

        /// <summary>
        /// Without a board, as in the main menu, the pad always drives the UI.
        /// </summary>
        private bool UiIsActive() {
            return InputManager.Instance == null || InputManager.Instance.UiIsActive;
        }
    }
}
