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
	/// <summary>
	/// Shop panel listing buyable units by price; unaffordable ones appear but cannot be clicked.
	/// </summary>
	public class BuyUnitPanel : UnityEngine.MonoBehaviour
	{

		public UnityEngine.UI.Button BuyUnitButtonPrefab;
		public BuyUnitDataPanel BuyUnitDataPanel;

		private System.Collections.Generic.Dictionary<IUnitType, UnityEngine.Sprite> spriteByUnitType;
		public BuyUnitPanel()
		{
		}
		private void Awake()
		{
			this.BuyUnitButtonPrefab.gameObject.SetActive(false);
		}
		/// <summary>
		/// Must run before Activate and GetUnitIcon, which both read spriteByUnitType.
		/// </summary>
		public void InitSprites()
		{
			this.spriteByUnitType = this.GetSpriteByUnitType();
		}
		private System.Collections.Generic.Dictionary<IUnitType, UnityEngine.Sprite> GetSpriteByUnitType()
		{
			Dictionary<IUnitType, Sprite> spriteByUnitType = new Dictionary<IUnitType, Sprite>();
			Dictionary<string, IUnitType> unitTypesByName = UnitTypeFactory.GetAllUnitTypesByName();
			List<IUnitType> unitTypes = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(unitTypesByName, (System.Collections.Generic.KeyValuePair<string, IUnitType> utbn) => utbn.Value));
			foreach (IUnitType unitType in unitTypes)
			{
				// Each unit model is built only to read its icon, then destroyed.
				GameObject go = unitType.ConstructModel(null);
				go.SetActive(true);
				// Add throws if two names map to the same unit type.
				spriteByUnitType.Add(unitType, go.GetComponent<UnitModelData>().Icon);
				UnityEngine.Object.Destroy(go);
			}
			return spriteByUnitType;
		}
		public UnityEngine.Sprite GetUnitIcon(IUnitType unitType)
		{
			return this.spriteByUnitType[unitType];
		}
		public void Activate(List<IUnitType> unitTypes, Team team, System.Action<int> onRespondUnitId)
		{
			// Removes buttons from the last opening while sparing the prefab if it is a child.
			GameObjectExtensions.DestroyAllChildren(base.gameObject, this.BuyUnitButtonPrefab.transform);
			// An empty list closes the panel and releases UI input, though the loop below then
			// does nothing.
			if (System.Linq.Enumerable.Any(unitTypes))
			{
				base.gameObject.SetActive(true);
				InputManager.Instance.UiIsActive = true;
			}
			else
			{
				InputManager.Instance.UiIsActive = false;
				base.gameObject.SetActive(false);
			}
			// ToDictionary throws on two types with the same name; Dictionary enumeration
			// generally keeps insertion order, so buttons follow ascending price.
			Dictionary<string, IUnitType> unitTypesByName = System.Linq.Enumerable.ToDictionary(System.Linq.Enumerable.OrderBy(unitTypes, (IUnitType ut) => ut.GetPrice()), (IUnitType ut) => ut.GetName(), (IUnitType ut) => ut);
			using (List<string>.Enumerator enumerator = System.Linq.Enumerable.ToList(unitTypesByName.Keys).GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					string name = enumerator.Current;
					Button button = UnityEngine.Object.Instantiate(this.BuyUnitButtonPrefab);
					// Affordability uses the team's money when the panel opens, not when clicked.
					if (unitTypesByName[name].GetPrice() > team.GetMoney())
					{
						button.interactable = false;
					}
					button.gameObject.SetActive(true);
					button.transform.SetParent(base.transform);
					((RectTransform)button.GetComponent<RectTransform>()).localScale = UnityEngine.Vector3.one;
					// With a gamepad the cheapest unit starts selected so navigation has a focus.
					if (InputManager.Instance.isGamepadControl && Enumerable.First(unitTypesByName.Keys) == name)
					{
						EventSystem.current.SetSelectedGameObject(button.gameObject);
					}
					button.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = name;
					button.transform.Find("Price").GetComponent<TextMeshProUGUI>().text = unitTypesByName[name].GetPrice() + " $";
					// A type without an icon keeps the prefab's default image.
					if (this.spriteByUnitType.ContainsKey(unitTypesByName[name]))
					{
						button.transform.Find("Image").GetComponent<UnityEngine.UI.Image>().sprite = this.spriteByUnitType[unitTypesByName[name]];
					}
					button.onClick.AddListener(delegate()
					{
						int unitTypeId = UnitTypeFactory.GetId(unitTypesByName[name]);
						onRespondUnitId.Invoke(unitTypeId);
						// Closing releases UI input and hides the info panel so neither stays
						// active after buying.
						InputManager.Instance.UiIsActive = false;
						base.gameObject.SetActive(false);
						this.BuyUnitDataPanel.gameObject.SetActive(false);
					});
					UnityEventTrigger et = button.GetComponent<UnityEventTrigger>();
					UnityEngine.EventSystems.EventTrigger.Entry entryEnter = new UnityEngine.EventSystems.EventTrigger.Entry();
					entryEnter.eventID = UnityEventTriggerType.PointerEnter;
					entryEnter.callback.AddListener(delegate(UnityEngine.EventSystems.BaseEventData data)
					{
						// The info panel is rebuilt on every hover for the hovered unit.
						this.BuyUnitDataPanel.Initialize(this.spriteByUnitType, unitTypesByName[name]);
						this.BuyUnitDataPanel.gameObject.SetActive(true);
					});
					et.triggers.Add(entryEnter);
					UnityEngine.EventSystems.EventTrigger.Entry entryExit = new UnityEngine.EventSystems.EventTrigger.Entry();
					entryExit.eventID = UnityEventTriggerType.PointerExit;
					entryExit.callback.AddListener(delegate(UnityEngine.EventSystems.BaseEventData data)
					{
						this.BuyUnitDataPanel.gameObject.SetActive(false);
					});
					et.triggers.Add(entryExit);
				}
			}
		}
		/// <summary>
		/// Enables the input module adapter after 0.1 s.
		/// </summary>
		private System.Collections.IEnumerator Delay()
		{
			yield return new UnityEngine.WaitForSeconds(0.1f);
			EventSystem.current.GetComponent<InControlInputModuleActionAdapter>().enabled = true;
			yield break;
		}
	}
}
