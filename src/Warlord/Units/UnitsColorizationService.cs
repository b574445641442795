using Assets.Scripts.Data;
using UnityEngine;
using Warlord.Teams;

namespace Warlord.Units
{
    /// <summary>
    /// Gives a unit or building model the material of its team; without a team the neutral one.
    /// </summary>
    public class UnitsColorizationService
    {
        public UnitsColorizationService()
        {
        }

        public void Colorize(GameObject model, ITeamType teamType = null)
        {
            // Models without UnitModelData, such as the trees, keep their own materials.
            UnitModelData unitModelData = model.GetComponent<UnitModelData>();
            if (unitModelData == null)
            {
                return;
            }

            int teamId = teamType != null ? teamType.GetId() : TeamTypeId.Neutral;
            Material material = unitModelData.GetMaterialByTeamId(teamId);
            foreach (Renderer renderer in model.GetComponentsInChildren<Renderer>())
            {
                renderer.material = material;
            }
        }
    }
}
