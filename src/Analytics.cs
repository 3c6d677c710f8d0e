/*
 * Sends analytics events, one public method per player action. Each method passes its own fixed
 * event name to Send, which hands it to Unity's AnalyticsEvent.Custom with no parameters. Callers
 * reach the component through the static instance. There is no shared state beyond that reference,
 * so the methods can be called in any order and any number of times.
 */
using UnityEngine;

/// <summary>
/// Sends one named analytics event per player action.
/// </summary>
public class Analytics : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it is null until this component has woken. If two copies wake, the later
    /// one replaces the earlier.
    /// </summary>
    public static Analytics instance;

    void Awake()
    {
        instance = this;
    }

    void Send(string eventName)
    {
        // Written with its full namespace because inside this class the bare name Analytics means
        // the class itself, not Unity's namespace.
        UnityEngine.Analytics.AnalyticsEvent.Custom(eventName);
    }

    public void UpdateAbout()
    {
        Send("about");
    }

    public void UpdateCareerPlay()
    {
        Send("career_play");
    }

    public void UpdateTimeAttackPlay()
    {
        Send("time_attack_play");
    }

    public void UpdateLeaderboard()
    {
        Send("leaderboard");
    }

    public void UpdateLevelComplete()
    {
        Send("level_complete");
    }

    public void UpdateLevelFailed()
    {
        Send("level_failed");
    }

    public void UpdateCharacterUnlocked2()
    {
        Send("character_unlocked_2");
    }

    public void UpdateCharacterUnlocked3()
    {
        Send("character_unlocked_3");
    }

    public void UpdateScoreBoosterUpdate()
    {
        Send("score_booster_update");
    }

    public void UpdateGemBoosterUpdate()
    {
        Send("gem_booster_update");
    }

    public void UpdatePauseTimeUpdate()
    {
        Send("pause_time_update");
    }

    public void UpdateInvincibleUpdate()
    {
        Send("invincible_update");
    }

    public void UpdateGemsClaimL1()
    {
        Send("gems_claim_l1");
    }

    public void UpdateGemsClaimL2()
    {
        Send("gems_claim_l2");
    }

    public void UpdateGemsClaimL3()
    {
        Send("gems_claim_l3");
    }

    public void UpdateGemsClaimL4()
    {
        Send("gems_claim_l4");
    }

    public void UpdateGemsClaimL5()
    {
        Send("gems_claim_l5");
    }
}
