/*
 * Flies an object from one point to another along an arc. Create builds a three-point spline whose
 * middle point is 50 units above the midpoint, and a FracTimer whose duration grows with the
 * spline's length. Update places the object on the spline until the timer ends, then tears down
 * and calls onFinish.
 */
using System;
using Dest.Math;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Warlord.Animations
{
    public class RocketsAttackParable : MonoBehaviour
    {
        private Utils.FracTimer fracTimer;
        private CatmullRomSpline3 spline;
        private float splineLength;

        private Action onFinish;

        public static void Create(GameObject go, Vector3 from, Vector3 to, Action onFinish)
        {
            RocketsAttackParable rocketsAttackParable = go.AddComponent<RocketsAttackParable>();
            rocketsAttackParable.onFinish = onFinish;

            Vector3 inBetween = Vector3.Lerp(from, to, 0.5f) + Vector3.up * 50;

            var path = new System.Collections.Generic.List<Vector3> { from, inBetween, to };
            rocketsAttackParable.spline = CatmullRomSpline3.Create(path, SplineTypes.Open);
            rocketsAttackParable.spline.transform.SetParent(go.transform, true);

            rocketsAttackParable.splineLength = rocketsAttackParable.spline.CalcTotalLength();

            // Flight time is 0.015 s per unit of length, so a 200-unit arc flies for 3 s.
            rocketsAttackParable.fracTimer = Utils.FracTimer.Create(go, rocketsAttackParable.splineLength * 0.015f);
        }

        private void Update()
        {
            if (fracTimer.TimeIsOver())
            {
                Destroy(spline.gameObject);
                Destroy(fracTimer);
                Destroy(this);
                gameObject.GetComponent<ParticleSystem>().Stop();
                Destroy(gameObject.GetComponentInChildren<Light>());
                onFinish();
                return;
            }

            // The square root of the fraction makes the object fast at first and slow near the
            // target. A quarter of the time already reaches the halfway spline parameter.
            Vector3 newPos = spline.EvalPosition(Mathf.Pow(fracTimer.GetFrac(), 0.5f));
            newPos.y += 5;
            gameObject.transform.position = newPos;
        }
    }
}
