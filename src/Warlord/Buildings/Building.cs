/*
 * A scene component that ties a building type and an owning team to a spawned model, and tracks
 * how much capture resistance is left. Instantiate must run first: it stores the type and team,
 * sets resistance to 200 and builds the model. Each Capture by an enemy unit subtracts that unit's
 * energy from the resistance, and hands the building to the unit's team once the resistance falls
 * to zero or below. SetTeam and RecreateBuilding rebuild the model coloured for the team, and
 * SetAlpha switches it between opaque and see-through.
 */
using Warlord.Stage;
using Warlord.Teams;
using Warlord.Units;
using UnityEngine;

namespace Warlord.Buildings
{
    public class Building : MonoBehaviour
    {
        private IBuildingType buildingType;
        private GameObject model;
        private Team team;
        /// <summary>
        /// Remaining resistance before the building changes hands; it starts and resets at 200, and
        /// Capture may push it to zero or below just before the reset.
        /// </summary>
        private float capturingResistance;

        /// <summary>
        /// RecreateBuilding needs buildingType and team already stored, since it builds and colours
        /// the model from them; the reset skips the label here.
        /// </summary>
        public void Instantiate(Transform parent, IBuildingType buildingType, Team team)
        {
            transform.SetParent(parent);
            this.buildingType = buildingType;
            this.team = team;
            ResetCapture(false);
            RecreateBuilding(false);
        }

        public void SetCaptureResistance(float resistance)
        {
            capturingResistance = resistance;
        }
        
        /// <summary>
        /// Restores full resistance of 200. When updateLabel is true, the label call runs first, so
        /// it goes from the current resistance to 200.
        /// </summary>
        public void ResetCapture(bool updateLabel)
        {
            if (updateLabel)
            {
                 CallbackManager.Instance.CreateOrDestroyCaptureLabel(transform, capturingResistance, 200);
            }
            this.capturingResistance = 200;
        }
        
        public float GetCaptureResistance()
        {
            return this.capturingResistance;
        }

        /// <summary>
        /// checks whether the unit can capture this building
        /// checks whether the unit belongs to another team
        /// checks whether this building type can be captured
        /// </summary>
        /// <param name="unit"></param>
        public bool CanBeCaptured(Unit unit)
        {
            // Both conditions are needed: Trees, for example, reports false from CanBeCaptured,
            // and a unit of the owning team never counts as a capturer.
            return buildingType.CanBeCaptured() && unit.GetTeam() != team;
        }

        /// <summary>
        /// returns whether this building could be captured
        /// </summary>
        /// <param name="unit"></param>
        public bool Capture(Unit unit)
        {
            // A failed check is logged, and the building stays as it is.
            if (!CanBeCaptured(unit))
            {
                Debug.LogError("error capturing building");
                return false;
            }

            // The label is updated before the subtraction, from the old resistance to the new one;
            // with resistance 200 and energy 70 it goes from 200 to 130.
            CallbackManager.Instance.CreateOrDestroyCaptureLabel(transform, capturingResistance, capturingResistance - unit.GetEnergy());
            bool hasBeenCaptured = false;
            capturingResistance -= unit.GetEnergy();
            // At zero or below, the resistance returns to 200 without a label update and the team
            // switches; for example, 50 left and energy 70 gives -20, so the building is taken.
            // The model is not rebuilt on this path.
            if (capturingResistance <= 0)
            {
                ResetCapture(false);
                team = unit.GetTeam();
                hasBeenCaptured = true;
            }

            return hasBeenCaptured;
        }

        /// <summary>
        /// recreates the building but spares the old labels
        /// </summary>
        public void RecreateBuilding(bool isTransparent)
        {
            // The old model is destroyed before a new one is made, so the building holds a single
            // model.
            if (model != null)
            {
                Destroy(model);
            }

            model = buildingType.ConstructModel(transform);
            model.SetActive(true);
            // Colours the fresh model for the owning team before transparency is applied; team
            // must already be set.
            new UnitsColorizationService().Colorize(model, team.teamType);
            SetAlpha(isTransparent);
        }

        public Team GetTeam()
        {
            return team;
        }

        public void SetTeam(Team team)
        {
            this.team = team;
            // Rebuilding applies the new team's colour and makes the model opaque.
            RecreateBuilding(false);
        }

        void Start()
        {
        }

        public void DestroyModel()
        {
            // Only the model is destroyed; this component and its game object stay in the scene.
            Destroy(model);
        }

        public IBuildingType GetBuildingType()
        {
            return buildingType;
        }

        public void SetAlpha(bool isTransparent)
        {
            float alpha = isTransparent ? 0.7f : 1.0f;

            MeshRenderer meshRenderer = model.GetComponentInChildren<MeshRenderer>();
            // Models with no MeshRenderer on themselves or their children, such as the empty
            // object Trees returns, are left unchanged.
            if (meshRenderer == null)
            {
                return;
            }

            // from https://forum.unity.com/threads/change-rendering-mode-via-script.476437/
            Material standardShaderMaterial = meshRenderer.material;
            if (alpha >= 1.0f)
            {
                // Opaque Standard-shader setup: mode 0, no blending, depth writing on, alpha
                // keywords off and render queue -1, so the shader's own queue applies.
                standardShaderMaterial.SetFloat("_Mode", 0);
                standardShaderMaterial.SetInt("_SrcBlend", (int) UnityEngine.Rendering.BlendMode.One);
                standardShaderMaterial.SetInt("_DstBlend", (int) UnityEngine.Rendering.BlendMode.Zero);
                standardShaderMaterial.SetInt("_ZWrite", 1);
                standardShaderMaterial.DisableKeyword("_ALPHATEST_ON");
                standardShaderMaterial.DisableKeyword("_ALPHABLEND_ON");
                standardShaderMaterial.DisableKeyword("_ALPHAPREMULTIPLY_ON");
                standardShaderMaterial.renderQueue = -1;
            }
            else
            {
                // Fade setup: mode 2 with source-alpha blending, depth writing off and the
                // transparent queue 3000; the colour's alpha then drops to 0.7.
                standardShaderMaterial.SetFloat("_Mode", 2);
                standardShaderMaterial.SetInt("_SrcBlend", (int) UnityEngine.Rendering.BlendMode.SrcAlpha);
                standardShaderMaterial.SetInt("_DstBlend", (int) UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
                standardShaderMaterial.SetInt("_ZWrite", 0);
                standardShaderMaterial.DisableKeyword("_ALPHATEST_ON");
                standardShaderMaterial.EnableKeyword("_ALPHABLEND_ON");
                standardShaderMaterial.DisableKeyword("_ALPHAPREMULTIPLY_ON");
                standardShaderMaterial.renderQueue = 3000;
                
                var color = standardShaderMaterial.color;
                color.a = alpha;
                standardShaderMaterial.color = color;
            }
        }
    }
}
