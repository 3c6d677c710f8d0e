/*
 * Plays the challenge scene (build index 1) and the time-attack scene (build index 2) through the
 * host's scripted inputs: key presses, swipes, head turns, clicks and waits. Each test sets up a
 * save, places prefabs next to the player and then checks the outcome. The checks cover lane
 * streaming, how hops move the player, deaths and the game-over panel, challenge results, ad
 * continues, the 60-second time attack, the way back to the menu and the scene's decorative
 * effects. The timings in the waits bracket the moment a result must first appear.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game scenes (build index 1 challenges, 2 time attack).
public class GameTests : Host
{
    [Fact]
    public void LanesLaidAheadAndRemovedBehind()
    {
        Play();
        Transform[] lanes = Lanes();
        // A destroyed object converts to false, so these two checks pass only once the first two
        // lanes have been removed behind the player.
        Assert.Equal(6f, lanes[0].position.z);
        Assert.True(lanes.Last().position.z >= 17);
        Assert.All(lanes, l => Assert.Contains(l.name, new[] { "SafeLane(Clone)", "Road(Clone)" }));
        Run("key I", "key I", "key I", "wait 1.2");
        Assert.False(lanes[0]);
        Assert.False(lanes[1]);
        Assert.False(Shown("FirstLane"));
        Assert.True(Lanes()[0].position.z >= 8);
        Assert.True(Lanes().Last().position.z >= 20);
    }

    [Fact]
    public void HopsByJoystickHeadMagnetKeysAndSwipes()
    {
        Play(gyro: false);
        Run("key JoystickButton2");
        At(-1, 5);
        Run("key JoystickButton3", "key I", "swipe left");
        At(0, 5);
        Run("head 90", "key Space");
        At(1, 5);
        Run("head 300", "magnet");
        At(0, 5);
        Run("head 0", "key JoystickButton0");
        At(0, 6);
        Run("click ViewButton", "key JoystickButton0", "key L");
        At(1, 6);
        Run("swipe left", "key J");
        At(-1, 6);
        Run("swipe up", "key I");
        At(-1, 8);
        Assert.Equal(10, State.totalHops);
    }

    [Fact]
    public void SideLimits()
    {
        Play();
        // Five presses of L from x 0 reach only x 4, so the fifth press is refused at the side
        // limit and plays the "fail" clip.
        Run("key L", "key L", "key L", "key L", "key L");
        At(4, 5);
        Assert.Equal("fail", PlayerMovement.instance.sfxSource.clip.name);
        for (int i = 0; i < 9; i++)
            Run("key J");
        At(-4, 5);
        // Twelve is four moves right plus eight moves left (x 4 to -4); the refused fifth L and
        // ninth J are not counted as hops.
        Assert.Equal(12, State.totalHops);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void VehicleKillsUnlessInvincible(bool invincible)
    {
        Play();
        if (invincible)
            Put("InvinciblePowerUp", Player.position);
        // Only one check separates the two runs: the player still shows after the car's hit when
        // an invincible power-up was collected first.
        Run("wait 0.1");
        Put("Car", Player.position);
        Run("wait 1.9");
        Assert.Equal(!invincible, Dead);
        Assert.Equal(!invincible, Shown("DeadModel"));
        Assert.Equal(invincible, Shown("Characters"));
        // The hit happened about 1.9 s before this check, and the panel must still be hidden; 0.2
        // s later it must be shown, which puts the panel's delay between those two times.
        Assert.False(Shown("GameOverPanel"));
        Run("wait 0.2");
        Assert.Equal(!invincible, Shown("GameOverPanel"));
    }

    // The player waits on the first lane (z 3) before a hoverboard lane put at z 4.
    protected static GameObject River(string lane)
    {
        Player.position = new Vector3(0, 0.8f, 3);
        return Put(lane, new Vector3(0, 0, 4));
    }

    [Fact]
    public void WaterKillsOffPlank()
    {
        Play();
        River("HoverboardLaneLeft");
        // A forward hop lands on water at z 4 with no board under the player. The player is alive
        // right after the hop but dead within 0.12 s, sunk to y 0.3.
        Run("key I");
        Assert.False(Dead);
        Run("wait 0.12");
        Assert.True(Dead);
        Assert.Equal(0.3f, Player.position.y, 3);
        Run("wait 2.1");
        Assert.Equal("FAILED", Seen("StatusText"));
    }

    [Theory]
    [InlineData("HoverboardLaneLeft", 1)]
    [InlineData("HoverboardLaneRight", -1)]
    public void PlankCarriesPastTheEdge(string lane, float way)
    {
        Play();
        GameObject river = River(lane);
        PlankMovement plank = null;
        // Polls every 0.02 s until an active board is centred near x = -0.5·way, that is -0.5 on
        // the left lane and 0.5 on the right one, so the forward hop lands on it.
        while (plank == null)
        {
            Run("wait 0.02");
            plank = EngineHost.AllObjects().Select(go => go.GetComponent<PlankMovement>())
                .FirstOrDefault(p => p != null && p.gameObject.activeInHierarchy && Mathf.Abs(p.transform.position.x + way * 0.5f) < 0.1f);
        }
        Run("key I", "wait 0.2");
        Assert.False(Dead);
        Assert.Equal(plank.transform, Player.parent);
        float x = Player.position.x;
        Run("wait 0.1");
        // While carried, the player's x must move with the sign of way: it rises on the left lane
        // and falls on the right one.
        Assert.Equal(way, System.Math.Sign(Player.position.x - x));
        x = Player.position.x;
        Run("key L");
        // A side hop while riding adds the hop of about 1 to the board's drift, so the rise is
        // checked only within 0.9 to 1.2.
        Assert.InRange(Player.position.x - x, 0.9f, 1.2f);
        // The lane's boards never overlap, nor come so close that the player touches two.
        for (int i = 0; i < 300 && !Dead; i++)
        {
            Run("wait 0.1");
            float[] boards = EngineHost.AllObjects().Where(go => go.activeInHierarchy && go.GetComponent<PlankMovement>() != null
                && go.transform.parent.parent == river.transform).Select(go => go.transform.position.x).OrderBy(b => b).ToArray();
            Assert.All(boards.Zip(boards.Skip(1)), p => Assert.True(p.Second - p.First > 3.5f));
        }
        Assert.True(Dead);
        Assert.Null(Player.parent);
        Assert.True(Mathf.Abs(Player.position.x) > 5);
        // A continue leaves the board behind: hops go the way pressed, and water drowns again.
        Run("wait 2.5", "click ContinueButton", "key J");
        At(-1, 5);
        Run("key I");
        At(-1, 6);
        Assert.False(PlayerMovement.instance.onPlank);
    }

    [Fact]
    public void ChallengeCompletedLevelsUp()
    {
        Play();
        Put("Gem", Player.position);
        Put("Gem", Player.position);
        Put("Gem", Player.position);
        Run("wait 0.1");
        // The three gems and fifteen forward hops meet both level-1 tasks, "Collect 3 Gems" and
        // "15 Forward Hops", before the car ends the run.
        for (int i = 0; i < 15; i++)
            Run("key I");
        Put("Car", Player.position);
        Run("wait 2.1");
        int score = GameController.instance.score;
        Assert.Equal("COMPLETED", Seen("StatusText"));
        Assert.Equal("LEVEL: 2", Seen("LevelText"));
        Assert.Equal("SPACE BUS", Seen("NewItemTitle"));
        Assert.Equal("SCORE: " + score, Seen("FinalScoreText"));
        // On a fresh save this run's score is also the best, so the high score text and
        // careerHighScore both equal it.
        Assert.Equal("HIGHSCORE: " + score, Seen("HighscoreText"));
        Assert.Null(Seen("Task1"));
        Assert.False(Shown("ContinueButton"));
        Assert.Equal(2, State.playerLevel);
        Assert.Equal(score, State.careerHighScore);
        Assert.Contains("[Social] report level 2", Printed);
        Assert.Contains("[Social] report score " + score, Printed);
        Assert.Contains("[Analytics] level_complete", Printed);
        Run("click ShareButton", "wait 0.1");
        Assert.Contains("text=Can you Beat Me in Fast-Paced Game? I reached Level 2! Download", Printed);
    }

    [Theory]
    [InlineData(1, "FAILED")]
    [InlineData(12, "FREE PLAY")]
    public void ChallengeFailedOrFreePlay(int level, string status)
    {
        Play(level, s => s.careerHighScore = 100);
        Put("Gem", Player.position);
        Put("Gem", Player.position);
        Put("Gem", Player.position);
        Run("wait 0.1");
        Put("Car", Player.position);
        Run("wait 2.1");
        // Level 1 fails because no forward hops were made (0/15). Level 12 has no tasks and ends
        // as free play, so it shows no task rows and no continue button.
        bool failed = level == 1;
        Assert.Equal(status, Seen("StatusText"));
        // The run scores less than the saved 100, so the high score stays 100 in both cases.
        Assert.Equal("HIGHSCORE: 100", Seen("HighscoreText"));
        Assert.Equal(failed ? "Collect 3 Gems  (3/3)" : null, Seen("Task1"));
        Assert.Equal(failed ? "15 Forward Hops  (0/15)" : null, Seen("Task2"));
        Assert.Null(Seen("Task3"));
        Assert.Equal(failed, Shown("ContinueButton"));
        Assert.Equal(level, State.playerLevel);
        Assert.Equal(failed, Printed.Contains("[Analytics] level_failed"));
        Assert.Equal(failed, Printed.Contains("[Social] report level 1"));
        if (failed)
        {
            Color done = EngineHost.Find("Task1Status").GetComponent<Image>().color, not = EngineHost.Find("Task2Status").GetComponent<Image>().color;
            // The met task's status image is greener than it is red, and the unmet task's is
            // redder than it is green.
            Assert.True(done.g > done.r && not.r > not.g);
        }
    }

    [Fact]
    public void ContinueWithAdThreeTimes()
    {
        Play();
        // Four deaths count the continues down from 3 to 0. LifeText shows x3, x2 and x1 and then
        // nothing, and on the fourth death the continue button is hidden, so a click on it is
        // refused.
        for (int continues = 3; continues >= 0; continues--)
        {
            Run("key I", "wait 0.1");
            Put("Car", Player.position);
            Run("wait 2.1");
            Assert.Equal(continues > 0 ? "x" + continues : null, Seen("LifeText"));
            Assert.Equal(continues > 0, Shown("ContinueButton"));
            if (continues == 0)
            {
                Run("click ContinueButton");
                Assert.Contains("no active button ContinueButton", Printed);
                Assert.True(Dead);
                break;
            }
            Transform ahead = Lanes()[0];
            Vector3 scale = EngineHost.Find("ContinueButton").transform.localScale;
            Run("wait 0.2");
            // The continue button's scale changes within 0.2 s, so the button is animated while it
            // is offered.
            Assert.NotEqual(scale, EngineHost.Find("ContinueButton").transform.localScale);
            Run("click ContinueButton");
            Assert.Contains("[Ad] rewardedVideo shown: Finished", Printed);
            Assert.False(Dead);
            Assert.False(Shown("GameOverPanel"));
            Assert.True(Shown("Characters"));
            At(0, 5);
            Assert.False(ahead);
            // After the continue the player is back at (0, 5), the lane that was ahead is gone and
            // the lanes are laid again from z 6, without the first lane's gems.
            Assert.Equal(6f, Lanes()[0].position.z);
            Assert.False(Shown("FirstLaneGems"));
        }
    }

    [Fact]
    public void TimeAttackEndsAt60WithBonusRows()
    {
        Play(5, scene: 2);
        Assert.Equal("60", Seen("TimeText"));
        Put("ScoreBoosterPowerUp", Player.position);
        Run("wait 0.1");
        // A safe lane put at z 5 is where the player stands, and it is counted as a crossing. It
        // gives the score that the active score booster raises.
        Put("SafeLane", new Vector3(0, 0, 5));
        Run("wait 0.1");
        Put("PauseTimePowerUp", Player.position);
        Run("wait 0.1");
        Put("Gem", Player.position);
        Run("wait 0.1");
        Put("InvinciblePowerUp", Player.position);
        Run("wait 0.1");
        Put("Gem", Player.position);
        // The five 0.1 s waits and this one add up to 59.8 s, so the player is still alive. The
        // next 0.3 s pass 60 s, and the run ends with the timer at 0 even though a pause-time
        // power-up was taken.
        Run("wait 59.3");
        Assert.False(Dead);
        Run("wait 0.3");
        Assert.True(Dead);
        Assert.Equal("0", Seen("TimeText"));
        Run("wait 2");
        // The three bonus rows list 2, 3 and 5 seconds, the play time shows 60 s and the
        // time-attack high score becomes 2. careerHighScore stays 0, so time attack keeps its own
        // high score.
        Assert.Equal(new[] { "Bonus Time 2s = 2", "Bonus Time 3s = 3", "Bonus Time 5s = 5", "PLAY TIME: 60s", "HIGHSCORE: 2" },
            new[] { Seen("Task1"), Seen("Task2"), Seen("Task3"), Seen("LevelText"), Seen("HighscoreText") });
        Assert.Equal(2, State.timeAttackHighScore);
        Assert.Equal(0, State.careerHighScore);
    }

    [Fact]
    public void BackToMenuThenLeaderboard()
    {
        Load(0);
        // The 1.8 s wait covers the scene change that the objectives' play button starts, so the
        // game scene (index 1) is active afterwards.
        Run("click PlayButton", "click ObjectivesPlay", "wait 1.8");
        Assert.Equal(1, SceneIndex);
        Run("key JoystickButton0", "wait 0.1");
        Put("Car", Player.position);
        Run("wait 2.1", "click MenuButton", "wait 1");
        Assert.Equal(0, SceneIndex);
        // Back at the menu, the profile shows 4 lives, which is one spent on starting the
        // challenge, and a career high score of 1 from the single forward hop.
        Assert.Equal("4", Seen("LifeText"));
        Assert.Equal("1", Seen("CareerHighScore"));
        Run("click LeaderboardButton");
        Assert.Contains("[Social] leaderboards: level=1 score=1", Printed);
        Assert.Contains("[Analytics] leaderboard", Printed);
    }

    [Fact]
    public void SelectedCharacterShown()
    {
        Play(save: s => s.characterSelected = 2);
        // characterSelected 2 is the third character, so only Character3 shows and the level
        // character uses Skin3.
        Assert.Equal(new[] { false, false, true }, new[] { Shown("Character1"), Shown("Character2"), Shown("Character3") });
        Assert.Equal("Skin3", EngineHost.Find("Character").GetComponent<LevelCharacter>().mat.mainTexture.name);
    }

    [Fact]
    public void SceneEffectsAtWork()
    {
        Play();
        Transform clouds = EngineHost.Find("Clouds").transform, gem = EngineHost.Find("StartGem1").transform;
        Transform sign = EngineHost.Find("Sign").transform;
        Put("Road", new Vector3(0, 0, 40));
        Transform arrow = EngineHost.AllObjects().Last(go => go.name == "ArrowSign").transform;
        float x = clouds.position.x, yaw = gem.eulerAngles.y;
        Run("head 90", "wait 1");
        // With one decimal of precision, the clouds drift 0.5 in x over the one-second wait, while
        // the start gem spins by about 90 degrees.
        Assert.Equal(0.5f, clouds.position.x - x, 1);
        Assert.InRange(gem.eulerAngles.y - yaw, 89f, 93f);
        // The sign faces the player: its forward vector matches the unit vector towards the
        // player's position to within 0.001.
        Assert.True((sign.forward - (Player.position - sign.position).normalized).magnitude < 1e-3f);
        // The head was turned to a yaw of 90, and the GameOver object now has the same yaw.
        Assert.Equal(90f, EngineHost.Find("GameOver").transform.eulerAngles.y, 2);
        Assert.Equal("Swipe or press I J L to hop", Seen("HintText"));
        float min = 0, max = 0;
        // Samples the arrow every 0.01 s for 2.4 s. It swings in local x between about -1 and 1,
        // and by the end the hint text has been hidden.
        for (int i = 0; i < 240; i++)
        {
            Run("wait 0.01");
            min = System.Math.Min(min, arrow.localPosition.x);
            max = System.Math.Max(max, arrow.localPosition.x);
        }
        Assert.InRange(min, -1.1f, -1f);
        Assert.InRange(max, 1f, 1.1f);
        Assert.Null(Seen("HintText"));
        // Switched off and on while heading back, the arrow still turns at its start.
        ArrowEffect effect = arrow.GetComponent<ArrowEffect>();
        // Waits until the arrow is heading back, then switches it off and on. After 1.1 s it must
        // be moving towards its target again, so the restart does not leave it stuck on the
        // return.
        while (effect.towards)
            Run("wait 0.01");
        arrow.gameObject.SetActive(false);
        arrow.gameObject.SetActive(true);
        Run("wait 1.1");
        Assert.True(effect.towards);
    }
}
