/*
 * Refills lives to five once an hour unless unlimited life is owned. The time of the last refill
 * is kept in PlayerPrefs under "lastLifeClaimed" as a string of DateTime.Now ticks. Update either
 * grants the refill and restarts the hour, or shows the remaining time as a countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class LifeManager : MonoBehaviour
{
    public static LifeManager instance;
    [SerializeField]
    Text timerText;
    [SerializeField]
    AudioSource rewardSound;

    ulong lastGiftClaimed;
    /// <summary>
    /// 3600 seconds.
    /// </summary>
    float secsToWaitForGift = 60 * 60; //60 sec * 60 Min = 1hr

    void Awake ()
    {
        instance = this;
    }

    void Start()
    {
        //Dont Use Timer if Unlimited Life is Buyed
        if (TELROLIX.Data.SaveManager.Instance.state.unlimitedLife)
        {
            return;
        }

        if (PlayerPrefs.HasKey("lastLifeClaimed"))
        {
            lastGiftClaimed = ulong.Parse(PlayerPrefs.GetString("lastLifeClaimed"));
        }
        else
        {
            // On the first run the hour starts now, rather than a refill being granted at once.
            lastGiftClaimed = (ulong)System.DateTime.Now.Ticks;
            PlayerPrefs.SetString("lastLifeClaimed", lastGiftClaimed.ToString());
        }
    }

    void Update()
    {
        //Dont Use Timer if Unlimited Life is Buyed
        if (TELROLIX.Data.SaveManager.Instance.state.unlimitedLife)
        {
            return;
        }

        if (IsGiftReady())
        {
            timerText.enabled = false;
            OnGiftClaimed();
        }
        else
        {
            // Whole seconds elapsed are subtracted from 3600. Example: after 1000 s, secondsLeft
            // is 2600, which displays as "0:43:20".
            ulong diff = ((ulong)System.DateTime.Now.Ticks - lastGiftClaimed);
            ulong m = diff / TimeSpan.TicksPerSecond;
            float secondsLeft = secsToWaitForGift - m;
            string r = "";
            //Hr
            r += ((int)secondsLeft / 3600).ToString() + ":";
            secondsLeft -= ((int)secondsLeft / 3600) * 3600;
            //Min
            r += ((int)secondsLeft / 60).ToString("00") + ":";
            //Sec
            r += ((int)secondsLeft % 60).ToString("00");

            timerText.text = "FIVE LIVES IN " + r;
        }
    }

    private bool IsGiftReady()
    {
        ulong diff = ((ulong)System.DateTime.Now.Ticks - lastGiftClaimed);
        ulong m = diff / TimeSpan.TicksPerSecond;
        float secondsLeft = secsToWaitForGift - m;
        // True only after more than 3600 whole seconds have passed.
        if (secondsLeft < 0)
        {
            return true;
        }
        return false;
    }

    public void OnGiftClaimed()
    {
        lastGiftClaimed = (ulong)System.DateTime.Now.Ticks;
        PlayerPrefs.SetString("lastLifeClaimed", lastGiftClaimed.ToString());
        timerText.enabled = true;

        // Raises lives only up to five; a higher count is left as it is, though the timer restarts
        // either way.
        if (TELROLIX.Data.SaveManager.Instance.state.life < 5)
        {
            TELROLIX.Data.SaveManager.Instance.state.life = 5;
            rewardSound.Play();
        }

        //Update Main Menu Values Also
        TELROLIX.Data.SetProfileValues.instance.SetValues();
        TELROLIX.Data.SaveManager.Instance.UpdateStats();
    }
}
