using System.Collections.Generic;
using Warlord.Units;
using UnityEngine;

namespace Warlord.Buildings
{
    public interface IBuildingType
    {
        bool CanBeCaptured();

        List<IUnitType> GetBuildableUnitTypes();

        GameObject ConstructModel(Transform parent);

        string GetName();

        /// <summary>
        /// How much a unit on this building is healed.
        /// </summary>
        float GetUnitHealAmount();

        /// <summary>
        /// The money this building yields each turn.
        /// </summary>
        float GetAmountOfMoneyPerTurn();
    }
}
