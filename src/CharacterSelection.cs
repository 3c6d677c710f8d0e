/*
 * Runs the character shop screen, where the player spends saved gems to unlock characters and to
 * level up two shared boosters and one power-up per character. Each OnClick handler compares the
 * gem balance in SaveManager against a price, deducts it, raises the saved level, persists with
 * UpdateStats, redraws every panel through UpdateCharacterData and then reports an analytics
 * event. The shared field charIndex is written by SelectCharacter and read by the unlock and
 * character power-up handlers, so a character must be selected before those buttons act on it. The
 * first redraw runs a quarter second after Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelection : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it points at whichever instance woke last.
    /// </summary>
    public static CharacterSelection instance;
    /// <summary>
    /// Indexed by the target level, current level + 1, so entries 1 to 5 price the steps from
    /// levels 0 to 4. Slot 0 is not read here. Example: an upgrade from level 2 costs
    /// updateCost[3].
    /// </summary>
    public int[] updateCost;
    /// <summary>
    /// Seconds shown in the info text for each level from 0 to 5. The running timers in
    /// PlayerMovement compute their own length from the level, so this array only affects what is
    /// displayed.
    /// </summary>
    public int[] powerUpTimeLane;

    /// <summary>
    /// One button per character index, active while that character is still locked.
    /// </summary>
    [Header("Character Unlock Buttons")]
    public GameObject[] unlockButtons;

    [Header("Common PowerUps")]
    public Text scoreBoosterUpdateLevText;
    public Text gemBoosterUpdateLevText;
    public Image scoreBoosterUpdateFillImg;
    public Image gemBoosterUpdateFillImg;
    public Text scoreBoosterUpdateCostText;
    public Text gemBoosterUpdateCostText;
    public Text scoreBoosterUpdateInfoText;
    public Text gemBoosterUpdateInfoText;
    public GameObject scoreBoosterUpdateButton;
    public GameObject gemBoosterUpdateButton;

    [Header("Unique PowerUps")]
    public Text[] updateLevTexts;
    public Image[] updateFillImgs;
    public Text[] updateCostTexts;
    public Text[] updateInfoTexts;
    public GameObject[] updateButtons;

    [Header("Audio")]
    public AudioSource soundSource;

    /// <summary>
    /// Last index passed to SelectCharacter; 0 until then.
    /// </summary>
    int charIndex;

    void Awake()
    {
        instance = this;
    }

    System.Collections.IEnumerator Start()
    {
        // Delays the first refresh instead of running it in the same frame as Start.
        yield return new WaitForSeconds(0.25f);
        UpdateCharacterData();
    }

    public void OnClickUnlockCharacter ()
    {
        // Unlocking has a flat price of 2000 gems. The order is: deduct, unlock, persist, play
        // sound, redraw, then analytics.
        if (TELROLIX.Data.SaveManager.Instance.state.gems >= 2000)
        {
            TELROLIX.Data.SaveManager.Instance.state.gems -= 2000;
            TELROLIX.Data.SaveManager.Instance.UnlockCharacter(charIndex);
            TELROLIX.Data.SaveManager.Instance.UpdateStats();

            soundSource.Play();

            UpdateCharacterData();

            AnalyticsCharacterUnlock(charIndex);
        }
        else
        {
            DisplayMessage.instance.ShowMsg("Cannot Unlock, Not Enough Gems!");
        }
    }

    public void OnClickUpdateScoreBooster()
    {
        // Level N costs updateCost[N + 1]. Example: at level 0 with updateCost[1] = 100 and 150
        // gems, the player is left with 50 gems and level 1.
        if (TELROLIX.Data.SaveManager.Instance.state.gems >= updateCost[TELROLIX.Data.SaveManager.Instance.state.scoreBoosterUpdateLev + 1])
        {
            TELROLIX.Data.SaveManager.Instance.state.gems -= updateCost[TELROLIX.Data.SaveManager.Instance.state.scoreBoosterUpdateLev + 1];
            TELROLIX.Data.SaveManager.Instance.state.scoreBoosterUpdateLev++;
            TELROLIX.Data.SaveManager.Instance.UpdateStats();

            UpdateCharacterData();

            AnalyticScoreBooster();
        }
        else
        {
            DisplayMessage.instance.ShowMsg("Cannot Update, Not Enough Gems!");
        }
    }

    public void OnClickUpdateGemBooster()
    {
        if (TELROLIX.Data.SaveManager.Instance.state.gems >= updateCost[TELROLIX.Data.SaveManager.Instance.state.gemsBoosterUpdateLev + 1])
        {
            TELROLIX.Data.SaveManager.Instance.state.gems -= updateCost[TELROLIX.Data.SaveManager.Instance.state.gemsBoosterUpdateLev + 1];
            TELROLIX.Data.SaveManager.Instance.state.gemsBoosterUpdateLev++;
            TELROLIX.Data.SaveManager.Instance.UpdateStats();

            UpdateCharacterData();

            AnalyticsGemBooster();
        }
        else
        {
            DisplayMessage.instance.ShowMsg("Cannot Update, Not Enough Gems!");
        }
    }

    public void OnClickUpdateCharPowerUp()
    {
        // The level is read at charIndex, so this upgrades the character last chosen with
        // SelectCharacter.
        if (TELROLIX.Data.SaveManager.Instance.state.gems >= updateCost[TELROLIX.Data.SaveManager.Instance.state.charPowerupUpdateLev[charIndex] + 1])
        {
            TELROLIX.Data.SaveManager.Instance.state.gems -= updateCost[TELROLIX.Data.SaveManager.Instance.state.charPowerupUpdateLev[charIndex] + 1];
            TELROLIX.Data.SaveManager.Instance.state.charPowerupUpdateLev[charIndex]++;
            TELROLIX.Data.SaveManager.Instance.UpdateStats();

            UpdateCharacterData();

            AnalyticsCharPowerUp(charIndex);
        }
        else
        {
            DisplayMessage.instance.ShowMsg("Cannot Update, Not Enough Gems!");
        }
    }

    /// <summary>
    /// Redraws unlock buttons, shared boosters and unique power-ups, then calls SetProfileValues so
    /// the main menu figures such as gems match the new balance.
    /// </summary>
    public void UpdateCharacterData ()
    {
        CharacterUnlock();
        SetCommonPowerUps();
        SetUniquePowerUps();

        //Update Main Menu Values Also
        TELROLIX.Data.SetProfileValues.instance.SetValues();
    }

    void CharacterUnlock ()
    {
        // Asks SaveManager about each index in turn; a locked character shows its unlock button
        // and an unlocked one hides it.
        for (int i = 0; i < unlockButtons.Length; i++)
        {
            if (!TELROLIX.Data.SaveManager.Instance.IsCharacterUnlocked(i))
            {
                unlockButtons[i].SetActive(true);
            }
            else
            {
                unlockButtons[i].SetActive(false);
            }
        }
    }

    void SetCommonPowerUps()
    {
        // Level 5 is the maximum: the bar is full and the upgrade button is hidden, and the cost
        // text keeps its old value. Levels 0 to 4 are handled by the loop below, and a level
        // outside 0 to 5 changes nothing. Example: level 3 shows "3", fill 0.6, cost updateCost[4]
        // and powerUpTimeLane[3] + "s 2x(Score)".
        if (TELROLIX.Data.SaveManager.Instance.state.scoreBoosterUpdateLev == 5)
        {
            scoreBoosterUpdateLevText.text = "5";
            scoreBoosterUpdateFillImg.fillAmount = 1;
            scoreBoosterUpdateInfoText.text = powerUpTimeLane[5].ToString() + "s 2x(Score)";
            scoreBoosterUpdateButton.SetActive(false);
        }
        for (int i = 0; i < 5; i++)
        {
            if (TELROLIX.Data.SaveManager.Instance.state.scoreBoosterUpdateLev == i)
            {
                scoreBoosterUpdateLevText.text = i.ToString();
                scoreBoosterUpdateFillImg.fillAmount = i / 5.0f;
                scoreBoosterUpdateCostText.text = updateCost[i + 1].ToString();
                scoreBoosterUpdateInfoText.text = powerUpTimeLane[i].ToString() + "s 2x(Score)";
                scoreBoosterUpdateButton.SetActive(true);
            }
        }

        // Same rules as the score booster, driven by gemsBoosterUpdateLev.
        if (TELROLIX.Data.SaveManager.Instance.state.gemsBoosterUpdateLev == 5)
        {
            gemBoosterUpdateLevText.text = "5";
            gemBoosterUpdateFillImg.fillAmount = 1;
            gemBoosterUpdateInfoText.text = powerUpTimeLane[5].ToString() + "s 2x(Gems)";
            gemBoosterUpdateButton.SetActive(false);
        }
        for (int i = 0; i < 5; i++)
        {
            if (TELROLIX.Data.SaveManager.Instance.state.gemsBoosterUpdateLev == i)
            {
                gemBoosterUpdateLevText.text = i.ToString();
                gemBoosterUpdateFillImg.fillAmount = i / 5.0f;
                gemBoosterUpdateCostText.text = updateCost[i + 1].ToString();
                gemBoosterUpdateInfoText.text = powerUpTimeLane[i].ToString() + "s 2x(Gems)";
                gemBoosterUpdateButton.SetActive(true);
            }
        }
    }

    void SetUniquePowerUps()
    {
        // Only characters 1 and 2 have unique power-ups. Character 1 is labelled 3x and character
        // 2 is labelled 5x.
        for (int i = 1; i <= 2; i++)
        {
            if (TELROLIX.Data.SaveManager.Instance.state.charPowerupUpdateLev[i] == 5)
            {
                updateLevTexts[i].text = "5";
                updateFillImgs[i].fillAmount = 1;

                updateInfoTexts[i].text = powerUpTimeLane[5].ToString() + "s";
                if (i == 1)
                {
                    updateInfoTexts[i].text += " 3x(Score+Gems)";
                }
                else if (i == 2)
                {
                    updateInfoTexts[i].text += " 5x(Score+Gems)";
                }
                
                updateButtons[i].SetActive(false);
            }
            for (int j = 0; j < 5; j++)
            {
                if (TELROLIX.Data.SaveManager.Instance.state.charPowerupUpdateLev[i] == j)
                {
                    updateLevTexts[i].text = j.ToString();
                    updateFillImgs[i].fillAmount = j / 5.0f;
                    updateCostTexts[i].text = updateCost[j + 1].ToString();
                    updateInfoTexts[i].text = powerUpTimeLane[j].ToString() + "s";
                    if (i == 1)
                    {
                        updateInfoTexts[i].text += " 3x(Score+Gems)";
                    }
                    else if (i == 2)
                    {
                        updateInfoTexts[i].text += " 5x(Score+Gems)";
                    }
                    // Below level 5, the upgrade button appears only once that character is
                    // unlocked.
                    if (TELROLIX.Data.SaveManager.Instance.IsCharacterUnlocked(i))
                    {
                        updateButtons[i].SetActive(true);
                    }
                    else
                    {
                        updateButtons[i].SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// charIndex is stored even for a locked character so the unlock button can buy it. Only an
    /// unlocked character becomes characterSelected and is persisted.
    /// </summary>
    public void SelectCharacter (int index)
    {
        charIndex = index;
        if (TELROLIX.Data.SaveManager.Instance.IsCharacterUnlocked (index))
        {
            TELROLIX.Data.SaveManager.Instance.state.characterSelected = index;
            TELROLIX.Data.SaveManager.Instance.UpdateStats();
        }
    }

    /// <summary>
    /// Index 1 reports Unlocked2 and index 2 reports Unlocked3; any other index reports nothing.
    /// </summary>
    void AnalyticsCharacterUnlock (int charIndex)
    {
        if (charIndex == 1)
        {
            Analytics.instance.UpdateCharacterUnlocked2();
        }
        else if (charIndex == 2)
        {
            Analytics.instance.UpdateCharacterUnlocked3();
        }
    }

    void AnalyticScoreBooster ()
    {
        Analytics.instance.UpdateScoreBoosterUpdate();
    }

    void AnalyticsGemBooster ()
    {
        Analytics.instance.UpdateGemBoosterUpdate();
    }

    /// <summary>
    /// Index 1 maps to PauseTimeUpdate and index 2 to InvincibleUpdate, matching PlayerMovement,
    /// where charPowerupUpdateLev[1] times pause time and [2] times invincibility.
    /// </summary>
    void AnalyticsCharPowerUp (int charIndex)
    {
        if (charIndex == 1)
        {
            Analytics.instance.UpdatePauseTimeUpdate();
        }
        if (charIndex == 2)
        {
            Analytics.instance.UpdateInvincibleUpdate();
        }
    }
}
