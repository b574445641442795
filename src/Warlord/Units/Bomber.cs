/*
 * Unit type for a bomber: an air unit priced 22000 that cannot capture buildings, fire a wide shot
 * or transport units.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Warlord.Cells;
using Warlord.Stage;

namespace Warlord.Units
{
    public class Bomber : IUnitType
    {
        /// <summary>
        /// A height cost of 0 makes terrain height irrelevant. Lowland and water both cost 20, so
        /// five cells use the 100 starting power before weather. Trees add nothing, because that
        /// surcharge applies only to LAND movement.
        /// </summary>
        private static readonly PathPenalty pathPenalty = new PathPenalty(0, 20, 20, 0);

        public Bomber()
        {
        }

        public GameObject ConstructModel(Transform parent)
        {
            GameObject model = UnityEngine.Object.Instantiate(StageManager.Instance.Assets.Bomber);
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
            return 22000;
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
