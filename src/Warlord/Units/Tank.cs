/*
 * Defines the Tank unit type: a land vehicle priced at 7000 that cannot capture buildings, attacks
 * only next to its target and carries no other unit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Warlord.Cells;
using Warlord.Stage;

namespace Warlord.Units
{
    public class Tank : IUnitType
    {
        /// <summary>
        /// Like the APC: lowland 25 gives 4 plain steps; height and water are impassable.
        /// </summary>
        private static readonly PathPenalty pathPenalty = new PathPenalty(10000, 25, 10000, 10);

        public Tank()
        {
        }

        public GameObject ConstructModel(Transform parent)
        {
            // Clones the Tank prefab from the stage's asset set; StageManager.Instance must be set
            // before any Tank model is built.
            GameObject model = UnityEngine.Object.Instantiate(StageManager.Instance.Assets.Tank);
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
            return 7000;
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
            // New empty list each call; empty means no unit can board it.
            return new List<Type>();
        }

        public string GetMovementSoundName()
        {
            // A sound of its own, unlike Rockets and TransportShip, which share the car sound.
            return "MovementTank";
        }
    }
}
