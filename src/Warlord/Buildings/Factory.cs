/*
 * Describes a capturable building type that produces land units, heals units by 20 and yields 550
 * money per turn. Its model is a copy of the factory asset from the stage manager, renamed "Model"
 * and placed under the parent with its local placement kept.
 */
using System.Collections.Generic;
using System.Linq;
using Warlord.Stage;
using Warlord.Units;
using UnityEngine;

namespace Warlord.Buildings
{
    public class Factory : IBuildingType
    {
        public Factory()
        {
        }

        public bool CanBeCaptured()
        {
            return true;
        }

        public List<IUnitType> GetBuildableUnitTypes()
        {
            // Filters all registered unit types to those with LAND movement, and builds a new list
            // on each call.
            return UnitTypeFactory.GetAllUnitTypesByName().Values
                .Where(ut => ut.GetMovementType() == MovementType.LAND).ToList();
        }

        public GameObject ConstructModel(Transform parent)
        {
            GameObject gameObject = Object.Instantiate(StageManager.Instance.Assets.Factory);
            gameObject.name = "Model";
            gameObject.transform.SetParent(parent, false);
            return gameObject;
        }

        public string GetName()
        {
            return GetType().Name;
        }

        /// <summary>
        /// Makes a 4.9 by 4 by 2.3 cube of the given colour whose base rests on the parent's local
        /// ground plane. The centre sits at y = 4 * 0.5 = 2, so the cube spans 0 to 4.
        /// </summary>
        GameObject CreateBlock(Transform parent, float x, float z, Color color)
        {
            float height = 4;
            GameObject block = GameObject.CreatePrimitive(PrimitiveType.Cube);
            block.name = "Block";
            block.transform.SetParent(parent, false);
            // Reading material gives the block its own material instance before it is coloured.
            block.GetComponent<MeshRenderer>().material.color = color;

            block.transform.localPosition = new Vector3(x, height * 0.5f, z);
            block.transform.localScale = new Vector3(4.9f, height, 2.3f);
            return block;
        }

        public float GetUnitHealAmount()
        {
            return 20.0f;
        }

        public float GetAmountOfMoneyPerTurn()
        {
            return 550f;
        }
    }
}
