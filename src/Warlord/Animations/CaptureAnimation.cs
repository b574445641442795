/*
 * Makes a unit hop while capturing a building, then finishes the capture. Create attaches this
 * component and a one-second FracTimer to the unit. Each Update sets the unit's height from the
 * timer fraction. Once time is over, Update may rebuild the building and play an outcome sound,
 * then calls onFinish and removes both components.
 */
using System;
using Warlord.Animations;
using Warlord.Buildings;
using Warlord.Stage;
using UnityEngine;
using Warlord.Units;
using Warlord.Utils;
using Object = UnityEngine.Object;

namespace Warlord.Animations
{
    public class CaptureAnimation : MonoBehaviour
    {
        private Unit unit;
        private Building building;
        private Action onFinish;
        private FracTimer fracTimer;
        private bool isCaptured;
        private float lastHeight;

        public static void Create(Unit unit, Building building, bool isCaptured, Action onFinish)
        {
            CaptureAnimation captureAnimation = unit.gameObject.AddComponent<CaptureAnimation>();
            captureAnimation.unit = unit;
            captureAnimation.building = building;
            captureAnimation.isCaptured = isCaptured;

            captureAnimation.onFinish = onFinish;
            captureAnimation.fracTimer = FracTimer.Create(captureAnimation.gameObject, 1f);

            captureAnimation.lastHeight = 0;
        }

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
            int numJumps = 3;

            float frac = fracTimer.GetFrac();
            // This makes three hops up to height 5. At frac 1/6 the height is 5·|sin(π/2)| = 5,
            // and at frac 1/3 it is 0, the first landing.
            float currentHeight = 5f * Mathf.Abs(Mathf.Sin(Mathf.PI * frac * numJumps));
            transform.localPosition = new Vector3(0, currentHeight, 0);

            // The sound plays once per landing, when the height drops through 1 from above.
            if (lastHeight > 1.0f && currentHeight <= 1.0f)
            {
                CallbackManager.Instance.PlaySound("Capture", unit.transform);
            }

            lastHeight = currentHeight;

            if (fracTimer.TimeIsOver())
            {
                // When isCaptured is false, the building is left as it is and only onFinish runs.
                if (isCaptured)
                {
                    building.RecreateBuilding(true);
                    if (unit.GetTeam().IsAi())
                    {
                        CallbackManager.Instance.PlaySound("CaptureLost", unit.transform);
                    }
                    else
                    {
                        CallbackManager.Instance.PlaySound("CaptureWin", unit.transform);
                    }
                }
                
                if (onFinish != null)
                {
                    onFinish();
                }

                Destroy(fracTimer);
                Destroy(this);
            }
        }
    }
}
