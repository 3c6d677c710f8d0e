/*
 * Holds one run's state for the HUD and the save. Start draws the HUD, then sets readyToPlay after
 * a one-second wait. Update counts play time only while ready, not timed out and the player alive.
 * In time attack, reaching timeAttackLength ends the run through PlayerMovement.PlayerDead.
 * AddScore and AddGems take a multiplier from the player's power-up flags, add to the saved stats
 * and refresh the HUD.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TELROLIX.Data;

/// <summary>
/// Run state: score and gems with the power-up multipliers, play time, the HUD, and the end of a
/// time-attack run.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController instance;
    public GameMode gameMode;
    public Text scoreText, gemsText, timeText;
    public AudioSource powerupSource;
    public float timeAttackLength = 60;

    [HideInInspector]
    public bool readyToPlay;
    [HideInInspector]
    public int score;
    [HideInInspector]
    public float playTime;
    // Points (score and gems) earned at x2, x3 and x5.
    [HideInInspector]
    public int bonusx2, bonusx3, bonusx5;
    bool timeUp;

    void Awake()
    {
        instance = this;
    }

    IEnumerator Start()
    {
        UpdateHUD();
        // Play starts a second in, after the scene's half-second fade-in.
        yield return new WaitForSeconds(1f);
        readyToPlay = true;
    }

    void Update()
    {
        // Once timeUp is set, the clock stops for good, so PlayerDead is called only once.
        if (!readyToPlay || timeUp || PlayerMovement.instance.dead)
            return;

        playTime += Time.deltaTime;
        if (gameMode != GameMode.timeattack)
            return;

        if (playTime >= timeAttackLength)
        {
            // Clamped so the countdown reads exactly 0: CeilToInt(60 - 60) = 0, while playTime
            // 59.2 still shows 1.
            playTime = timeAttackLength;
            timeUp = true;
            PlayerMovement.instance.PlayerDead();
        }
        UpdateHUD();
    }

    // x5 invincible, x3 pause time, x2 the booster, else x1.
    int Multiplier(bool booster)
    {
        // Invincible outranks pause time, and the booster counts only when neither is active.
        if (PlayerMovement.instance.invincible)
            return 5;
        if (PlayerMovement.instance.pauseTime)
            return 3;
        return booster ? 2 : 1;
    }

    void AddBonus(int points)
    {
        // x1 points are not recorded. Each bucket sums the points themselves, so three x3 pickups
        // give bonusx3 = 9.
        if (points == 2)
            bonusx2 += points;
        else if (points == 3)
            bonusx3 += points;
        else if (points == 5)
            bonusx5 += points;
    }

    public void AddScore()
    {
        int points = Multiplier(PlayerMovement.instance.scoreBooster);
        score += points;
        AddBonus(points);
        SaveManager.Instance.state.lifetimeScore += points;
        SaveManager.Instance.UpdateStats();
        UpdateHUD();
    }

    public void AddGems()
    {
        // Gems never touch score. The multiplied amount goes to the saved gem total and the
        // objectives' coin count.
        int points = Multiplier(PlayerMovement.instance.gemBooster);
        AddBonus(points);
        SaveManager.Instance.state.gems += points;
        SaveManager.Instance.state.gemsCollected += points;
        SaveManager.Instance.UpdateStats();
        InGameObjectives.instance.AddCoins(points);
        UpdateHUD();
    }

    public void CollectedPowerup()
    {
        powerupSource.Play();
    }

    void UpdateHUD()
    {
        scoreText.text = score.ToString();
        gemsText.text = SaveManager.Instance.state.gems.ToString();
        if (gameMode == GameMode.timeattack)
            timeText.text = Mathf.CeilToInt(timeAttackLength - playTime).ToString();
    }
}
