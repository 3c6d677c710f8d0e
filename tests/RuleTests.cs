/*
 * Checks the numeric rules behind the game: the thresholds and rewards of the bonus tracks, shop
 * prices and refusals, the life refill timer, which way the head turns a hop, the score and gem
 * multipliers, how long each power-up lasts, and which lanes and power-ups each level allows. They
 * also check the crossings that complete tasks, and how traffic moves, returns to its pool and
 * stops during pause time. Each case writes the starting values into the save and reads the
 * results from the screen and the saved state.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules and branches the game rests on.
public class RuleTests : Host
{
    /// <summary>
    /// The order matches the power-up numbers used in the theories below: 1 ScoreBooster, 2
    /// GemBooster, 3 PauseTime, 4 Invincible.
    /// </summary>
    static readonly string[] PowerUps = { "ScoreBooster", "GemBooster", "PauseTime", "Invincible" };

    [Theory]
    [InlineData(150, 2, "2", "150/200", 0.75f, true)]
    [InlineData(200, 2, "2", "200/200", 1f, true)]
    [InlineData(5000, 5, "5", "1000/1000", 1f, false)]
    public void BonusThresholds(int score, int claimed, string level, string count, float fill, bool reward)
    {
        Load(0, s => { s.lifetimeScore = score; s.lifetimeScoreGemsClaimed = claimed; });
        Assert.Equal(new[] { level, count }, new[] { Seen("BonusScoreLevel"), Seen("BonusScoreCount") });
        Assert.Equal(fill, EngineHost.Find("BonusScoreFill").GetComponent<Image>().fillAmount, 3);
        Assert.Equal(reward ? "300" : null, Seen("BonusScoreReward"));
        Assert.Equal(score == 200, Shown("BonusScoreClaim"));
        Assert.Equal(score == 200, Shown("GemsToClaim"));
    }

    [Theory]
    [InlineData("Score", "lifetimeScore", 10, "lifetimeScoreGemsClaimed")]
    [InlineData("Gems", "gemsCollected", 5, "gemsCollectedGemsClaimed")]
    [InlineData("Powerups", "powerupsCollected", 1, "powerupsCollectedGemsClaimed")]
    [InlineData("Hops", "totalHops", 10, "totalHopsGemsClaimed")]
    [InlineData("Trains", "trainsCrossed", 1, "trainsCrossedGemsClaimed")]
    [InlineData("Hoverboards", "hoverboardsCrossed", 1, "hoverboardCrossedGemsClaimed")]
    public void EachBonusTrackClaims(string track, string stat, int reached, string claims)
    {
        // Reflection writes the reached value into whichever stat this row names, which is just
        // enough for that track's first claim.
        Load(0, s => typeof(TELROLIX.Data.SaveState).GetField(stat).SetValue(s, reached));
        Assert.Equal("0", Seen("Bonus" + track + "Level"));
        Run("click Bonus" + track + "Claim");
        Assert.Equal(1, typeof(TELROLIX.Data.SaveState).GetField(claims).GetValue(State));
        // The first claim pays 100 gems, raises the track to level 1 and shows the next reward of
        // 200. A second claim is refused and the gems stay at 100.
        Assert.Equal(new[] { "100", "1", "200" }, new[] { Seen("GemsText"), Seen("Bonus" + track + "Level"), Seen("Bonus" + track + "Reward") });
        Run("click Bonus" + track + "Claim");
        Assert.Contains("no active button Bonus" + track + "Claim", Printed);
        Assert.Equal(100, State.gems);
    }

    [Fact]
    public void BoostersCostNextLevelAndTopAtFive()
    {
        Load(0, s => { s.gems = 4000; s.playerLevel = 6; s.scoreBoosterUpdateLev = 2; s.gemsBoosterUpdateLev = 4; });
        Run("click ScoreBoosterUpgrade");
        // Raising the score booster from level 2 costs 1500 (4000 becomes 2500), and the next
        // raise shows a cost of 2000.
        Assert.Equal(2500, State.gems);
        Assert.Equal(new[] { "3", "20s 2x(Score)", "2000" }, new[] { Seen("ScoreBoosterLevel"), Seen("ScoreBoosterInfo"), Seen("ScoreBoosterCost") });
        Run("click GemBoosterUpgrade");
        // Raising the gem booster from 4 to 5 costs the remaining 2500. Level 5 is the top, so its
        // upgrade button is hidden.
        Assert.Equal(0, State.gems);
        Assert.Equal(5, State.gemsBoosterUpdateLev);
        Assert.Equal(new[] { "5", "30s 2x(Gems)" }, new[] { Seen("GemBoosterLevel"), Seen("GemBoosterInfo") });
        Assert.False(Shown("GemBoosterUpgrade"));
        Assert.Contains("[Analytics] score_booster_update", Printed);
        Assert.Contains("[Analytics] gem_booster_update", Printed);
    }

    [Theory]
    [InlineData("UnlockCharacter1", 1999, "Cannot Unlock, Not Enough Gems!")]
    [InlineData("GemBoosterUpgrade", 499, "Cannot Update, Not Enough Gems!")]
    [InlineData("PauseTimeUpgrade", 999, "Cannot Update, Not Enough Gems!")]
    public void ShopRefusesWhenShort(string button, int gems, string message)
    {
        bool owned = button == "PauseTimeUpgrade";
        // Each gem count is one short of the price: 2000 to unlock, 500 for the gem booster and
        // 1000 for the second pause-time level. A charactersOwned of 3 makes character 1 owned, as
        // the IsCharacterUnlocked check confirms, and 1 leaves it locked.
        Load(0, s => { s.gems = gems; s.playerLevel = 7; s.charPowerupUpdateLev = new[] { 0, 1, 0 }; s.charactersOwned = owned ? 3 : 1; });
        Run("click Character1Select", "click " + button);
        Assert.Equal(message, Seen("InfoText"));
        Assert.Equal(gems, State.gems);
        Assert.Equal(owned, TELROLIX.Data.SaveManager.Instance.IsCharacterUnlocked(1));
        Assert.Equal(new[] { 0, 0, 1, 0 }, new[] { State.gemsBoosterUpdateLev, State.charPowerupUpdateLev[0], State.charPowerupUpdateLev[1], State.charPowerupUpdateLev[2] });
    }

    [Theory]
    [InlineData(1000, 2, false, 2, "FIVE LIVES IN 0:43:(20|19)")]
    [InlineData(3602, 7, false, 7, "FIVE LIVES IN 1:00:00")]
    [InlineData(7200, 2, true, 2, "")]
    public void LifeRefillTiming(int secondsAgo, int life, bool unlimited, int lifeAfter, string timer)
    {
        long ticks = DateTime.Now.AddSeconds(-secondsAgo).Ticks;
        PlayerPrefs.SetString("lastLifeClaimed", ticks.ToString());
        Load(0, s => { s.life = life; s.unlimitedLife = unlimited; });
        Assert.Equal(lifeAfter, State.life);
        Assert.Matches("^" + timer + "$", Seen("TimerText"));
        Assert.Equal(secondsAgo == 3602, long.Parse(PlayerPrefs.GetString("lastLifeClaimed")) > ticks);
    }

    [Theory]
    [InlineData(0, 0, 0)]
    [InlineData(20, 0, 1)]
    [InlineData(340, 0, 1)]
    [InlineData(90, 1, 0)]
    [InlineData(180, 0, 0)]
    [InlineData(270, -1, 0)]
    public void SpaceHopsWhereHeadLooks(float yaw, float x, float z)
    {
        Play();
        Run("head " + yaw, "key Space");
        At(x, 5 + z);
    }

    [Theory]
    [InlineData(0, 1, 1)]
    [InlineData(1, 2, 1)]
    [InlineData(2, 1, 2)]
    [InlineData(3, 3, 3)]
    [InlineData(4, 5, 5)]
    public void Multipliers(int powerUp, int score, int gems)
    {
        Play();
        if (powerUp > 0)
            Put(PowerUps[powerUp - 1] + "PowerUp", Player.position);
        Run("wait 0.1");
        Put("Gem", Player.position);
        Run("wait 0.1");
        Put("SafeLane", new Vector3(0, 0, 5));
        Run("wait 0.1");
        Assert.Equal(new[] { score.ToString(), gems.ToString() }, new[] { Seen("ScoreText"), Seen("GemsText") });
        Assert.Equal(gems, State.gemsCollected);
    }

    [Theory]
    [InlineData(1, 0, 7)]
    [InlineData(2, 2, 15)]
    [InlineData(3, 1, 10)]
    [InlineData(4, 5, 30)]
    public void PowerUpDurations(int powerUp, int upgrades, float seconds)
    {
        Play(save: s =>
        {
            s.scoreBoosterUpdateLev = powerUp == 1 ? upgrades : 0;
            s.gemsBoosterUpdateLev = powerUp == 2 ? upgrades : 0;
            s.charPowerupUpdateLev = new[] { 0, powerUp == 3 ? upgrades : 0, powerUp == 4 ? upgrades : 0 };
        });
        string name = PowerUps[powerUp - 1];
        Put(name + "PowerUp", Player.position);
        Run("wait " + (seconds - 0.2f));
        Assert.True(Shown(name + "Icon"));
        // At 0.2 s before the end the bar may hold at most 0.3 s of time, which allows 0.1 s of
        // slack.
        Assert.InRange(EngineHost.Find(name + "Bar").GetComponent<Image>().fillAmount, 0f, 0.3f / seconds);
        Run("wait 0.4");
        Assert.False(Shown(name + "Icon"));
        Assert.Equal(1, State.powerupsCollected);
    }

    [Theory]
    [InlineData(2, 0, "Road SafeLane", "")]
    [InlineData(3, 0, "Road SafeLane", "ScoreBooster")]
    [InlineData(4, 1, "HoverboardLane Road SafeLane", "PauseTime ScoreBooster")]
    [InlineData(5, 2, "HoverboardLane Road SafeLane", "Invincible ScoreBooster")]
    [InlineData(6, 0, "HoverboardLane Road SafeLane", "GemBooster ScoreBooster")]
    [InlineData(8, 0, "HoverboardLane Road SafeLane TripleRoad", "GemBooster ScoreBooster")]
    [InlineData(10, 0, "HoverboardLane Road SafeLane TrainTrack TripleRoad", "GemBooster ScoreBooster")]
    [InlineData(11, 0, "HoverboardLane PoliceLane Road SafeLane TrainTrack TripleRoad", "GemBooster ScoreBooster")]
    public void LevelGates(int level, int character, string lanes, string powerUps)
    {
        Play(level, s => s.characterSelected = character);
        // Moving the player far ahead to z 400 makes the lanes laid there come from this level's
        // pool. The kind function strips Clone, Left, Right and PowerUp from the names so that
        // variants count as one kind.
        Player.position = new Vector3(0, 0.8f, 400);
        Run("wait 0.1");
        Func<string, string> kind = n => n.Replace("(Clone)", "").Replace("Left", "").Replace("Right", "").Replace("PowerUp", "");
        Assert.Equal(lanes, string.Join(" ", Lanes().Select(l => kind(l.name)).Distinct().OrderBy(n => n)));
        Assert.Equal(powerUps, string.Join(" ", EngineHost.AllObjects().Where(go => go.CompareTag("PowerUp") && go.activeInHierarchy)
            .Select(go => kind(go.name)).Distinct().OrderBy(n => n)));
    }

    [Theory]
    [InlineData(8, 15, "TripleRoad TripleRoad", "Collect 15 Gems  (15/15)", "2 Tripple Lane Roads  (2/2)")]
    [InlineData(11, 0, "TrainTrack PoliceLane TrainTrack PoliceLane TrainTrack", "Cross 3 Train Tracks  (3/3)", "Cross 2 Police Lane Roads  (2/2)")]
    public void CrossingsCompleteTasks(int level, int gems, string layout, string task1, string task2)
    {
        Play(level);
        for (int i = 0; i < gems; i++)
            Put("Gem", Player.position);
        Run("wait 0.1");
        // The lanes are laid from z -2 onwards, each one starting where the previous one's
        // numberOfLanes ends. The player starts at z -3 and hops once for every row up to the end
        // of the layout.
        Player.position = new Vector3(0, 0.8f, -3);
        float z = -2;
        foreach (string lane in layout.Split(' '))
            z += Put(lane, new Vector3(0, 0, z)).GetComponent<Lanes>().numberOfLanes;
        for (float hop = -3; hop < z; hop++)
            Run("key I");
        Put("Car", Player.position);
        Run("wait 2.1");
        Assert.Equal("COMPLETED", Seen("StatusText"));
        Assert.Equal(level + 1, State.playerLevel);
        Assert.Equal(level == 11 ? 3 : 0, State.trainsCrossed);
        // Level 8's completion shows the new-item card ("CHARACTER 3") in place of the task rows.
        // Level 11's shows both tasks met, and only its layout crosses the three train tracks.
        bool card = level <= 10;
        Assert.Equal(card ? null : task1, Seen("Task1"));
        Assert.Equal(card ? null : task2, Seen("Task2"));
        Assert.Equal(card ? "CHARACTER 3" : null, Seen("NewItemTitle"));
    }

    [Theory]
    [InlineData("Road")]
    [InlineData("PoliceLane")]
    [InlineData("TrainTrack")]
    [InlineData("HoverboardLaneLeft")]
    public void TrafficCrossesThenReturnsToPool(string lane)
    {
        Play();
        Put(lane, new Vector3(0, 0, 60));
        Transform mover = null;
        // Polls every 0.01 s for up to 15 s until a vehicle or board is active on the row at z 60.
        for (int i = 0; i < 1500 && mover == null; i++)
        {
            Run("wait 0.01");
            mover = EngineHost.AllObjects().FirstOrDefault(go => go.activeInHierarchy && Mathf.Abs(go.transform.position.z - 60) < 0.5f
                && (go.GetComponent<VehicleMovement>() != null || go.GetComponent<PlankMovement>() != null))?.transform;
        }
        float x = 0;
        // Follows that mover for up to 30 s and keeps its last local x before it is switched off.
        // That x must be past 35.5, so it is pooled only after crossing.
        for (int i = 0; i < 3000 && mover.gameObject.activeSelf; i++)
        {
            x = mover.localPosition.x;
            Run("wait 0.01");
        }
        Assert.False(mover.gameObject.activeSelf);
        Assert.InRange(x, 35.5f, 100f);
    }

    [Fact]
    public void PauseTimeStopsTraffic()
    {
        Play();
        Put("Road", new Vector3(0, 0, 60));
        Put("HoverboardLaneLeft", new Vector3(0, 0, 61));
        Run("wait 10.5");
        Transform[] movers = EngineHost.AllObjects().Where(go => go.activeInHierarchy && go.transform.position.z > 59.5f
            && (go.GetComponent<VehicleMovement>() != null || go.GetComponent<PlankMovement>() != null)).Select(go => go.transform).ToArray();
        // After 10.5 s both rows, z 60 and z 61, have movers, which proves the sample holds
        // traffic from both lanes.
        Assert.Equal(2, movers.Select(m => Math.Round(m.position.z)).Distinct().Count());
        Put("PauseTimePowerUp", Player.position);
        Run("wait 0.1");
        float[] before = movers.Select(m => m.position.x).ToArray();
        Run("wait 1");
        // While pause time is active, not one mover's x changes over the second. Seven seconds
        // later every mover has moved again.
        Assert.Equal(before, movers.Select(m => m.position.x).ToArray());
        Run("wait 7");
        Assert.All(movers.Zip(before), p => Assert.NotEqual(p.Second, p.First.position.x));
    }
}
