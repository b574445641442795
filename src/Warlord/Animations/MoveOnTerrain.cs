/*
 * Moves a unit along a path of points given in its parent's local space. Create attaches this
 * component, builds and measures a Catmull-Rom spline through the points, and starts the movement
 * sound. It also adds a dust or air effect by movement type and a run clip for Infantry or Mech.
 * Each Update advances 40 units per second of arc length, eases the fraction, places the unit on
 * the spline at terrain height and turns it along the path. Past the end, Update stops sound and
 * effects, switches to idle, destroys the spline and itself, and calls onFinish.
 */
using System;
using System.Collections.Generic;
using Dest.Math;
using Warlord.Animations;
using Warlord.Cells;
using Warlord.Extensions;
using Warlord.Stage;
using UnityEngine;
using Warlord.Units;
using Object = UnityEngine.Object;

namespace Warlord.Animations
{
    public class MoveOnTerrain : MonoBehaviour
    {
        private CatmullRomSpline3 spline;
        private float pathLength;

        private float currentPosition;
        private Transform localCoordinateSystem;
        private string soundName;

        private IUnitType unitType;
        private Animation animations;
        private ParticleSystem vehicleMoveDust;
        private GameObject airplaneMovement;

        private Action onFinish;

        public static void Create(GameObject go, List<Vector3> path, Action onFinish = null)
        {
            MoveOnTerrain moveOnTerrain = go.AddComponent<MoveOnTerrain>();
            // The parent is the path's coordinate system. Update converts terrain hits and look-at
            // points through it.
            moveOnTerrain.localCoordinateSystem = go.transform.parent;
            moveOnTerrain.unitType = go.GetComponent<Unit>().GetUnitType();
            moveOnTerrain.onFinish = onFinish;

            moveOnTerrain.spline = CatmullRomSpline3.Create(path, SplineTypes.Open);
            moveOnTerrain.pathLength = moveOnTerrain.spline.CalcTotalLength();

            moveOnTerrain.soundName = moveOnTerrain.unitType.GetMovementSoundName();
            CallbackManager.Instance.PlaySound(moveOnTerrain.soundName, go.transform);

            switch (moveOnTerrain.unitType.GetMovementType())
            {
                case MovementType.LAND:
                    moveOnTerrain.vehicleMoveDust = Object.Instantiate(StageManager.Instance.AssetsParticles.VehicleMoveDust, moveOnTerrain.transform)
                        .GetComponent<ParticleSystem>();
                    moveOnTerrain.vehicleMoveDust.transform.localPosition = Vector3.zero;
                    break;
                case MovementType.AIR:
                    moveOnTerrain.airplaneMovement = Object.Instantiate(StageManager.Instance.AssetsParticles.AirplaneMoveDust, moveOnTerrain.transform);
                    moveOnTerrain.airplaneMovement.transform.localPosition = new Vector3(0, 6, 0);
                    break;
                // Water units get no effect, so Update has nothing to stop for them.
                case MovementType.WATER: break;
                default: break;
            }
            
            if (moveOnTerrain.unitType.GetType() == typeof(Infantry))
            {
                moveOnTerrain.animations = go.GetComponentInChildren<Animation>();
                moveOnTerrain.animations.Play("infantry_guard_run");
            }
            else if (moveOnTerrain.unitType.GetType() == typeof(Mech))
            {
                moveOnTerrain.animations = go.GetComponentInChildren<Animation>();
                moveOnTerrain.animations.Play("rocketlauncher_guard_run");
            }
        }

        private void Update()
        {
            float speed = 40f; // per second
            float distTraveled = speed * Time.smoothDeltaTime;

            this.currentPosition += distTraveled;

            // Progress is linear in arc length: 20 units traveled on an 80-unit path gives t =
            // 0.25. At 40 units per second, that path takes 2 s.
            var t = this.currentPosition / this.pathLength;

            if (t > 1)
            {
                CallbackManager.Instance.StopSound(this.soundName);

                switch (this.unitType.GetMovementType())
                {
                    case MovementType.LAND:
                        // Only land moves created the dust, so only land moves stop it.
                        this.vehicleMoveDust.Stop();
                        break;
                    case MovementType.AIR:
                        Destroy(this.airplaneMovement);
                        break;
                    case MovementType.WATER: break;
                    default: break;
                }
                if (this.unitType.GetType() == typeof(Infantry))
                {
                    this.animations.Play("infantry_guard_idle");
                }
                else if (this.unitType.GetType() == typeof(Mech))
                {
                    this.animations.Play("infantry_guard_idle");
                }

                Destroy(this.spline.gameObject);
                // Destroy is deferred to the end of the frame, so onFinish below still runs from
                // this component.
                Destroy(this);
                if (this.onFinish != null)
                {
                    this.onFinish.Invoke();
                }
                return;
            }

            t = Mathfex.SinInterp(0, 1, t);

            Vector3 pointOnSpline = this.spline.EvalPosition(t);

            // The ray is cast from 30 units above the unit straight down. On a hit, the terrain
            // height converted into parent space replaces the spline's height, so the unit follows
            // the ground.
            var ray = new Ray(transform.position + Vector3.up * 30f, Vector3.down * 60f);
            RaycastHit info;
            if (Physics.Raycast(ray, out info))
            {
                pointOnSpline.y = this.localCoordinateSystem.InverseTransformPoint(info.point).y;
            }

            this.transform.localPosition = pointOnSpline;
            // A point just ahead on the spline, in world space, gives the heading for LookAt.
            Vector3 lookAt = this.localCoordinateSystem.TransformPoint(this.spline.EvalPosition(t + 0.001f));
            this.transform.LookAt(lookAt);

            Vector3 euler = this.transform.eulerAngles;
            // Only the yaw is kept, so the unit stays upright on slopes.
            euler.x = 0;
            euler.z = 0;
            this.transform.eulerAngles = euler;

        }
    }
}
