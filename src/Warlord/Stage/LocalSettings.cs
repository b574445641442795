/*
 * Uses the same single-instance pattern as GlobalSettings for the level file path and a flag for
 * showing fast AI fights.
 */
using UnityEngine;

namespace Warlord.Stage
{
    public class LocalSettings : MonoBehaviour
    {
        public static LocalSettings Instance;
        public string LevelPath;
        public bool ShowFastAiFight;

        public LocalSettings()
        {
        }

        void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
                // Only the first instance sets this default, a file under
                // Application.persistentDataPath. ShowFastAiFight keeps whatever value the
                // inspector gives it.
                LevelPath = Application.persistentDataPath + "/save01.dat";
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
