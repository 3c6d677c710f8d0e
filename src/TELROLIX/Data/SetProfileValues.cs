/*
 * Fills the menu's five text fields from the saved state. Start fills them once, and other code
 * can call SetValues again after the save changes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TELROLIX
{
    namespace Data
    {
        /// <summary>
        /// Shows the saved gems, lives, level and both high scores on the menu.
        /// </summary>
        public class SetProfileValues : MonoBehaviour
        {
            public static SetProfileValues instance;
            public Text gemsText, lifeText, levelText, careerHighScoreText, timeAttackHighScoreText;

            void Awake()
            {
                instance = this;
            }

            void Start()
            {
                SetValues();
            }

            public void SetValues()
            {
                // Reads SaveManager.Instance.state on every call, so it still shows current values
                // after UpdateStats replaces the state object.
                SaveState state = SaveManager.Instance.state;
                gemsText.text = state.gems.ToString();
                lifeText.text = state.life.ToString();
                levelText.text = state.playerLevel.ToString();
                careerHighScoreText.text = state.careerHighScore.ToString();
                timeAttackHighScoreText.text = state.timeAttackHighScore.ToString();
            }
        }
    }
}
