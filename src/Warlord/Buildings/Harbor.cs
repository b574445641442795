/*
 * Describes a capturable building type that produces water units, heals units by 20 and yields 700
 * money per turn. Its model is a copy of the harbor asset from the stage manager, renamed "Model"
 * and placed under the parent with its local placement kept.
 */
using System.Collections.Generic;
using System.Linq;
using Warlord.Stage;
using Warlord.Units;
using UnityEngine;

namespace Warlord.Buildings
{
    public class Harbor : IBuildingType
    {
        public Harbor()
        {
        }

        public bool CanBeCaptured()
        {
            return true;
        }

        public List<IUnitType> GetBuildableUnitTypes()
        {
            // Filters all registered unit types to those with WATER movement, and builds a new
            // list on each call.
            return UnitTypeFactory.GetAllUnitTypesByName().Values
                .Where(ut => ut.GetMovementType() == MovementType.WATER).ToList();
        }

        public GameObject ConstructModel(Transform parent)
        {
            GameObject gameObject = Object.Instantiate(StageManager.Instance.Assets.Harbor);
            gameObject.name = "Model";
            gameObject.transform.SetParent(parent, false);
            return gameObject;
        }

        public string GetName()
        {
            return GetType().Name;
        }

        /// <summary>
        /// Makes a 2 by 7 by 2 cube of the given colour standing on the parent's local ground
        /// plane. The centre sits at y = 7 * 0.5 = 3.5, so the cube spans 0 to 7.
        /// </summary>
        GameObject CreateBlock(Transform parent, float x, float z, Color color)
        {
            float height = 7;
            GameObject block = GameObject.CreatePrimitive(PrimitiveType.Cube);
            block.name = "Block";
            block.transform.SetParent(parent, false);
            // Reading material gives the block its own material instance before it is coloured.
            block.GetComponent<MeshRenderer>().material.color = color;

            block.transform.localPosition = new Vector3(x, height * 0.5f, z);
            block.transform.localScale = new Vector3(2f, height, 2f);
            return block;
        }

        public float GetUnitHealAmount()
        {
            return 20;
        }

        public float GetAmountOfMoneyPerTurn()
        {
            return 700;
        }
    }
}
