/*
 * Muzzle flash: a point light added in Awake flickers for half a second beside the parent. Then
 * the whole GameObject destroys itself.
 */
using System;
using UnityEngine;

namespace Warlord.Animations
{
    public class GunshotFlicker : MonoBehaviour
    {
        private Light lightObject;
        private float time;

        private static readonly float lightRange = 50f;
        private static readonly float lightIntensity = 2f;
        private static readonly float flickerPerSecond = 7f;
        private static readonly float totalTimeSeconds = 0.5f;

        private float lastIntensity;

        private void Awake()
        {
            lightObject = gameObject.AddComponent<Light>();
            lightObject.type = LightType.Point;
            lightObject.shadows = LightShadows.Soft;
            lightObject.range = lightRange;
            time = 0;
            transform.localPosition = new Vector3(-1.53f, 3.3f, -2.42f);

            CallbackManager.Instance.PlaySound("MachineGun", transform);
        }

        private void Update()
        {
            time += Time.smoothDeltaTime;

            lastIntensity = lightObject.intensity; 
            // Intensity 2·|sin(π·7t)| peaks seven times a second. At t = 1/14 s it is 2 and at t =
            // 1/7 s it is 0, so about three and a half flashes fit in 0.5 s.
            lightObject.intensity = lightIntensity * System.Math.Abs(Mathf.Sin(Mathf.PI * (time * flickerPerSecond)));

            if (time > totalTimeSeconds)
            {
                Destroy(gameObject);
            }
        }
    }
}
