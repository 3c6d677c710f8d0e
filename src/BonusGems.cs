/*
 * Shows six lifetime-stat reward tracks, each with five thresholds, and lets the player claim gems
 * for every threshold reached. Shortly after start it refreshes each track from SaveManager's
 * saved stats and claimed-level counts, then shows gemsToClaimGo if any claim button ended up
 * active. Each track method reads a claimed count from 0 to 5 and compares the matching stat with
 * that level's threshold. From the result it sets the level text, progress text, fill bar, reward
 * text and claim button. A claim handler adds that level's gems and bumps the claimed count. It
 * then redraws its track, the profile values and the indicator, and reports the new level to
 * Analytics.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TELROLIX.Data;

/// <summary>
/// The UI arrays are indexed by track: 0 lifetime score, 1 gems collected, 2 powerups, 3 hops, 4
/// trains crossed, 5 hoverboards crossed. Each of those arrays therefore needs at least six
/// entries.
/// </summary>
public class BonusGems : MonoBehaviour
{
    [Header("Level Counts")]
    public float[] lifetimeScores;
    /// <summary>
    /// Same layout as lifetimeScores, each compared with the saved stat of the same track.
    /// </summary>
    public float[] gemsCollected;
    public float[] powerupsCollected;
    public float[] totalHops;
    public float[] trainsCrossed;
    public float[] hoverboardsCrossed;

    /// <summary>
    /// Gems paid per level, shared by all six tracks. The index is the claimed count before the
    /// claim, so entries 0 to 4 are read.
    /// </summary>
    [Header("Level Gems")] public int[] bonusGemsCount;

    [Header("GameObjects")]
    public Text[] levelTexts;
    public Text[] gemsTexts;
    public Text[] countTexts;
    /// <summary>
    /// Set to the stat divided by the current threshold while it is not reached, and to 1 once it
    /// is reached or all levels are claimed.
    /// </summary>
    public Image[] fillImages;
    /// <summary>
    /// A claim button is active only while its stat meets the current threshold and fewer than five
    /// levels are claimed. CheckClaimButtons and the claim handlers depend on that.
    /// </summary>
    public GameObject[] claimButtons;

    /// <summary>
    /// Indicator that stays visible while at least one claim button is active.
    /// </summary>
    public GameObject gemsToClaimGo;

    bool init;

    // Start is called before the first frame update
    IEnumerator Start()
    {
        // Delays the first refresh by 0.25 seconds of scaled time, so nothing is drawn from saved
        // state before then.
        yield return new WaitForSeconds(0.25f);

        LifetimeScore();
        GemsCollected();
        PowerupsCollected();
        TotalHops();
        TrainsCrossed();
        HoverboardsCrossed();

        // Must come after the six refreshes, since it reads the claim buttons they just switched.
        CheckClaimButtons();
    }

    void CheckClaimButtons()
    {
        // Cleared first so the indicator shows only if this pass finds an active button, and is
        // never left on from an earlier check.
        gemsToClaimGo.SetActive(false);

        for (int i = 0; i < claimButtons.Length; i++)
        {
            // activeInHierarchy is false when a parent is inactive, so a button under a hidden
            // panel does not count even if it was set active itself.
            if (claimButtons[i].activeInHierarchy)
            {
                gemsToClaimGo.SetActive(true);
            }
        }
    }

    void LifetimeScore()
    {
        // Five claimed is the finished state. The progress text uses the last threshold on both
        // sides, the bar is full, and the reward text and claim button are hidden.
        if (SaveManager.Instance.state.lifetimeScoreGemsClaimed == 5)
        {
            levelTexts[0].text = "5";

            countTexts[0].text = $"{lifetimeScores[4]}/{lifetimeScores[4]}";

            fillImages[0].fillAmount = 1;

            gemsTexts[0].gameObject.SetActive(false);
            claimButtons[0].SetActive(false);
        }
        else
        {
            // Only the pass whose index equals the claimed count does anything. A count outside 0
            // to 5 matches nothing and leaves this track's UI as it was.
            for (int i = 0; i < 5; i++)
            {
                if (SaveManager.Instance.state.lifetimeScoreGemsClaimed == i)
                {
                    // Not reached yet: shows the live stat against the threshold. For example, a
                    // score of 300 against 1000 shows 300/1000 with a fill of 0.3, and the button
                    // stays off.
                    if (SaveManager.Instance.state.lifetimeScore < lifetimeScores[i])
                    {
                        levelTexts[0].text = i.ToString();

                        gemsTexts[0].gameObject.SetActive(true);
                        gemsTexts[0].text = bonusGemsCount[i].ToString();

                        countTexts[0].text = $"{SaveManager.Instance.state.lifetimeScore}/{lifetimeScores[i]}";

                        fillImages[0].fillAmount = (SaveManager.Instance.state.lifetimeScore / lifetimeScores[i]);

                        claimButtons[0].SetActive(false);
                    }

                    // Reached: shows the threshold on both sides and enables the claim. The two
                    // checks test opposite sides of the same comparison, so at most one of them
                    // runs per pass.
                    if (SaveManager.Instance.state.lifetimeScore >= lifetimeScores[i])
                    {
                        levelTexts[0].text = i.ToString();

                        gemsTexts[0].gameObject.SetActive(true);
                        gemsTexts[0].text = bonusGemsCount[i].ToString();

                        countTexts[0].text = $"{lifetimeScores[i]}/{lifetimeScores[i]}";

                        // A threshold divided by itself, which gives 1 for any nonzero threshold.
                        fillImages[0].fillAmount = (lifetimeScores[i] / lifetimeScores[i]);

                        claimButtons[0].SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same steps as LifetimeScore for track 1, using the gemsCollected thresholds and the saved
    /// gems-collected stat.
    /// </summary>
    void GemsCollected()
    {
        if (SaveManager.Instance.state.gemsCollectedGemsClaimed == 5)
        {
            levelTexts[1].text = "5";

            countTexts[1].text = $"{gemsCollected[4]}/{gemsCollected[4]}";

            fillImages[1].fillAmount = 1;

            gemsTexts[1].gameObject.SetActive(false);
            claimButtons[1].SetActive(false);
        }
        else
        {
            for (int i = 0; i < 5; i++)
            {
                if (SaveManager.Instance.state.gemsCollectedGemsClaimed == i)
                {
                    if (SaveManager.Instance.state.gemsCollected < gemsCollected[i])
                    {
                        levelTexts[1].text = i.ToString();

                        gemsTexts[1].gameObject.SetActive(true);
                        gemsTexts[1].text = bonusGemsCount[i].ToString();

                        countTexts[1].text = $"{SaveManager.Instance.state.gemsCollected}/{gemsCollected[i]}";

                        fillImages[1].fillAmount = (SaveManager.Instance.state.gemsCollected / gemsCollected[i]);

                        claimButtons[1].SetActive(false);
                    }

                    if (SaveManager.Instance.state.gemsCollected >= gemsCollected[i])
                    {
                        levelTexts[1].text = i.ToString();

                        gemsTexts[1].gameObject.SetActive(true);
                        gemsTexts[1].text = bonusGemsCount[i].ToString();

                        countTexts[1].text = $"{gemsCollected[i]}/{gemsCollected[i]}";

                        fillImages[1].fillAmount = (gemsCollected[i] / gemsCollected[i]);

                        claimButtons[1].SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same steps as LifetimeScore for track 2, using the powerup thresholds and the saved powerup
    /// count.
    /// </summary>
    void PowerupsCollected()
    {
        if (SaveManager.Instance.state.powerupsCollectedGemsClaimed == 5)
        {
            levelTexts[2].text = "5";

            countTexts[2].text = $"{powerupsCollected[4]}/{powerupsCollected[4]}";

            fillImages[2].fillAmount = 1;

            gemsTexts[2].gameObject.SetActive(false);
            claimButtons[2].SetActive(false);
        }
        else
        {
            for (int i = 0; i < 5; i++)
            {
                if (SaveManager.Instance.state.powerupsCollectedGemsClaimed == i)
                {
                    if (SaveManager.Instance.state.powerupsCollected < powerupsCollected[i])
                    {
                        levelTexts[2].text = i.ToString();

                        gemsTexts[2].gameObject.SetActive(true);
                        gemsTexts[2].text = bonusGemsCount[i].ToString();

                        countTexts[2].text = $"{SaveManager.Instance.state.powerupsCollected}/{powerupsCollected[i]}";

                        fillImages[2].fillAmount = (SaveManager.Instance.state.powerupsCollected / powerupsCollected[i]);

                        claimButtons[2].SetActive(false);
                    }

                    if (SaveManager.Instance.state.powerupsCollected >= powerupsCollected[i])
                    {
                        levelTexts[2].text = i.ToString();

                        gemsTexts[2].gameObject.SetActive(true);
                        gemsTexts[2].text = bonusGemsCount[i].ToString();

                        countTexts[2].text = $"{powerupsCollected[i]}/{powerupsCollected[i]}";

                        fillImages[2].fillAmount = (powerupsCollected[i] / powerupsCollected[i]);

                        claimButtons[2].SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same steps as LifetimeScore for track 3, using the hop thresholds and the saved hop count.
    /// </summary>
    void TotalHops()
    {
        if (SaveManager.Instance.state.totalHopsGemsClaimed == 5)
        {
            levelTexts[3].text = "5";

            countTexts[3].text = $"{totalHops[4]}/{totalHops[4]}";

            fillImages[3].fillAmount = 1;

            gemsTexts[3].gameObject.SetActive(false);
            claimButtons[3].SetActive(false);
        }
        else
        {
            for (int i = 0; i < 5; i++)
            {
                if (SaveManager.Instance.state.totalHopsGemsClaimed == i)
                {
                    if (SaveManager.Instance.state.totalHops < totalHops[i])
                    {
                        levelTexts[3].text = i.ToString();

                        gemsTexts[3].gameObject.SetActive(true);
                        gemsTexts[3].text = bonusGemsCount[i].ToString();

                        countTexts[3].text = $"{SaveManager.Instance.state.totalHops}/{totalHops[i]}";

                        fillImages[3].fillAmount = (SaveManager.Instance.state.totalHops / totalHops[i]);

                        claimButtons[3].SetActive(false);
                    }

                    if (SaveManager.Instance.state.totalHops >= totalHops[i])
                    {
                        levelTexts[3].text = i.ToString();

                        gemsTexts[3].gameObject.SetActive(true);
                        gemsTexts[3].text = bonusGemsCount[i].ToString();

                        countTexts[3].text = $"{totalHops[i]}/{totalHops[i]}";

                        fillImages[3].fillAmount = (totalHops[i] / totalHops[i]);

                        claimButtons[3].SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same steps as LifetimeScore for track 4, using the train thresholds and the saved
    /// trains-crossed count.
    /// </summary>
    void TrainsCrossed()
    {
        if (SaveManager.Instance.state.trainsCrossedGemsClaimed == 5)
        {
            levelTexts[4].text = "5";

            countTexts[4].text = $"{trainsCrossed[4]}/{trainsCrossed[4]}";

            fillImages[4].fillAmount = 1;

            gemsTexts[4].gameObject.SetActive(false);
            claimButtons[4].SetActive(false);
        }
        else
        {
            for (int i = 0; i < 5; i++)
            {
                if (SaveManager.Instance.state.trainsCrossedGemsClaimed == i)
                {
                    if (SaveManager.Instance.state.trainsCrossed < trainsCrossed[i])
                    {
                        levelTexts[4].text = i.ToString();

                        gemsTexts[4].gameObject.SetActive(true);
                        gemsTexts[4].text = bonusGemsCount[i].ToString();

                        countTexts[4].text = $"{SaveManager.Instance.state.trainsCrossed}/{trainsCrossed[i]}";

                        fillImages[4].fillAmount = (SaveManager.Instance.state.trainsCrossed / trainsCrossed[i]);

                        claimButtons[4].SetActive(false);
                    }

                    if (SaveManager.Instance.state.trainsCrossed >= trainsCrossed[i])
                    {
                        levelTexts[4].text = i.ToString();

                        gemsTexts[4].gameObject.SetActive(true);
                        gemsTexts[4].text = bonusGemsCount[i].ToString();

                        countTexts[4].text = $"{trainsCrossed[i]}/{trainsCrossed[i]}";

                        fillImages[4].fillAmount = (trainsCrossed[i] / trainsCrossed[i]);

                        claimButtons[4].SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same steps as LifetimeScore for track 5. The saved claim field is
    /// hoverboardCrossedGemsClaimed while the stat is hoverboardsCrossed.
    /// </summary>
    void HoverboardsCrossed()
    {
        if (SaveManager.Instance.state.hoverboardCrossedGemsClaimed == 5)
        {
            levelTexts[5].text = "5";

            countTexts[5].text = $"{hoverboardsCrossed[4]}/{hoverboardsCrossed[4]}";

            fillImages[5].fillAmount = 1;

            gemsTexts[5].gameObject.SetActive(false);
            claimButtons[5].SetActive(false);
        }
        else
        {
            for (int i = 0; i < 5; i++)
            {
                if (SaveManager.Instance.state.hoverboardCrossedGemsClaimed == i)
                {
                    if (SaveManager.Instance.state.hoverboardsCrossed < hoverboardsCrossed[i])
                    {
                        levelTexts[5].text = i.ToString();

                        gemsTexts[5].gameObject.SetActive(true);
                        gemsTexts[5].text = bonusGemsCount[i].ToString();

                        countTexts[5].text = $"{SaveManager.Instance.state.hoverboardsCrossed}/{hoverboardsCrossed[i]}";

                        fillImages[5].fillAmount = (SaveManager.Instance.state.hoverboardsCrossed / hoverboardsCrossed[i]);

                        claimButtons[5].SetActive(false);
                    }

                    if (SaveManager.Instance.state.hoverboardsCrossed >= hoverboardsCrossed[i])
                    {
                        levelTexts[5].text = i.ToString();

                        gemsTexts[5].gameObject.SetActive(true);
                        gemsTexts[5].text = bonusGemsCount[i].ToString();

                        countTexts[5].text = $"{hoverboardsCrossed[i]}/{hoverboardsCrossed[i]}";

                        fillImages[5].fillAmount = (hoverboardsCrossed[i] / hoverboardsCrossed[i]);

                        claimButtons[5].SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads the reward at the claimed count before incrementing it. For example, with 2 claimed it
    /// adds bonusGemsCount[2] and the count becomes 3. The threshold is not checked here, so this
    /// relies on the button being active only when a claim is due.
    /// </summary>
    public void OnClickTrainCrossedGemClaim()
    {
        SaveManager.Instance.state.gems += bonusGemsCount[SaveManager.Instance.state.trainsCrossedGemsClaimed];

        SaveManager.Instance.state.trainsCrossedGemsClaimed++;
        // Called after both the gem total and the claim count have changed, so it sees the updated
        // values.
        SaveManager.Instance.UpdateStats();
        // Redraws the track from the new count. It then shows either the next threshold or the
        // finished state, which can switch the button off.
        TrainsCrossed();

        SetProfileValues.instance.SetValues();
        // Follows the redraw so the indicator reflects this button's new state.
        CheckClaimButtons();

        // Passes the count after the increment, so the first claim on a track reports level 1.
        AnalyticsUpdate(SaveManager.Instance.state.trainsCrossedGemsClaimed);
    }

    /// <summary>
    /// Same steps as OnClickTrainCrossedGemClaim for the hoverboard track, index 5.
    /// </summary>
    public void OnClickHoverboardCrossedGemClaim()
    {
        SaveManager.Instance.state.gems += bonusGemsCount[SaveManager.Instance.state.hoverboardCrossedGemsClaimed];

        SaveManager.Instance.state.hoverboardCrossedGemsClaimed++;
        SaveManager.Instance.UpdateStats();
        HoverboardsCrossed();

        SetProfileValues.instance.SetValues();
        CheckClaimButtons();

        AnalyticsUpdate(SaveManager.Instance.state.hoverboardCrossedGemsClaimed);
    }

    /// <summary>
    /// Same steps as OnClickTrainCrossedGemClaim for the lifetime score track, index 0.
    /// </summary>
    public void OnClickLifetimeScoreGemClaim()
    {
        SaveManager.Instance.state.gems += bonusGemsCount[SaveManager.Instance.state.lifetimeScoreGemsClaimed];

        SaveManager.Instance.state.lifetimeScoreGemsClaimed++;
        SaveManager.Instance.UpdateStats();
        LifetimeScore();

        SetProfileValues.instance.SetValues();
        CheckClaimButtons();

        AnalyticsUpdate(SaveManager.Instance.state.lifetimeScoreGemsClaimed);
    }

    /// <summary>
    /// Same steps as OnClickTrainCrossedGemClaim for the gems-collected track, index 1. The reward
    /// is added to the same gems total whose saved collection stat this track measures.
    /// </summary>
    public void OnClickGemsCollectedGemClaim()
    {
        SaveManager.Instance.state.gems += bonusGemsCount[SaveManager.Instance.state.gemsCollectedGemsClaimed];

        SaveManager.Instance.state.gemsCollectedGemsClaimed++;
        SaveManager.Instance.UpdateStats();
        GemsCollected();

        SetProfileValues.instance.SetValues();
        CheckClaimButtons();

        AnalyticsUpdate(SaveManager.Instance.state.gemsCollectedGemsClaimed);
    }

    /// <summary>
    /// Same steps as OnClickTrainCrossedGemClaim for the powerups track, index 2.
    /// </summary>
    public void OnClickPowerupsCollectedGemClaim()
    {
        SaveManager.Instance.state.gems += bonusGemsCount[SaveManager.Instance.state.powerupsCollectedGemsClaimed];

        SaveManager.Instance.state.powerupsCollectedGemsClaimed++;
        SaveManager.Instance.UpdateStats();
        PowerupsCollected();

        SetProfileValues.instance.SetValues();
        CheckClaimButtons();

        AnalyticsUpdate(SaveManager.Instance.state.powerupsCollectedGemsClaimed);
    }

    /// <summary>
    /// Same steps as OnClickTrainCrossedGemClaim for the hops track, index 3.
    /// </summary>
    public void OnClickTotalHopsGemClaim()
    {
        SaveManager.Instance.state.gems += bonusGemsCount[SaveManager.Instance.state.totalHopsGemsClaimed];

        SaveManager.Instance.state.totalHopsGemsClaimed++;
        SaveManager.Instance.UpdateStats();
        TotalHops();

        SetProfileValues.instance.SetValues();
        CheckClaimButtons();

        AnalyticsUpdate(SaveManager.Instance.state.totalHopsGemsClaimed);
    }

    /// <summary>
    /// Maps a claimed count of 1 to 5 onto the matching Analytics call, whichever track it came
    /// from. Any other value sends nothing. The checks are separate ifs, but at most one can match.
    /// </summary>
    void AnalyticsUpdate(int l)
    {
        if(l == 1)
        {
            Analytics.instance.UpdateGemsClaimL1();
        }

        if (l == 2)
        {
            Analytics.instance.UpdateGemsClaimL2();
        }

        if (l == 3)
        {
            Analytics.instance.UpdateGemsClaimL3();
        }

        if (l == 4)
        {
            Analytics.instance.UpdateGemsClaimL4();
        }

        if (l == 5)
        {
            Analytics.instance.UpdateGemsClaimL5();
        }
    }
}
