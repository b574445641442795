/*
 * Shows how one unit type compares with the others. Initialize asks CombatCharacteristics for the
 * types it is strong against, neutral to and weak against, plus the types it can transport. It
 * fills one panel per list with icons cloned from the hidden UnitImage template.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Warlord.Combat;
using Warlord.Extensions;
using Warlord.Units;

namespace Assets.Scripts.UserInterface.Panels
{
	public class BuyUnitDataPanel : MonoBehaviour
	{
		public Image UnitImage;
		public GameObject GoodAgainstPanel;
		public GameObject NeutralPanel;
		public GameObject WeakAgainstPanel;
		public GameObject TransportPanel;
		public BuyUnitDataPanel()
		{
		}
		private void Awake()
		{
			// Hidden so that only its clones show; the clones are activated one by one.
			this.UnitImage.gameObject.SetActive(false);
		}
		public void Initialize(Dictionary<IUnitType, Sprite> spriteByUnitType, IUnitType unitType)
		{
			List<IUnitType> strongAgainstUnitTypes = CombatCharacteristics.GetStrongAgainstUnitTypes(unitType);
			this.InitEntryPanel(spriteByUnitType, GoodAgainstPanel, strongAgainstUnitTypes);
			List<IUnitType> neutralUnitTypes = CombatCharacteristics.GetNeutralUnitTypes(unitType);
			this.InitEntryPanel(spriteByUnitType, NeutralPanel, neutralUnitTypes);
			List<IUnitType> weakAgainstUnitTypes = CombatCharacteristics.GetWeakAgainstUnitTypes(unitType);
			this.InitEntryPanel(spriteByUnitType, WeakAgainstPanel, weakAgainstUnitTypes);
			// The transportable types come back as identifiers and are turned into IUnitType
			// objects through UnitTypeFactory.
			List<IUnitType> transportableUnitTypes = unitType.GetUnitTypesThatCanBeTransported().Select(type => UnitTypeFactory.GetByType(type)).ToList();
			this.InitEntryPanel(spriteByUnitType, TransportPanel, transportableUnitTypes);
		}
		private void InitEntryPanel(Dictionary<IUnitType, Sprite> spriteByUnitType, GameObject panel, List<IUnitType> unitTypes)
		{
			// Runs first so icons from an earlier Initialize are removed before new ones are
			// added. The template's transform is passed along with the panel.
			panel.DestroyAllChildren(this.UnitImage.transform);
			foreach (var unitType in unitTypes)
			{
				Image image = Object.Instantiate(this.UnitImage.gameObject, panel.transform).GetComponent<Image>();
				// Throws KeyNotFoundException if a listed type has no sprite in the map.
				image.sprite = spriteByUnitType[unitType];
				image.gameObject.SetActive(true);
			}
		}
	}
}
