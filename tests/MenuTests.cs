using System;
using System.IO;
using UnityEngine;
using Xunit;

// The menu's jobs (build index 0) and the splash before it (3).
public class MenuTests : Host
{
    [Fact]
    public void SplashFadesToMenu()
    {
        Load(3);
        Run("wait 2.6");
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
        Load(0, s => s.playerLevel = level);
        Run("click MenuManager OnClickPlay");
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
        Run("click MenuManager OnClickPlay", "click MenuManager OnClickObjectivesPlay", "wait 1");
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
        Run("set MenuManager playMode 1", "click MenuManager OnClickPlay");
        Assert.Equal(message, Seen("InfoText"));
        Run("wait 1");
        Assert.Equal(scene, SceneIndex);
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
        Load(0, s => s.gems = 2600);
        Run("click Shop SelectCharacter 1", "click Shop OnClickUnlockCharacter");
        Assert.Equal(600, State.gems);
        Assert.Equal("600", Seen("GemsText"));
        Assert.Null(Seen("UnlockCharacter1"));
        Assert.Equal("UNLOCK 2000", Seen("UnlockCharacter2"));
        Assert.Contains("[Analytics] character_unlocked_2", Printed);
        Assert.Equal(0, State.characterSelected);
        Assert.Equal(2, State.totalCharactersUnlocked);
        Assert.True(Shown("PauseTimeUpgrade"));
        Assert.False(Shown("InvincibleUpgrade"));

        Run("click Shop SelectCharacter 1", "click Shop OnClickUpdateCharPowerUp");
        Assert.Equal(1, State.characterSelected);
        Assert.Equal(100, State.gems);
        Assert.Equal(new[] { "1", "10s 3x(Score+Gems)", "1000" },
            new[] { Seen("PauseTimeLevel"), Seen("PauseTimeInfo"), Seen("PauseTimeCost") });

        Run("click Shop OnClickUpdateScoreBooster");
        Assert.Equal("Cannot Update, Not Enough Gems!", Seen("InfoText"));
        Assert.Equal(0, State.scoreBoosterUpdateLev);
    }

    [Fact]
    public void BonusGemsClaimed()
    {
        Load(0, s => s.lifetimeScore = 60);
        Assert.Equal("CLAIM", Seen("BonusScoreClaim"));
        Assert.Equal("GEMS TO CLAIM!", Seen("GemsToClaim"));
        Run("click BonusGems OnClickLifetimeScoreGemClaim");
        Assert.Equal(new[] { "100", "1", "200", "50/50" },
            new[] { Seen("GemsText"), Seen("BonusScoreLevel"), Seen("BonusScoreReward"), Seen("BonusScoreCount") });
        Run("click BonusGems OnClickLifetimeScoreGemClaim");
        Assert.Equal(300, State.gems);
        Assert.Equal(2, State.lifetimeScoreGemsClaimed);
        Assert.Equal("60/200", Seen("BonusScoreCount"));
        Assert.Null(Seen("BonusScoreClaim"));
        Assert.Null(Seen("GemsToClaim"));
        Assert.Contains("[Analytics] gems_claim_l2", Printed);
    }

    [Fact]
    public void LivesRefillAfterAnHour()
    {
        Load(0, s => s.life = 0);
        Assert.Equal("FIVE LIVES IN 1:00:00", Seen("TimerText"));
        PlayerPrefs.SetString("lastLifeClaimed", DateTime.Now.AddSeconds(-3602).Ticks.ToString());
        EngineHost.Reset();
        Load(0);
        Assert.Equal(5, State.life);
        Assert.Equal("5", Seen("LifeText"));
        Assert.Equal("FIVE LIVES IN 1:00:00", Seen("TimerText"));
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
        Assert.Equal(new[] { score, gem, char1, !char1, char2, !char2 },
            new[] { Shown("ScoreBoosterLock"), Shown("GemBoosterLock"), Shown("Character1Lock"),
                Shown("Character1Select"), Shown("Character2Lock"), Shown("Character2Select") });
    }

    [Fact]
    public void ViewSwitchSavedAndClearedWithD()
    {
        Load(0);
        Assert.False(Shown("GyroViewText"));
        Run("click ViewButton OnClickVRGyroButton");
        Assert.Equal("GYRO VIEW", Seen("GyroViewText"));
        Assert.False(UnityEngine.XR.XRSettings.enabled);
        EngineHost.Reset();
        Load(0);
        Assert.Equal("GYRO VIEW", Seen("GyroViewText"));
        Run("key D");
        Assert.False(PlayerPrefs.HasKey("xr"));
        EngineHost.Reset();
        Load(0);
        Assert.False(Shown("GyroViewText"));
        Assert.True(UnityEngine.XR.XRSettings.enabled);
    }

    [Theory]
    [InlineData("menu", 0, "text=Download #MR.CUBE")]
    [InlineData("gameover", 7, "I reached Level 7! Download #MR.CUBE")]
    [InlineData("other", 0, null)]
    public void ShareScreenshotWithText(string screen, int score, string text)
    {
        Load(0);
        Run("click ShareManager Share " + screen + " " + score, "wait 0.1");
        string png = Path.Combine(Dir, "stackScreenshot.png");
        if (text == null)
        {
            Assert.DoesNotContain("[Share]", Printed);
            return;
        }
        Assert.Contains("[Share] action=android.intent.action.SEND type=image/png", Printed);
        Assert.Contains(text, Printed);
        Assert.Contains("stream=file://" + png, Printed);
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(png)[..4]);
    }

    [Fact]
    public void MoreGamesAndAboutLinks()
    {
        Load(0);
        Run("click MoreGames DevPage");
        Assert.Contains("[URL] https://", Printed);
        Assert.DoesNotContain("[Analytics] about", Printed);
        Run("click MoreGames About");
        Assert.Contains("[Analytics] about", Printed);
    }

    [Theory]
    [InlineData(1920, 1080, 1f)]
    [InlineData(1024, 768, 0f)]
    public void CanvasScalerByScreenRatio(int width, int height, float match)
    {
        EngineHost.SetScreenSize(width, height);
        Load(0);
        Assert.Equal(match, EngineHost.Find("Canvas").GetComponent<UnityEngine.UI.CanvasScaler>().matchWidthOrHeight);
    }

    [Theory]
    [InlineData("MenuScene", 5, 1, 5)]
    [InlineData("GameScene", 5, 2, 4)]
    [InlineData("GameScene", 0, 3, 0)]
    [InlineData("MoreGames", 5, 3, 5)]
    public void PlaySceneChanges(string method, int life, int scene, int lifeAfter)
    {
        Load(3, s => s.life = life);
        Run("click PlayScene " + method, "wait 1");
        Assert.Equal(scene, SceneIndex);
        Assert.Equal(lifeAfter, State.life);
        Assert.Equal(method == "MoreGames", Printed.Contains("[Error] Scene with build index 5"));
        Assert.Equal(method == "GameScene" && life == 0 ? "No Life!" : null, Seen("InfoText"));
        if (method == "MenuScene")
            Assert.False(State.firstTime);
    }
}
