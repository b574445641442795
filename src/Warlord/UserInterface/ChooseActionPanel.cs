/*
 * Shows the available actions as icon buttons spread over a half circle and passes the clicked one
 * to a callback. Awake fills a map from action UI name to icon; Activate sets InputManager's UI
 * flag by whether any actions exist, replaces earlier buttons and lays out the new ones. A click
 * clears the UI flag before calling the callback, and the panel does not hide itself.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using Warlord.ActionSelections;
using Warlord.Control;
using Warlord.Extensions;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Warlord.UserInterface
{
	public class ChooseActionPanel : MonoBehaviour
	{
		public Button ButtonPrefab;
	    /// <summary>
	    /// Static, so all instances share it and each Awake rebuilds it. "Unload" reuses the
	    /// transport icon, and "missing" is the fallback for unknown names.
	    /// </summary>
	    private static Dictionary<string, Sprite> iconByName;

		private void Awake()
		{
			iconByName = new Dictionary<string, Sprite>();
			iconByName.Add("missing",Resources.Load("missing", typeof(Sprite)) as Sprite);
			iconByName.Add("Attack",Resources.Load("attack", typeof(Sprite)) as Sprite);
			iconByName.Add("Move", Resources.Load("move", typeof(Sprite)) as Sprite);
			iconByName.Add("Capture",Resources.Load("capture", typeof(Sprite)) as Sprite);
			iconByName.Add("Wide Shot",Resources.Load("crosshair", typeof(Sprite)) as Sprite);
			iconByName.Add("Merge",Resources.Load("merge", typeof(Sprite)) as Sprite);
			iconByName.Add("Transport",Resources.Load("transport", typeof(Sprite)) as Sprite);
			iconByName.Add("Unload",Resources.Load("transport", typeof(Sprite)) as Sprite);
			iconByName.Add("Save",Resources.Load("save", typeof(Sprite)) as Sprite);
			iconByName.Add("Load",Resources.Load("load", typeof(Sprite)) as Sprite);
			iconByName.Add("Settings",Resources.Load("settings", typeof(Sprite)) as Sprite);
			iconByName.Add("Exit Map",Resources.Load("exit", typeof(Sprite)) as Sprite);
			iconByName.Add("End Turn",Resources.Load("endturn", typeof(Sprite)) as Sprite);
		}

		public void Activate(List<IActionSelection> actions, System.Action<IActionSelection> onRespondAction)
		{
			if(actions.Any())
			{
				InputManager.Instance.UiIsActive = true;
				CallbackManager.Instance.PlaySound ("OpenActionMenu");
			}
			else
			{
				InputManager.Instance.UiIsActive = false;
			}

			gameObject.DestroyAllChildren(ButtonPrefab.transform);

			var actionsCount = actions.Count;
			// Spacing between buttons: 180 degrees split into count minus one gaps, e.g. 3 actions
			// give 90; one action gets 0 so there is no division by zero.
			float angle = actionsCount <= 1 ? 0f : 180f / (actionsCount - 1);
			// The Sin and Cos below take angle*i minus 90 degrees; with 3 actions and radius 130
			// this places buttons at (-130, 0), (0, 130) and (130, 0), left to right over the top.
			float radius = actions.Count <= 3 ? 130f : 180f;

			for (int i = 0; i < actionsCount; i++)
			{
				var action = actions[i];

				// Position
				var aimVector = new Vector2(
					radius * Mathf.Sin(Mathf.Deg2Rad * angle * i - Mathf.PI/2),
					radius * Mathf.Cos(Mathf.Deg2Rad * angle * i - Mathf.PI/2)
				);

				// Button
				var button = Instantiate(ButtonPrefab);
				button.gameObject.SetActive(true);
				button.transform.SetParent(transform);
				button.GetComponent<RectTransform>().anchoredPosition = aimVector;
				button.GetComponentInChildren<TMPro.TextMeshProUGUI>().text = action.GetUiName();
					
				if (InputManager.Instance.isGamepadControl && i == 0)
				{
					EventSystem.current.SetSelectedGameObject(button.gameObject);
				}


				// Image
				var spriteToUse = iconByName.ContainsKey(action.GetUiName()) ? iconByName[action.GetUiName()] : iconByName["missing"];
				button.transform.Find("Image").GetComponent<Image>().sprite = spriteToUse;

				// Listener
				button.onClick.AddListener(() => { InputManager.Instance.UiIsActive = false; onRespondAction(action); });
			}
		}
	}
}
