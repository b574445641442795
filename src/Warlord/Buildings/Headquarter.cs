/*
 * Describes a capturable building type that builds no units, heals units by 20 and yields 800
 * money per turn, the highest of the building types. Its model is a copy of the Hq asset from the
 * stage manager, renamed "Model" and placed under the parent with its local placement kept.
 */
using System.Collections.Generic;
using Warlord.Stage;
using Warlord.Units;
using UnityEngine;

namespace Warlord.Buildings
{
    public class Headquarter : IBuildingType
    {
        public Headquarter()
        {
        }

        public bool CanBeCaptured()
        {
            return true;
        }

        public List<IUnitType> GetBuildableUnitTypes()
        {
            // Returns a fresh empty list on each call.
            return new List<IUnitType>();
        }

        public GameObject ConstructModel(Transform parent)
        {
            GameObject gameObject = Object.Instantiate(StageManager.Instance.Assets.Hq);
            gameObject.name = "Model";
            gameObject.transform.SetParent(parent, false);
            return gameObject;
        }

        public string GetName()
        {
            return GetType().Name;
        }

        /// <summary>
        /// Makes a 4.9 by 8 by 2.3 cube of the given colour resting on the parent's ground plane.
        /// The centre sits at y = 8 * 0.5 = 4, so the cube spans 0 to 8.
        /// </summary>
        GameObject CreateBlock(Transform parent, float x, float z, Color color)
        {
            float height = 8;
            GameObject block = GameObject.CreatePrimitive(PrimitiveType.Cube);
            block.name = "Block";
            block.transform.SetParent(parent, false);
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
            return 800f;
        }
    }
}
