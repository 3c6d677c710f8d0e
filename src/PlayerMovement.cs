/*
 * Moves the player one unit per hop, turns trigger contacts into score, gems, power-ups, plank
 * riding and deaths, and runs the death sequence. Input is read only while
 * GameController.readyToPlay is true and the player is alive: joystick in VR mode, otherwise swipe
 * and keyboard, with the space-bar head-direction control in both modes. The world-edge check runs
 * every frame. Each power-up is a flag that is set on pickup and cleared by a coroutine whose
 * length comes from the saved upgrade level. Landing on a plank whose spawner is not leftSpawn
 * sets reversed, which inverts all three moves.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerMovement : MonoBehaviour
{
	public static PlayerMovement instance;
	private float playerSpeed;
    /// <summary>
    /// Set once dying begins; stops input in Update.
    /// </summary>
    public bool dead = false;
    /// <summary>
    /// Set by WaterDeadCheck on touching a plank and cleared on leaving it; water only kills while
    /// this is false.
    /// </summary>
    public bool onPlank = false;
    /// <summary>
    /// When true, left, right and forward move the opposite way and the two side limits are
    /// swapped.
    /// </summary>
    bool reversed = false;
    bool readyToPlay = false;

	[Header("Audio")]
    public AudioMixerSnapshot[] vehiclesAudioMixerSnapshots;
	public  AudioSource footstepSource;
	public AudioSource sfxSource;
	public AudioClip failClip;
	public AudioClip gameOverClip;
	public AudioClip waterSplashClip;
    public AudioClip gemCollect;
    public SwipeControl swipeControl;

    [HideInInspector]
    public Collider col;

    [Header("GameObject References")]
    public GameObject head;

    [Header("PowerUp")]
    public bool scoreBooster;
    public bool gemBooster;
    public bool pauseTime;
    public bool invincible;
    /// <summary>
    /// Both arrays use slot 0 for score, 1 for gems, 2 for pause time and 3 for invincibility.
    /// </summary>
    public GameObject[] powerUpObjects;
    public Image[] powerUpBars;

	void Awake()
	{
		instance = this;
	}

    void Start()
    {
        col = GetComponent<Collider>();
        // The collider starts off so no trigger fires before play begins; Update turns it on and
        // Dead turns it off again.
        col.enabled = false;
    }

    void Update()
    {
        if (GameController.instance.readyToPlay && !dead)
        {
            col.enabled = true;

            if (TELROLIX.XR.SaveManager.Instance.state.vrModeOn)
            {
                JoystickControls();
            }
            else
            {
                MobileSwipe();
                StandaloneControls();
            }
            // Runs in both VR and non-VR mode.
            VREmulator();
        }
        // Called every frame, including after death; the dead check inside keeps it from acting
        // twice.
        BoundaryDeath();
    }

    void BoundaryDeath ()
    {
        // Checks world x against ±5, while hops are limited by local x, so this catches the player
        // being carried past the edge. The player is detached from any parent so the body stops
        // moving with it.
        if (transform.position.x < -5 || transform.position.x > 5)
        {
            if (!dead)
            {
                transform.parent = null;
                onPlank = false;
                reversed = false;
                dead = true;
                sfxSource.clip = gameOverClip;
                sfxSource.Play();
                StartCoroutine(Dead());
            }
        }
    }

    void MobileSwipe ()
    {
        if (swipeControl.SwipeLeft)
        {
            MoveLeft();
        }
        else if (swipeControl.SwipeRight)
        {
            MoveRight();
        }
        else if (swipeControl.SwipeUp)
        {
            MoveForward();
        }
    }

    void JoystickControls()
    {
        if (TELROLIX.XR.JoystickInput.GetJoystickButtonDown(TELROLIX.XR.JoystickInput.Button.A))
        {
            MoveForward();
        }
        else if (TELROLIX.XR.JoystickInput.GetJoystickButtonDown(TELROLIX.XR.JoystickInput.Button.X))
        {
            MoveLeft();
        }
        else if (TELROLIX.XR.JoystickInput.GetJoystickButtonDown(TELROLIX.XR.JoystickInput.Button.Y))
        {
            MoveRight();
        }
    }

    /// <summary>
    /// Blocks a hop once local x is at or below -3.9. Example: from -3 a left hop reaches -4, and
    /// the next one plays failClip.
    /// </summary>
    bool LeftBoundary()
    {
        if (transform.localPosition.x <= -3.9f)
        {
            return true;    
        }
        return false;
    }
    bool RightBoundary()
    {
        if (transform.localPosition.x >= 3.9f)
        {
            return true;
        }
        return false;
    }

    void OnTriggerEnter(Collider other)
    {
        // While invincible, a vehicle hit returns from the whole handler.
        if (other.CompareTag("Vehicle"))
        {
            if (invincible)
                return;
            StartCoroutine(Dead());
        }
        // Each crossing trigger adds score as it is entered.
        if (other.CompareTag("LaneTrigger") || other.CompareTag("RiverTrigger") || other.CompareTag("TrackTrigger") || other.CompareTag("FLaneTrigger"))
        {
            GameController.instance.AddScore();
        }
        if (other.CompareTag("Plank"))
        {
            // A plank from a spawner that is not leftSpawn flips the controls.
            if (!other.gameObject.GetComponentInParent<SpawnPlank>().leftSpawn)
                reversed = true;
        }
        if (other.CompareTag("Gem"))
        {
            sfxSource.clip = gemCollect;
            sfxSource.Play();
            GameController.instance.AddGems();
            other.gameObject.SetActive(false);
        }
        if (other.CompareTag("PowerUp"))
        {
            sfxSource.clip = gemCollect;
            sfxSource.Play();

            other.gameObject.SetActive(false);

            TELROLIX.Data.SaveManager.Instance.state.powerupsCollected++;
            TELROLIX.Data.SaveManager.Instance.UpdateStats();
            GameController.instance.CollectedPowerup();

            Powerup powerup = other.GetComponent<Powerup>();
            // powerupIndex 1 is the score booster, 2 the gem booster, 3 pause time and 4
            // invincibility. The pickup is counted and hidden even if that boost is already
            // active.
            if (powerup.powerupIndex == 1)
            {
                if (scoreBooster)
                    return;
                scoreBooster = true;
                StartCoroutine(DisableScoreBooster());
            }
            else if (powerup.powerupIndex == 2)
            {
                if (gemBooster)
                    return;
                gemBooster = true;
                StartCoroutine(DisableGemBooster());
            }
            else if (powerup.powerupIndex == 3)
            {
                if (pauseTime)
                    return;
                vehiclesAudioMixerSnapshots[0].TransitionTo(0.1f);
                pauseTime = true;
                StartCoroutine(DisablePauseTime());
            }
            else if (powerup.powerupIndex == 4)
            {
                if (invincible)
                    return;
                invincible = true;
                StartCoroutine(DisableInvincible());
            }
        }
        // Started for every trigger that reaches this line.
        StartCoroutine(WaterDeadCheck(other));
    }

    /// <summary>
    /// Duration is 7 s at level 0, otherwise 5 × level + 5; for example level 3 gives 20 s and
    /// level 5 gives 30 s. The timer counts unscaled time so it keeps running whatever
    /// Time.timeScale is, and the bar drains from 1 until the timer drops below 0.
    /// </summary>
    IEnumerator DisableScoreBooster()
    {
        powerUpObjects[0].SetActive(true);
        powerUpBars[0].fillAmount = 1;

        float timer = 0;
        float powerUpTime = 0;
        if (TELROLIX.Data.SaveManager.Instance.state.scoreBoosterUpdateLev == 0)
        {
            powerUpTime = 7; //Time default value
        }
        if (TELROLIX.Data.SaveManager.Instance.state.scoreBoosterUpdateLev > 0)
        {
            powerUpTime = TELROLIX.Data.SaveManager.Instance.state.scoreBoosterUpdateLev * 5 + 5;
        }
        
        timer = powerUpTime;
        while (timer >= 0)
        {
            timer -= Time.unscaledDeltaTime;
            powerUpBars[0].fillAmount = timer / powerUpTime;
            yield return 0;
        }

        powerUpObjects[0].SetActive(false);
        scoreBooster = false;
    }

    /// <summary>
    /// Same timing as the score booster, using gemsBoosterUpdateLev and slot 1.
    /// </summary>
    IEnumerator DisableGemBooster ()
    {
        powerUpObjects[1].SetActive(true);
        powerUpBars[1].fillAmount = 1;

        float timer = 0;
        float powerUpTime = 0;
        if (TELROLIX.Data.SaveManager.Instance.state.gemsBoosterUpdateLev == 0)
        {
            powerUpTime = 7; //Time default value
        }
        if (TELROLIX.Data.SaveManager.Instance.state.gemsBoosterUpdateLev > 0)
        {
            powerUpTime = TELROLIX.Data.SaveManager.Instance.state.gemsBoosterUpdateLev * 5 + 5;
        }

        timer = powerUpTime;
        while (timer >= 0)
        {
            timer -= Time.unscaledDeltaTime;
            powerUpBars[1].fillAmount = timer / powerUpTime;
            yield return 0;
        }

        powerUpObjects[1].SetActive(false);
        gemBooster = false;
    }

    /// <summary>
    /// Timed from charPowerupUpdateLev[1]. The mixer returns to snapshot 1 when the timer ends.
    /// </summary>
    IEnumerator DisablePauseTime()
    {
        powerUpObjects[2].SetActive(true);
        powerUpBars[2].fillAmount = 1;

        float timer = 0;
        float powerUpTime = 0;
        if (TELROLIX.Data.SaveManager.Instance.state.charPowerupUpdateLev[1] == 0)
        {
            powerUpTime = 7; //Time default value
        }
        if (TELROLIX.Data.SaveManager.Instance.state.charPowerupUpdateLev[1] > 0)
        {
            powerUpTime = TELROLIX.Data.SaveManager.Instance.state.charPowerupUpdateLev[1] * 5 + 5;
        }

        timer = powerUpTime;
        while (timer >= 0)
        {
            timer -= Time.unscaledDeltaTime;
            powerUpBars[2].fillAmount = timer / powerUpTime;
            yield return 0;
        }

        vehiclesAudioMixerSnapshots[1].TransitionTo(0.1f);
        powerUpObjects[2].SetActive(false);
        pauseTime = false;
    }

    /// <summary>
    /// Timed from charPowerupUpdateLev[2]; vehicle hits are ignored until the flag clears.
    /// </summary>
    IEnumerator DisableInvincible()
    {
        powerUpObjects[3].SetActive(true);
        powerUpBars[3].fillAmount = 1;

        float timer = 0;
        float powerUpTime = 0;
        if (TELROLIX.Data.SaveManager.Instance.state.charPowerupUpdateLev[2] == 0)
        {
            powerUpTime = 7; //Time default value
        }
        if (TELROLIX.Data.SaveManager.Instance.state.charPowerupUpdateLev[2] > 0)
        {
            powerUpTime = TELROLIX.Data.SaveManager.Instance.state.charPowerupUpdateLev[2] * 5 + 5;
        }

        timer = powerUpTime;
        while (timer >= 0)
        {
            timer -= Time.unscaledDeltaTime;
            powerUpBars[3].fillAmount = timer / powerUpTime;
            yield return 0;
        }

        powerUpObjects[3].SetActive(false);
        invincible = false;
    }

    /// <summary>
    /// Leaving a lane calls its Destroy. River and track exits are counted both in the current
    /// run's objectives and in the saved totals.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Lane"))
        {
            other.GetComponent<Lanes>().Destroy();
        }
        if (other.CompareTag("Plank"))
        {
            onPlank = false;
            reversed = false;
        }
        if (other.CompareTag("RiverTrigger"))
        {
            InGameObjectives.instance.AddRiversCrossed();

            TELROLIX.Data.SaveManager.Instance.state.hoverboardsCrossed++;
            TELROLIX.Data.SaveManager.Instance.UpdateStats();
        }
        if (other.CompareTag("TrackTrigger"))
        {
            InGameObjectives.instance.AddTracksCrossed();

            TELROLIX.Data.SaveManager.Instance.state.trainsCrossed++;
            TELROLIX.Data.SaveManager.Instance.UpdateStats();
        }
        if (other.CompareTag("3LaneTrigger"))
        {
            InGameObjectives.instance.Add3LaneRoadCrossed();
        }
        if (other.CompareTag("FLaneTrigger"))
        {
            InGameObjectives.instance.AddFastLaneRoad();
        }
    }

    /// <summary>
    /// The plank is marked at once, but water is judged 0.1 s later, so a plank entered in the same
    /// hop saves the player. Without a plank the player sinks 0.5 units and dies.
    /// </summary>
    IEnumerator WaterDeadCheck (Collider other)
    {
        if (other.CompareTag("Plank"))
        {
            onPlank = true;
        }
        yield return new WaitForSeconds(0.1f);
        if (other.CompareTag("Water") && !onPlank && !dead)
        {
            transform.localPosition += Vector3.down * 0.5f;
            StartCoroutine(Dead());
        }
    }

    public void PlayerDead ()
    {
        StartCoroutine(Dead());
    }

    /// <summary>
    /// Turns off collisions, marks the player dead, plays the game-over clip and the dead pose,
    /// then waits 2 s in scaled time before GameOver takes over.
    /// </summary>
    IEnumerator Dead()
    {
        col.enabled = false;
        sfxSource.Stop();
        dead = true;
        sfxSource.clip = gameOverClip;
        sfxSource.Play();
        CharacterDead.instance.DeadPose();
        yield return new WaitForSeconds(2);
        GameOver.instance.OnPlayerDead();
    }

    void StandaloneControls()
    {
        if (Input.GetKeyDown(KeyCode.J))
        {
            MoveLeft();
        }
        else if (Input.GetKeyDown(KeyCode.L))
        {
            MoveRight();
        }
        else if (Input.GetKeyDown(KeyCode.I))
        {
            MoveForward();
        }
    }

    /// <summary>
    /// Space hops by head yaw. Yaw between 0 and 45 or between 315 and 360 (exclusive) moves
    /// forward, between 225 and 315 moves left, and between 45 and 135 moves right; exactly 0, 45
    /// and the 135 to 225 range do nothing. Example: a yaw of 270 moves left.
    /// </summary>
    void VREmulator ()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            if ((head.transform.eulerAngles.y > 0 && head.transform.eulerAngles.y < 45) || 
                (head.transform.eulerAngles.y > 315 && head.transform.eulerAngles.y < 360))
            {
                MoveForward();
            }
            if (head.transform.eulerAngles.y > 225)
            {
                if (head.transform.eulerAngles.y < 315)
                {
                    MoveLeft();
                }
            }
            if (head.transform.eulerAngles.y > 45)
            {
                if (head.transform.eulerAngles.y <135)
                {
                    MoveRight();
                }
            }
        }
    }

	/// <summary>
	/// Moves -1 in local x, or +1 when reversed, in which case the right limit is checked instead.
	/// A successful hop adds to totalHops and saves; a blocked hop plays failClip.
	/// </summary>
	public void MoveLeft()
    {
        if (!(reversed ? RightBoundary() : LeftBoundary()))
        {
            if (!reversed)
            {
                transform.localPosition += Vector3.left * 1f;
            }
            else
            {
                transform.localPosition -= Vector3.left * 1f; //reversed
            }
            footstepSource.Play();

            TELROLIX.Data.SaveManager.Instance.state.totalHops++;
            TELROLIX.Data.SaveManager.Instance.UpdateStats();
        }
        else
        {
            sfxSource.clip = failClip;
            sfxSource.Play();
        }
    }

    public void MoveRight()
    {
        if (!(reversed ? LeftBoundary() : RightBoundary()))
        {
            if (!reversed)
            {
                transform.localPosition += Vector3.right * 1f;
            }
            else
            {
                transform.localPosition -= Vector3.right * 1f; //reversed
            }
            footstepSource.Play();

            TELROLIX.Data.SaveManager.Instance.state.totalHops++;
            TELROLIX.Data.SaveManager.Instance.UpdateStats();
        }
        else
        {
            sfxSource.clip = failClip;
            sfxSource.Play();
        }
    }

    /// <summary>
    /// Has no limit check. When reversed it steps backwards along z, yet it still counts as a
    /// forward hop for the objectives.
    /// </summary>
    public void MoveForward()
    {
        if (!reversed)
        {
            transform.localPosition += Vector3.forward * 1f;
        }
        else
        {
            transform.localPosition -= Vector3.forward * 1f;
        }
        footstepSource.Play();

        TELROLIX.Data.SaveManager.Instance.state.totalHops++;
        TELROLIX.Data.SaveManager.Instance.UpdateStats();

        InGameObjectives.instance.AddForwardHops();
    }
}     
