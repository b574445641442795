/*
 * Unit type for the APC, a land unit priced 5000 that cannot capture buildings but can carry
 * Infantry or Mech units.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Warlord.Cells;
using Warlord.Stage;

namespace Warlord.Units
{
    public class Apc : IUnitType
    {
        /// <summary>
        /// Lowland costs 25 against the 100 starting power used in PathFinderMapFactory, so four
        /// plain cells use all of it before weather. A street cell costs 25 - 10 = 15.
        /// </summary>
        private static readonly PathPenalty pathPenalty = new PathPenalty(10000, 25, 10000, 10);

        public Apc()
        {
        }

        public GameObject ConstructModel(Transform parent)
        {
            GameObject model = UnityEngine.Object.Instantiate(StageManager.Instance.Assets.Apc);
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
            return 5000;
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
            // PathFinderMap checks the moving unit's type class against this list, so an Apc cell
            // is a valid destination for Infantry or Mech while the Apc has no passenger.
            return new Type[] { typeof(Infantry), typeof(Mech) }.ToList();
        }

        public string GetMovementSoundName()
        {
            return "MovementCar";
        }
    }
}
