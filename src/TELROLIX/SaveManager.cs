/*
 * Keeps one SaveManager alive across scene loads and holds the SaveState that other scripts read
 * and change through Instance. The state is stored in PlayerPrefs under the key "xr" as a string
 * from SaveHelper. Load reads that string, or saves a new default state when the key is absent.
 * Callers change state fields and then call UpdateStats to store them.
 */
using UnityEngine;

namespace TELROLIX
{
    namespace XR
    {
        public class SaveManager : MonoBehaviour
        {
            [HideInInspector]
            public SaveState state;
            public static SaveManager Instance { get; set; }

            void Awake()
            {

                // if there's no instance of SaveManager, then make this the instance and don't destroy this object
                if (Instance == null)
                {
                    DontDestroyOnLoad(gameObject);
                    Instance = this;
                }

                // else, if your local instance of SaveManager does not reference this game object, destroy it
                else if (Instance != this)
                {
                    Destroy(gameObject);
                }
                // Loading in Awake has state ready before the Start methods of other scene scripts
                // read it.
                Load();
                Screen.sleepTimeout = SleepTimeout.NeverSleep;
                Application.targetFrameRate = 60;
            }

            private void Update()
            {
                if (Input.GetKeyDown(KeyCode.D))
                {
                    ResetSave();
                }
            }

            private void Save()
            {
                PlayerPrefs.SetString("xr", SaveHelper.Serialize(state));
            }

            private void Load()
            {
                if (PlayerPrefs.HasKey("xr"))
                {
                    state = SaveHelper.Deserialize<SaveState>(PlayerPrefs.GetString("xr"));
                }
                else
                {
                    state = new SaveState();
                    Save();
                }
            }

            private void ResetSave()
            {
                // Only the stored key is removed. The in-memory state keeps its values, and a
                // later Save writes them back.
                PlayerPrefs.DeleteKey("xr");
            }

            public void UpdateStats()
            {
                Save();
                Load();
            }
        }
    }
}
