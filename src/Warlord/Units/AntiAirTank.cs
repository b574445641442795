/*
 * Unit type definition for an anti-air tank: a land unit priced 8000 that cannot capture
 * buildings, carry passengers or fire a wide shot, and that plays the tank movement sound.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Warlord.Cells;
using Warlord.Stage;

namespace Warlord.Units
{
    public class AntiAirTank : IUnitType
    {
        /// <summary>
        /// The arguments are the height, lowland, water and street-bonus costs. A water cell costs
        /// 10000, which reaches PathPenalty's cutoff, so it is rejected unless a street lowers the
        /// cost. A height change of 6 adds another 10000, making such a climb impassable as well.
        /// </summary>
        private static readonly PathPenalty pathPenalty = new PathPenalty(10000, 30, 10000, 10);

        public AntiAirTank()
        {
        }

        public GameObject ConstructModel(Transform parent)
        {
            GameObject model = UnityEngine.Object.Instantiate(StageManager.Instance.Assets.AntiAirTank);
            model.name = "Model";
            model.transform.SetParent(parent, false);
            return model;
        }

        private float GetCenterHeight()
        {
            return 0.5f;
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
            return 8000;
        }

        public MovementType GetMovementType()
        {
            return MovementType.LAND;
        }

        /// <summary>
        /// This is an explicit interface implementation; null means this type has no wide shot,
        /// unlike Artillery and Battleship.
        /// </summary>
        int[] IUnitType.GetWideShot()
        {
            return null;
        }

        public List<Type> GetUnitTypesThatCanBeTransported()
        {
            // A new empty list is returned on every call, so PathFinderMap's Contains check never
            // lets a unit board this type.
            return new List<Type>();
        }

        public string GetMovementSoundName()
        {
            return "MovementTank";
        }
    }
}
