/*
 * Unit type for a battleship: a water unit priced 28000 with a wide shot and no building capture
 * or transport, using the car movement sound.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Warlord.Cells;
using Warlord.Stage;

namespace Warlord.Units
{
    public class Battleship : IUnitType
    {
        /// <summary>
        /// Height and lowland costs of 1000 stay below the 10000 cutoff, so land is not rejected
        /// outright. However, a single such step exceeds the 100 starting power, so land is only
        /// ever reachable over several turns. Water costs 25 per cell, and there is no street
        /// bonus.
        /// </summary>
        private static readonly PathPenalty pathPenalty = new PathPenalty(1000, 1000, 25, 0);

        public Battleship()
        {
        }

        public GameObject ConstructModel(Transform parent)
        {
            GameObject model = UnityEngine.Object.Instantiate(StageManager.Instance.Assets.Battleship);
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
            return 28000;
        }

        public MovementType GetMovementType()
        {
            return MovementType.WATER;
        }

        int[] IUnitType.GetWideShot()
        {
            // A non-null array gives this type a wide shot, with values different from
            // Artillery's.
            return new int[] { 2, 7 };
        }

        public List<Type> GetUnitTypesThatCanBeTransported()
        {
            return new List<Type>();
        }

        public string GetMovementSoundName()
        {
            return "MovementCar";
        }
    }
}
