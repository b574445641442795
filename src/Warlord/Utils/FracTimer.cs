/*
 * A component that counts time toward a total. Create adds it to a GameObject, and Update adds
 * smoothDeltaTime every frame. GetFrac returns the progress, and TimeIsOver becomes true once the
 * elapsed time is strictly past the total.
 */
using UnityEngine;

namespace Warlord.Utils
{
    // This class is for timers which are structured as fractions.
    public class FracTimer : MonoBehaviour
    {
        private float totalTime;
        private float currentTime;

        public static FracTimer Create(GameObject parent, float totalTime)
        {
            FracTimer fracTimer = parent.AddComponent<FracTimer>();
            fracTimer.totalTime = totalTime;
            fracTimer.currentTime = 0.0f;

            return fracTimer;
        }

        public void Update()
        {
            this.currentTime += Time.smoothDeltaTime;
        }

        public float GetFrac()
        {
            // The fraction is not clamped. With a total of 2, it is 0.25 after 0.5 seconds and
            // goes above 1 after 2 seconds.
            return this.currentTime / this.totalTime;
        }

        public bool TimeIsOver()
        {
            if (this.currentTime > this.totalTime)
            {
                return true;
            }
            return false;
        }
    }
}
