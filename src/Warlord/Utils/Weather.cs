using UnityEngine;

namespace Warlord.Utils
{
    /// <summary>
    /// The weather of a stage, set in the Inspector. The defaults are fair weather and change
    /// neither move costs nor wide shot ranges.
    /// </summary>
    public class Weather : MonoBehaviour
    {
        // Factor on every move cost; for example 2 doubles it.
        public float MovementPenaltyInfluence = 1f;

        // Added to the maximum wide shot range; for example -1 shortens [1, 3] to [1, 2].
        public int WideShotRangeInfluence = 0;

        public float GetMovementPenaltyInfluence()
        {
            return MovementPenaltyInfluence;
        }

        /// <summary>
        /// Returns a new minimum and maximum range; the maximum never drops below the minimum.
        /// </summary>
        public int[] GetWideShotInfluencedByWeather(int[] wideShot)
        {
            return new int[] { wideShot[0], Mathf.Max(wideShot[0], wideShot[1] + WideShotRangeInfluence) };
        }
    }
}
