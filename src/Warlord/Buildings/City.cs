/*
 * Describes a capturable building type that builds no units, heals units by 20 and yields 450
 * money per turn. Its model is a copy of the city asset from the stage manager, renamed "Model"
 * and placed under the parent with its local placement kept.
 */
using System.Collections.Generic;
using Warlord.Stage;
using Warlord.Units;
using UnityEngine;

namespace Warlord.Buildings
{
    public class City : IBuildingType
    {
        public City()
        {
        }

        public bool CanBeCaptured()
        {
            return true;
        }

        public List<IUnitType> GetBuildableUnitTypes()
        {
            // Returns a fresh empty list on each call, so changes to it do not carry over.
            return new List<IUnitType>();
        }

        public GameObject ConstructModel(Transform parent)
        {
            GameObject gameObject = Object.Instantiate(StageManager.Instance.Assets.City);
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
            return 450f;
        }
    }
}
