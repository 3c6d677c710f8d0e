using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows a rewarded ad for an extra life; the life is given once the ad has finished.
/// </summary>
public class AdManager : MonoBehaviour
{
    public static AdManager instance;

    void Awake()
    {
        instance = this;
    }

    public void OnClickExtraLifeAd()
    {
        Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = HandleShowResult });
    }

    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
            GameOver.instance.OnExtraLife();
    }
}
