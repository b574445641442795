/*
 * Defines the Mech unit type: land movement, able to capture buildings, fights only next to its
 * target, carries nothing, priced at three times Infantry, and uses the Infantry movement sound.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Warlord.Cells;
using Warlord.Stage;

namespace Warlord.Units
{
    public class Mech : IUnitType
    {
        /// <summary>
        /// Heavier than Infantry: lowland 40 gives 2 plain steps, but a climb costs only 10
        /// more.
        /// </summary>
        private static readonly PathPenalty pathPenalty = new PathPenalty(10, 40, 10000, 10);

        public Mech()
        {
        }

        public GameObject ConstructModel(Transform parent)
        {
            // Each call makes a new copy of the shared Mech prefab; SetParent with false keeps the
            // prefab's local offset under the parent.
            GameObject model = UnityEngine.Object.Instantiate(StageManager.Instance.Assets.Mech);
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
            return true;
        }

        public PathPenalty GetPathPenalty()
        {
            return pathPenalty;
        }

        public float GetPrice()
        {
            return 3000;
        }

        public MovementType GetMovementType()
        {
            return MovementType.LAND;
        }

        /// <summary>
        /// Explicit implementation, so it is reachable only through an IUnitType reference, not on
        /// a Mech variable.
        /// </summary>
        int[] IUnitType.GetWideShot()
        {
            return null;
        }

        public List<Type> GetUnitTypesThatCanBeTransported()
        {
            // A fresh empty list per call.
            return new List<Type>();
        }

        public string GetMovementSoundName()
        {
            return "MovementInfantry";
        }
    }
}
