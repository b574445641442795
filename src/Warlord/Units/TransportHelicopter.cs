/*
 * Defines the transport helicopter: an air unit priced at 5000 that cannot capture buildings or
 * shoot at range, and carries foot units.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Warlord.Cells;
using Warlord.Stage;

namespace Warlord.Units
{
    public class TransportHelicopter : IUnitType
    {
        /// <summary>
        /// Height costs nothing for aircraft; land and water both cost 25, allowing 4 steps.
        /// </summary>
        private static readonly PathPenalty pathPenalty = new PathPenalty(0, 25, 25, 0);

        public TransportHelicopter()
        {
        }

        public GameObject ConstructModel(Transform parent)
        {
            // Instantiates a fresh copy, renamed Model, so every unit object holds its mesh under
            // the same child name.
            GameObject model = UnityEngine.Object.Instantiate(StageManager.Instance.Assets.TransportHelicoter);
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
            // Cannot take buildings, even while carrying Infantry that can.
            return false;
        }

        public PathPenalty GetPathPenalty()
        {
            return pathPenalty;
        }

        public float GetPrice()
        {
            return 5000;
        }

        public MovementType GetMovementType()
        {
            return MovementType.AIR;
        }

        int[] IUnitType.GetWideShot()
        {
            return null;
        }

        /// <summary>
        /// The list holds Type objects, so a check against it compares a passenger's class, not a
        /// shared instance; ToList makes a new list per call.
        /// </summary>
        public List<Type> GetUnitTypesThatCanBeTransported()
        {
            // Carries Infantry and Mech, like the APC.
            return new Type[] { typeof(Infantry), typeof(Mech) }.ToList();
        }

        public string GetMovementSoundName()
        {
            return "MovementAircraft";
        }
    }
}
