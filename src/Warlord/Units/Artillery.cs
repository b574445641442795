/*
 * Unit type for artillery: a land unit priced 6000 with a wide shot that cannot capture buildings
 * or transport units.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Warlord.Cells;
using Warlord.Stage;

namespace Warlord.Units
{
    public class Artillery : IUnitType
    {
        /// <summary>
        /// Lowland costs 40, so from 100 starting power artillery crosses two plain cells (20 left)
        /// before weather. On streets each cell costs 30, so it can cross three, leaving 10.
        /// </summary>
        private static readonly PathPenalty pathPenalty = new PathPenalty(10000, 40, 10000, 10);

        public Artillery()
        {
        }

        public GameObject ConstructModel(Transform parent)
        {
            GameObject model = UnityEngine.Object.Instantiate(StageManager.Instance.Assets.Artillery);
            model.name = "Model";
            model.transform.SetParent(parent, false);
            return model;
        }

        public string GetName()
        {
            return GetType().Name;
        }

        public bool CanCaptureBuilding()
        {
            return false;
        }

        public PathPenalty GetPathPenalty()
        {
            return pathPenalty;
        }

        public float GetPrice()
        {
            return 6000;
        }

        public MovementType GetMovementType()
        {
            return MovementType.LAND;
        }

        int[] IUnitType.GetWideShot()
        {
            // A non-null array marks this type as having a wide shot; Battleship returns a
            // different pair of values.
            return new int[] { 1, 3 };
        }

        public List<Type> GetUnitTypesThatCanBeTransported()
        {
            return new List<Type>();
        }

        public string GetMovementSoundName()
        {
            return "MovementTank";
        }
    }
}
