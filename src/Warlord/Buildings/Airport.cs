/*
 * Describes a capturable building type that produces air units, heals units by 20 and yields 600
 * money per turn. Its model is a copy of the airport asset held by the stage manager, renamed
 * "Model" and placed under the given parent with its local placement kept.
 */
using System.Collections.Generic;
using System.Linq;
using Warlord.Stage;
using Warlord.Units;
using UnityEngine;

namespace Warlord.Buildings
{
    public class Airport : IBuildingType
    {
        public Airport()
        {
        }

        public bool CanBeCaptured()
        {
            return true;
        }

        public List<IUnitType> GetBuildableUnitTypes()
        {
            // Filters every registered unit type down to those with AIR movement, and builds a new
            // list on each call.
            return UnitTypeFactory.GetAllUnitTypesByName().Values
                .Where(ut => ut.GetMovementType() == MovementType.AIR).ToList();
        }

        public GameObject ConstructModel(Transform parent)
        {
            GameObject gameObject = Object.Instantiate(StageManager.Instance.Assets.Airport);
            gameObject.name = "Model";
            gameObject.transform.SetParent(parent, false);
            return gameObject;
        }

        public string GetName()
        {
            return GetType().Name;
        }

        public float GetUnitHealAmount()
        {
            return 20.0f;
        }

        public float GetAmountOfMoneyPerTurn()
        {
            return 600f;
        }
    }
}
