using System;
using System.Collections.Generic;
using UnityEngine;

namespace Warlord.Units
{
    public interface IUnitType
    {
        GameObject ConstructModel(Transform parent = null);

        string GetName();

        bool CanCaptureBuilding();

        PathPenalty GetPathPenalty();

        float GetPrice();

        MovementType GetMovementType();

        /// <summary>
        /// Minimum and maximum range of a ranged unit; null for units that fight next to their
        /// target.
        /// </summary>
        int[] GetWideShot();

        List<Type> GetUnitTypesThatCanBeTransported();

        string GetMovementSoundName();
    }
}
