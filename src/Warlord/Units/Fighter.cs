/*
 * Unit type for a fighter aircraft priced 18000, with the aircraft movement sound and no capture,
 * wide shot or passengers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Warlord.Cells;
using Warlord.Stage;

namespace Warlord.Units
{
    public class Fighter : IUnitType
    {
        /// <summary>
        /// These are the same costs as Bomber. For AIR movement, harbor and TransportShip cells add
        /// no terrain cost, and the height term is 0, so entering such a cell can cost nothing.
        /// </summary>
        private static readonly PathPenalty pathPenalty = new PathPenalty(0, 20, 20, 0);

        public Fighter()
        {
        }

        public GameObject ConstructModel(Transform parent)
        {
            GameObject model = UnityEngine.Object.Instantiate(StageManager.Instance.Assets.Fighter);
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
            return 18000;
        }

        public MovementType GetMovementType()
        {
            return MovementType.AIR;
        }

        int[] IUnitType.GetWideShot()
        {
            return null;
        }

        public List<Type> GetUnitTypesThatCanBeTransported()
        {
            return new List<Type>();
        }

        public string GetMovementSoundName()
        {
            return "MovementAircraft";
        }
    }
}
