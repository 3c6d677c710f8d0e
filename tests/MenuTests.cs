/*
 * Checks the splash scene (build index 3) and the menu (build index 0) by loading one of them with
 * a prepared save and driving its buttons. The tests read the texts shown on screen, the saved
 * state after each action and the lines the game printed. They cover the profile and challenge
 * texts, the life cost of starting a mode, the shop and its level locks, the saved view switch,
 * sharing, external links and the canvas scaler. They also check which scene each splash button
 * leads to.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The menu (build index 0) and the splash before it (3).
public class MenuTests : Host
{
    [Fact]
    public void SplashFadesToMenu()
    {
        Load(3);
        Run("wait 2.6");
        // At 2.6 s the splash is still showing; one second later the menu has replaced it.
        Assert.Equal(3, SceneIndex);
        Run("wait 1");
        Assert.Equal(0, SceneIndex);
        Assert.Equal("Level Up Completing Challenges", Seen("CareerTag"));
    }

    [Fact]
    public void ProfileShowsSave()
    {
        Load(0, s => { s.gems = 1234; s.life = 2; s.playerLevel = 7; s.careerHighScore = 55; s.timeAttackHighScore = 66; });
        Assert.Equal(new[] { "1234", "2", "7", "55", "66" },
            new[] { Seen("GemsText"), Seen("LifeText"), Seen("LevelText"), Seen("CareerHighScore"), Seen("TimeAttackHighScore") });
    }

    [Theory]
    [InlineData(1, "CHALLENGES", "Collect 3 Gems", "15 Forward Hops")]
    [InlineData(11, "CHALLENGES", "Cross 3 Train Tracks", "Cross 2 Police Lane Roads")]
    [InlineData(12, "FREE PLAY", null, null)]
    public void ChallengeTasksOfLevel(int level, string title, string task1, string task2)
    {
        // Level 11's challenge asks for train tracks and police lanes, and level 12 is past the
        // last challenge, so it shows "FREE PLAY" with no tasks.
        Load(0, s => s.playerLevel = level);
        Run("click PlayButton");
        Assert.Equal(title, Seen("TitleText"));
        Assert.Equal(new[] { task1, task2, null }, new[] { Seen("Task1"), Seen("Task2"), Seen("Task3") });
        Assert.False(Shown("PlayModesPanel"));
    }

    [Theory]
    [InlineData(1, false, 1, 0)]
    [InlineData(0, true, 1, -1)]
    [InlineData(0, false, 0, 0)]
    public void StartChallengeSpendsLife(int life, bool unlimited, int scene, int lifeAfter)
    {
        Load(0, s => { s.life = life; s.unlimitedLife = unlimited; });
        // The menu's Start hides the objectives panel, so a press right after the load is refused.
        EngineHost.LoadScene(0);
        Run("click ObjectivesPlay");
        Assert.Contains("no active button ObjectivesPlay", Printed);
        Run("click PlayButton", "click ObjectivesPlay", "wait 1");
        Assert.Equal(scene, SceneIndex);
        Assert.Equal(lifeAfter, State.life);
        Assert.Equal(scene == 1, Printed.Contains("[Analytics] career_play"));
        if (scene == 0)
            Assert.Equal("Cannot Start, You Have No Life Left", Seen("InfoText"));
    }

    [Theory]
    [InlineData(4, 3, 0, "Unlocks At Level 5", "Reach Level 5 To Unlock Time Attack Mode!")]
    [InlineData(5, 3, 2, "Score Maximum In 60 Seconds", null)]
    [InlineData(5, 0, 0, "Score Maximum In 60 Seconds", "Cannot Start, You Have No Life Left")]
    public void TimeAttackFromLevel5(int level, int life, int scene, string tag, string message)
    {
        Load(0, s => { s.playerLevel = level; s.life = life; });
        Assert.Equal(tag, Seen("TimeAttackTag"));
        // The mode is picked first and then started with PlayButton. Below level 5 this shows the
        // unlock message instead of starting.
        Run("click TimeAttackMode", "click PlayButton");
        Assert.Equal(message, Seen("InfoText"));
        Run("wait 1");
        Assert.Equal(scene, SceneIndex);
        // Starting time attack costs one life (3 becomes 2). A refused start leaves the lives
        // unchanged, and its message is gone 3.5 s after the click.
        Assert.Equal(scene == 2 ? life - 1 : life, State.life);
        if (scene == 0)
        {
            Run("wait 2.5");
            Assert.Null(Seen("InfoText"));
        }
    }

    [Fact]
    public void ShopUnlocksSelectsAndUpgrades()
    {
        Load(0, s => { s.gems = 2600; s.playerLevel = 7; });
        Run("click Character1Select", "click UnlockCharacter1");
        // Character 1 costs 2000, so 2600 gems leave 600. Unlocking it does not select it, since
        // characterSelected stays 0.
        Assert.Equal(600, State.gems);
        Assert.Equal("600", Seen("GemsText"));
        Assert.Null(Seen("UnlockCharacter1"));
        Assert.Equal("UNLOCK 2000", Seen("UnlockCharacter2"));
        Assert.Contains("[Analytics] character_unlocked_2", Printed);
        Assert.Equal(0, State.characterSelected);
        Assert.Equal(2, State.totalCharactersUnlocked);
        // Character 1's upgrade panel offers the pause-time upgrade, not the invincible one.
        Assert.True(Shown("PauseTimeUpgrade"));
        Assert.False(Shown("InvincibleUpgrade"));

        Run("click Character1Select", "click PauseTimeUpgrade");
        Assert.Equal(1, State.characterSelected);
        // The first pause-time upgrade costs 500 (600 becomes 100). It shows level 1 and the next
        // cost of 1000.
        Assert.Equal(100, State.gems);
        Assert.Equal(new[] { "1", "10s 3x(Score+Gems)", "1000" },
            new[] { Seen("PauseTimeLevel"), Seen("PauseTimeInfo"), Seen("PauseTimeCost") });
    }

    [Theory]
    [InlineData(2, true, true, true, true)]
    [InlineData(3, false, true, true, true)]
    [InlineData(6, false, false, true, true)]
    [InlineData(7, false, false, false, true)]
    [InlineData(9, false, false, false, false)]
    public void LocksByLevel(int level, bool score, bool gem, bool char1, bool char2)
    {
        Load(0, s => s.playerLevel = level);
        // The score booster's lock is gone by level 3, the gem booster's by 6, character 1's by 7
        // and character 2's by 9. Each character's select button shows exactly when its lock is
        // hidden.
        Assert.Equal(new[] { score, gem, char1, !char1, char2, !char2 },
            new[] { Shown("ScoreBoosterLock"), Shown("GemBoosterLock"), Shown("Character1Lock"),
                Shown("Character1Select"), Shown("Character2Lock"), Shown("Character2Select") });
        Run("click ScoreBoosterUpgrade");
        // Only a locked score booster refuses the click, and that refusal is printed as "no active
        // button".
        Assert.Equal(score, Printed.Contains("no active button ScoreBoosterUpgrade"));
    }

    [Fact]
    public void ViewSwitchSavedAndClearedWithD()
    {
        Load(0);
        Assert.False(Shown("GyroViewText"));
        Run("click ViewButton");
        Assert.Equal("GYRO VIEW", Seen("GyroViewText"));
        Assert.False(UnityEngine.XR.XRSettings.enabled);
        EngineHost.Reset();
        // The switch to gyro view outlasts EngineHost.Reset, so it is kept in PlayerPrefs.
        // Pressing D deletes the "xr" key, and the next load is back in XR with no gyro label.
        Load(0);
        Assert.Equal("GYRO VIEW", Seen("GyroViewText"));
        Run("key D");
        Assert.False(PlayerPrefs.HasKey("xr"));
        EngineHost.Reset();
        Load(0);
        Assert.False(Shown("GyroViewText"));
        Assert.True(UnityEngine.XR.XRSettings.enabled);
    }

    [Fact]
    public void ShareScreenshotWithText()
    {
        Load(0);
        Run("click ShareButton", "wait 0.1");
        Assert.Contains("[Share] action=android.intent.action.SEND type=image/png text=Download #MR.CUBE", Printed);
        Assert.Contains("stream=file://" + Path.Combine(Dir, "stackScreenshot.png"), Printed);
    }

    [Fact]
    public void MoreGamesAndAboutLinks()
    {
        Load(0);
        Run("click MoreGamesButton");
        Assert.Contains("[URL] https://", Printed);
        Assert.DoesNotContain("[Analytics] about", Printed);
        Run("click AboutButton");
        Assert.Contains("[Analytics] about", Printed);
    }

    [Theory]
    [InlineData(1920, 1080, "1")]
    [InlineData(1024, 768, "0")]
    public void CanvasScalerByScreenRatio(int width, int height, string match)
    {
        Run("screen " + width + " " + height);
        Load(0);
        // A 16:9 screen (1920×1080) gives a match of 1, and a 4:3 one (1024×768) gives 0.
        Assert.Equal(match, Shows("ui scaler match"));
    }

    [Theory]
    [InlineData("MenuScene", 5, 1, 5)]
    [InlineData("GameScene", 5, 2, 4)]
    [InlineData("GameScene", 0, 3, 0)]
    [InlineData("MoreGames", 5, 3, 5)]
    public void PlaySceneChanges(string method, int life, int scene, int lifeAfter)
    {
        // All four buttons are on the splash scene. GameScene with 5 lives opens scene 2 and costs
        // a life. With 0 lives it stays on the splash and shows "No Life!". MoreGames asks for
        // build index 5, which was never registered, so the load is refused with an error and the
        // splash stays.
        Load(3, s => s.life = life);
        Run("click " + method + "Button", "wait 1");
        Assert.Equal(scene, SceneIndex);
        Assert.Equal(lifeAfter, State.life);
        Assert.Equal(method == "MoreGames", Printed.Contains("[Error] Scene with build index 5"));
        Assert.Equal(method == "GameScene" && life == 0 ? "No Life!" : null, Seen("InfoText"));
        if (method == "MenuScene")
            Assert.False(State.firstTime);
    }
}
