/*
 * Describes a building type that cannot be captured, builds no units, heals nothing and earns
 * nothing. Its model step scatters copies of the trees asset over a grid around the parent, with a
 * little random jitter so that no two cells look the same.
 */
using System.Collections.Generic;
using Warlord.Stage;
using Warlord.Units;
using UnityEngine;

namespace Warlord.Buildings
{
    public class Trees : IBuildingType
    {
        public Trees()
        {
        }

        public bool CanBeCaptured()
        {
            return false;
        }

        public List<IUnitType> GetBuildableUnitTypes()
        {
            return new List<IUnitType>();
        }

        public GameObject ConstructModel(Transform parent)
        {
            // The returned object gets no children of its own; each tree below is attached to
            // parent directly.
            GameObject gameObject = new GameObject("Model");
            gameObject.transform.SetParent(parent, false);

            float factor = 3.5f;

            // x and z each run over -2, -1, 0, 1 and 2, a 5 by 5 grid; skipping the four corners
            // leaves 21 trees.
            for (float x = -2; x < 3; x++)
            {
                for (float z = -2; z < 3; z++)
                {
                    if ((x == -2 && z == -2) || 
                        (x == 2 && z == 2) || 
                        (x == -2 && z == 2) || 
                        (x == 2 && z == -2))
                    {
                        continue;
                    }
                    GameObject tree = Object.Instantiate(StageManager.Instance.Assets.Trees);
                    tree.SetActive(true);
                    tree.transform.SetParent(parent, false);
                    // Grid steps are 3.5 apart, and Random.value adds 0 to 1 on x and z while the
                    // prefab's own height is kept. For example, x = 1 and z = -1 lands between 3.5
                    // and 4.5 on x and between -3.5 and -2.5 on z.
                    tree.transform.localPosition = new Vector3(factor * x + Random.value, tree.transform.localPosition.y, factor * z + Random.value);
                }
            }
            return gameObject;
        }

        public string GetName()
        {
            return GetType().Name;
        }

        /// <summary>
        /// Makes a 4.9 by 4 by 2.3 cube of the given colour resting on the parent's ground plane,
        /// centred at local (x, 2, z).
        /// </summary>
        GameObject CreateBlock(Transform parent, float x, float z, Color color)
        {
            float height = 4;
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
            return 0;
        }

        public float GetAmountOfMoneyPerTurn()
        {
            return 0;
        }
    }
}
