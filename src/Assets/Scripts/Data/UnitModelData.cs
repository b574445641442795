/*
 * Keeps per-team materials and an icon for a unit model, and returns the material for a team id.
 */
using System;
using UnityEngine;
using Warlord.Teams;

namespace Assets.Scripts.Data {
    public class UnitModelData : MonoBehaviour {
        public Material RedMaterial;
        public Material BlueMaterial;
        public Material NeutralMaterial;
        public Sprite Icon;

        /// <summary>
        /// Only the neutral constant, 0 and 1 are handled; any other id throws
        /// NotImplementedException.
        /// </summary>
        public Material GetMaterialByTeamId(int teamId) {
            switch (teamId) {
                case TeamTypeId.Neutral:
                    return NeutralMaterial;
                case 0:
                    return RedMaterial;
                case 1:
                    return BlueMaterial;
                default:
                    throw new NotImplementedException();
            }
        }

    }
}
