/*
 * Keeps one SaveState for the whole game in PlayerPrefs under "save", stored as XML through
 * SaveHelper. Awake keeps the first instance across scene loads and destroys any later copy. Every
 * copy then loads the state. Changes to state stay in memory until UpdateStats writes them out and
 * reads them back.
 */
using UnityEngine;

namespace TELROLIX
{
    namespace Data
    {
        /// <summary>
        /// Singleton that keeps the game's SaveState in PlayerPrefs under the key "save" and
        /// survives scene loads.
        /// </summary>
        public class SaveManager : MonoBehaviour
        {
            [HideInInspector]
            public SaveState state;
            public static SaveManager Instance { get; set; }

            void Awake()
            {
                if (Instance == null)
                {
                    DontDestroyOnLoad(gameObject);
                    Instance = this;
                }
                else if (Instance != this)
                {
                    Destroy(gameObject);
                }
                // Unity destroys objects at the end of the frame, so a duplicate being destroyed
                // still runs this load.
                Load();
            }

            private void Save()
            {
                PlayerPrefs.SetString("save", SaveHelper.Serialize(state));
            }

            private void Load()
            {
                if (PlayerPrefs.HasKey("save"))
                {
                    state = SaveHelper.Deserialize<SaveState>(PlayerPrefs.GetString("save"));
                }
                else
                {
                    state = new SaveState();
                    // A first run writes the default state at once, so the key exists from then
                    // on.
                    Save();
                }
            }

            public void UpdateStats()
            {
                Save();
                // Load replaces state with a newly deserialized object. Any reference to the old
                // state object then no longer sees later changes.
                Load();
            }

            public bool IsCharacterUnlocked(int index)
            {
                // Tests bit index. With charactersOwned 1 (binary 001), index 0 gives true, and
                // index 2 gives 1 & 4 = 0, which is false.
                return (state.charactersOwned & (1 << index)) != 0;
            }

            public void UnlockCharacter(int index)
            {
                // Returns early for a character already owned, so totalCharactersUnlocked counts
                // each character once.
                if (IsCharacterUnlocked(index))
                    return;
                state.charactersOwned |= 1 << index;
                state.totalCharactersUnlocked++;
            }
        }
    }
}
