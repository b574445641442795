/*
 * Defines the transport ship: a water unit priced at 12000 that cannot capture buildings or fire
 * at range, and can carry any of seven land types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Warlord.Cells;
using Warlord.Stage;

namespace Warlord.Units
{
    public class TransportShip : IUnitType
    {
        /// <summary>
        /// Land is unreachable as for the Battleship; water costs 20, allowing 5 steps.
        /// </summary>
        private static readonly PathPenalty pathPenalty = new PathPenalty(1000, 1000, 20, 0);

        public TransportShip()
        {
        }

        public GameObject ConstructModel(Transform parent)
        {
            // The model comes from the TransportShip prefab in StageManager's assets; parent may
            // be null when this is called through IUnitType with no argument.
            GameObject model = UnityEngine.Object.Instantiate(StageManager.Instance.Assets.TransportShip);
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
            return 12000;
        }

        public MovementType GetMovementType()
        {
            return MovementType.WATER;
        }

        int[] IUnitType.GetWideShot()
        {
            return null;
        }

        /// <summary>
        /// Builds a new list of the seven Type objects on every call; a new land type has to be
        /// added here too for the ship to carry it.
        /// </summary>
        public List<Type> GetUnitTypesThatCanBeTransported()
        {
            // Carries every land unit.
            return new Type[] { typeof(Infantry), typeof(Mech), typeof(Tank), typeof(Apc), typeof(AntiAirTank), typeof(Rockets), typeof(Artillery) }.ToList();
        }

        public string GetMovementSoundName()
        {
            // Reuses the car sound, as Rockets does.
            return "MovementCar";
        }
    }
}
