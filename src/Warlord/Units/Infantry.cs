/*
 * Describes foot soldiers as one IUnitType: fixed price, land movement, building capture, no
 * ranged attack and no cargo, with a shared cost table and a model cloned from the stage assets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Warlord.Cells;
using Warlord.Stage;

namespace Warlord.Units
{
    public class Infantry : IUnitType
    {
        /// <summary>
        /// Foot soldiers climb: a hill step costs 25 on top of lowland 30, so 3 plain steps or
        /// one climb and one step; water is impassable.
        /// </summary>
        private static readonly PathPenalty pathPenalty = new PathPenalty(25, 30, 10000, 10);

        public Infantry()
        {
        }

        /// <summary>
        /// This method has no default for parent, but a call through IUnitType with no argument
        /// still passes the interface's null, which leaves the clone at the scene root.
        /// </summary>
        public GameObject ConstructModel(Transform parent)
        {
            GameObject model = UnityEngine.Object.Instantiate(StageManager.Instance.Assets.Infantry);
            model.name = "Model";
            model.transform.SetParent(parent, false);
            return model;
        }

        public string GetName()
        {
            // Yields "Infantry"; UnitTypeFactory.GetByName matches on this, so renaming the class
            // changes the lookup key.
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
            return 1000;
        }

        public MovementType GetMovementType()
        {
            return MovementType.LAND;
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
            return "MovementInfantry";
        }
    }
}
