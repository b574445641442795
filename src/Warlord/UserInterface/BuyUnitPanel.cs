/*
 * Shows a purchase list of unit types. Activate clears the old buttons, then clones a hidden
 * button prefab per type, cheapest first, with the name, price and icon filled in. Unaffordable
 * types are disabled. Hovering over a button fills and shows BuyUnitDataPanel, and leaving hides
 * it. A click reports the type's id, clears UiIsActive and hides both panels. InitSprites must run
 * before Activate or GetUnitIcon, since both read the sprite map.
 */
using Assets.Scripts.Data;
using Assets.Scripts.UserInterface.Panels;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Warlord.Control;
using Warlord.Extensions;
using Warlord.Teams;
using Warlord.Units;
using UnityEventTriggerType = UnityEngine.EventSystems.EventTriggerType;
using UnityEventTrigger = UnityEngine.EventSystems.EventTrigger;

namespace Warlord.UserInterface
{
	public class BuyUnitPanel : MonoBehaviour
	{

		public Button BuyUnitButtonPrefab;
		public BuyUnitDataPanel BuyUnitDataPanel;

		/// <summary>
		/// Null until InitSprites runs.
		/// </summary>
		private Dictionary<IUnitType, Sprite> spriteByUnitType;
		public BuyUnitPanel()
		{
		}
		private void Awake()
		{
			this.BuyUnitButtonPrefab.gameObject.SetActive(false);
		}
		public void InitSprites()
		{
			this.spriteByUnitType = this.GetSpriteByUnitType();
		}
		private Dictionary<IUnitType, Sprite> GetSpriteByUnitType()
		{
			Dictionary<IUnitType, Sprite> spriteByUnitType = new Dictionary<IUnitType, Sprite>();
			Dictionary<string, IUnitType> unitTypesByName = UnitTypeFactory.GetAllUnitTypesByName();
			List<IUnitType> unitTypes = unitTypesByName.Select(utbn => utbn.Value).ToList();
			foreach (IUnitType unitType in unitTypes)
			{
				// Builds each unit's model only to read the Icon from its UnitModelData, then
				// destroys it. Unity defers Destroy to the end of the frame.
				GameObject model = unitType.ConstructModel(null);
				model.SetActive(true);
				spriteByUnitType.Add(unitType, model.GetComponent<UnitModelData>().Icon);
				UnityEngine.Object.Destroy(model);
			}
			return spriteByUnitType;
		}
		public Sprite GetUnitIcon(IUnitType unitType)
		{
			return this.spriteByUnitType[unitType];
		}
		public void Activate(List<IUnitType> unitTypes, Team team, System.Action<int> onRespondUnitId)
		{
			// Removes the buttons from an earlier call; the prefab's transform is passed along.
			gameObject.DestroyAllChildren(this.BuyUnitButtonPrefab.transform);
			// With an empty list the panel is hidden and UiIsActive is cleared; the loop below
			// then has nothing to build.
			if (unitTypes.Any())
			{
				gameObject.SetActive(true);
				InputManager.Instance.UiIsActive = true;
			}
			else
			{
				InputManager.Instance.UiIsActive = false;
				gameObject.SetActive(false);
			}
			// Inserted cheapest first: prices 300, 100 and 200 give the order 100, 200, 300. The
			// loop and First() rely on the key order following that insertion. ToDictionary throws
			// if two types share a name.
			Dictionary<string, IUnitType> unitTypesByName = unitTypes.OrderBy(ut => ut.GetPrice()).ToDictionary(ut => ut.GetName(), ut => ut);
			foreach (string name in unitTypesByName.Keys.ToList())
			{
				Button button = UnityEngine.Object.Instantiate(this.BuyUnitButtonPrefab);
				// An unaffordable type still gets a button, but it cannot be clicked.
				if (unitTypesByName[name].GetPrice() > team.GetMoney())
				{
					button.interactable = false;
				}
				button.gameObject.SetActive(true);
				// SetParent keeps the world transform by default, so the local scale is reset to
				// one after reparenting.
				button.transform.SetParent(transform);
				button.GetComponent<RectTransform>().localScale = Vector3.one;
				// On gamepad, the first button (the cheapest type) gets focus.
				if (InputManager.Instance.isGamepadControl && unitTypesByName.Keys.First() == name)
				{
					EventSystem.current.SetSelectedGameObject(button.gameObject);
				}
				// The prefab needs children named Text, Price and Image; Find returns null
				// otherwise.
				button.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = name;
				button.transform.Find("Price").GetComponent<TextMeshProUGUI>().text = unitTypesByName[name].GetPrice() + " $";
				if (this.spriteByUnitType.ContainsKey(unitTypesByName[name]))
				{
					button.transform.Find("Image").GetComponent<Image>().sprite = this.spriteByUnitType[unitTypesByName[name]];
				}
				button.onClick.AddListener(delegate()
				{
					// The name is captured per iteration, so each click resolves its own type's
					// id.
					int unitTypeId = UnitTypeFactory.GetId(unitTypesByName[name]);
					onRespondUnitId.Invoke(unitTypeId);
					InputManager.Instance.UiIsActive = false;
					gameObject.SetActive(false);
					this.BuyUnitDataPanel.gameObject.SetActive(false);
				});
				UnityEventTrigger et = button.GetComponent<UnityEventTrigger>();
				UnityEventTrigger.Entry entryEnter = new UnityEventTrigger.Entry();
				entryEnter.eventID = UnityEventTriggerType.PointerEnter;
				entryEnter.callback.AddListener(delegate(BaseEventData data)
				{
					this.BuyUnitDataPanel.Initialize(this.spriteByUnitType, unitTypesByName[name]);
					this.BuyUnitDataPanel.gameObject.SetActive(true);
				});
				et.triggers.Add(entryEnter);
				UnityEventTrigger.Entry entryExit = new UnityEventTrigger.Entry();
				entryExit.eventID = UnityEventTriggerType.PointerExit;
				entryExit.callback.AddListener(delegate(BaseEventData data)
				{
					this.BuyUnitDataPanel.gameObject.SetActive(false);
				});
				et.triggers.Add(entryExit);
			}
		}
		/// <summary>
		/// Waits 0.1 seconds, then enables the InControl adapter on the current EventSystem.
		/// </summary>
		private IEnumerator Delay()
		{
			yield return new WaitForSeconds(0.1f);
			EventSystem.current.GetComponent<InControlInputModuleActionAdapter>().enabled = true;
			yield break;
		}
	}
}
