using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Warlord.Control {
    /// <summary>
    /// Sits beside the EventSystem: the gamepad's Action1 clicks the selected button of an open
    /// panel.
    /// </summary>
    public class InControlInputModuleActionAdapter : MonoBehaviour {
        private bool uiWasActive;

        private void Update() {
            bool uiIsActive = InputManager.Instance != null && InputManager.Instance.UiIsActive;
            // A press in the frame a panel opens belongs to the board, not to the new buttons.
            if (uiIsActive && uiWasActive && InControl.InputManager.ActiveDevice.Action1.WasPressed) {
                GameObject selected = EventSystem.current.currentSelectedGameObject;
                Button button = selected == null ? null : selected.GetComponent<Button>();
                if (button != null && button.interactable) {
                    button.onClick.Invoke();
                }
            }
            uiWasActive = InputManager.Instance != null && InputManager.Instance.UiIsActive;
        }
    }
}
