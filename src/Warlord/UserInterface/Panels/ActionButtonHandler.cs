using UnityEngine;

namespace Warlord.UserInterface.Panels
{
	/// <summary>
	/// Keeps at most one action panel open among siblings under the same parent.
	/// </summary>
	public class ActionButtonHandler : UnityEngine.MonoBehaviour
	{

		public ActionButtonHandler()
		{
		}
		public void CloseAllActionButtons()
		{
			// GetComponentsInChildren also returns this handler, which is skipped so it stays
			// open.
			ActionButtonHandler[] selectionPanels = base.transform.parent.GetComponentsInChildren<ActionButtonHandler>();
			ActionButtonHandler[] array = selectionPanels;
			foreach (ActionButtonHandler panel in array)
			{
				if (panel != this)
				{
					panel.gameObject.SetActive(false);
				}
			}
		}
	}
}
