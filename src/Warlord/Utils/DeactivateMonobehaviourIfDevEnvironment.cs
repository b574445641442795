/*
 * Turns off its GameObject at start unless GlobalSettings reports a development environment.
 */
using UnityEngine;
using Warlord.Stage;

namespace Warlord.Utils
{
    public class DeactivateMonobehaviourIfDevEnvironment : MonoBehaviour
    {
        void Start()
        {
            if (!GlobalSettings.Instance.IsDevEnvironment)
            {
                this.gameObject.SetActive(false);
            }
        }
    }
}
