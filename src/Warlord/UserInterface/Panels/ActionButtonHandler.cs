/*
 * CloseAllActionButtons deactivates every active ActionButtonHandler under this object's parent,
 * except itself, so only this one stays open.
 */
using UnityEngine;

namespace Warlord.UserInterface.Panels
{
	public class ActionButtonHandler : MonoBehaviour
	{

		public ActionButtonHandler()
		{
		}
		public void CloseAllActionButtons()
		{
			ActionButtonHandler[] selectionPanels = transform.parent.GetComponentsInChildren<ActionButtonHandler>();
			foreach (ActionButtonHandler panel in selectionPanels)
			{
				if (panel != this)
				{
					panel.gameObject.SetActive(false);
				}
			}
		}
	}
}
