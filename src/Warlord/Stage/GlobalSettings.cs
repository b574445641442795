/*
 * Keeps one settings object alive across scene loads. The first instance to run Awake becomes
 * Instance, is kept with DontDestroyOnLoad and fills in defaults; any later copy destroys its own
 * GameObject.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Warlord.Stage
{
public class GlobalSettings : MonoBehaviour
    {
        public static GlobalSettings Instance;
        
        /// <summary>
        /// These fields are hidden in the inspector and set only in Awake on the first instance.
        /// </summary>
        [HideInInspector] public string Version;
        [HideInInspector] public bool IsDevEnvironment;
        [HideInInspector] public bool DisabledAnimations;
        [HideInInspector] public float MusicVolume;
        [HideInInspector] public float SfxVolume;

        public GlobalSettings()
        {
        }
        
        void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
                Version = "v0.436";
                // Debug.isDebugBuild is true in the editor and in development builds.
                IsDevEnvironment = Debug.isDebugBuild;
                DisabledAnimations = false;
                MusicVolume = 0.8f;
                SfxVolume = 1f;
            }
            else
            {
                Destroy(gameObject);
            }
        }

        public void Start()
        {
        }
    }
}
