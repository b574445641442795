/*
 * Defines the Rockets unit type: a land vehicle that cannot capture buildings, carries nothing and
 * attacks at range.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Warlord.Cells;
using Warlord.Stage;

namespace Warlord.Units
{
    public class Rockets : IUnitType
    {
        /// <summary>
        /// Lowland 35 gives 2 plain steps, 4 along a street; height and water are impassable.
        /// </summary>
        private static readonly PathPenalty pathPenalty = new PathPenalty(10000, 35, 10000, 10);

        public Rockets()
        {
        }

        public GameObject ConstructModel(Transform parent)
        {
            GameObject model = UnityEngine.Object.Instantiate(StageManager.Instance.Assets.Rockets);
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
            // Unlike Infantry and Mech, this type cannot take buildings.
            return false;
        }

        public PathPenalty GetPathPenalty()
        {
            return pathPenalty;
        }

        public float GetPrice()
        {
            // 15000, above the prices of Infantry, Mech, Tank, TransportHelicopter and
            // TransportShip.
            return 15000;
        }

        public MovementType GetMovementType()
        {
            return MovementType.LAND;
        }

        int[] IUnitType.GetWideShot()
        {
            // Range bounds are a minimum of 2 and a maximum of 5; a new array each call means a
            // caller can change it without touching other units.
            return new int[] { 2, 5 };
        }

        public List<Type> GetUnitTypesThatCanBeTransported()
        {
            return new List<Type>();
        }

        public string GetMovementSoundName()
        {
            // Shares the car sound with TransportShip.
            return "MovementCar";
        }
    }
}
