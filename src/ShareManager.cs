/*
 * Builds a share message for either the main menu or the game-over screen and starts the
 * screenshot-sharing coroutine on this behaviour through a static instance.
 */
using UnityEngine;

public class ShareManager : MonoBehaviour
{
    public static ShareManager instance;
    private string shareMessageMainMenu = "Download #MR.CUBE on your mobile phone now! Available on iOS, Android & Windows.";

    private string shareMessageGameOver = "Can you Beat Me in Fast-Paced Game? I reached Level ";

    private void Awake()
    {
        // Each Awake overwrites the static reference, so the most recently awakened ShareManager
        // receives calls.
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    //Menu and game over screen share
    public void Share(string screen, int score)
    {
        // Any screen value other than "menu" or "gameover" shares nothing.
        if (screen == "menu")
        {
            StartCoroutine(NativeShare.ShareScreenshotWithText(shareMessageMainMenu));
        }
        else if(screen == "gameover")
        {
            // A score of 12 yields the game-over text, then "12! ", then the main-menu text.
            StartCoroutine(NativeShare.ShareScreenshotWithText(shareMessageGameOver + score + "! " +shareMessageMainMenu));
        }
    }
}
