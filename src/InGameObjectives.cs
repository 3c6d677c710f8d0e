/*
 * Counts the current run's progress on each task and flags a task once the player's level target
 * is met. Each Add method first bumps its counter, then Check compares the counter with the
 * matching field of the GameObjectives entry for the saved player level. Check only ever sets
 * flags to true, so a finished task stays finished when the counter keeps rising.
 */
using UnityEngine;
using TELROLIX.Data;

/// <summary>
/// This run's task counts. objectivesCompleted slots: 0 gems, 1 hops, 2 hoverboard lanes,
/// 3 train tracks, 4 triple-lane roads, 5 police lanes.
/// </summary>
public class InGameObjectives : MonoBehaviour
{
    public static InGameObjectives instance;
    public int coinsCollected, forwardHops, riversCrossed, tracksCrossed, lane3RoadCrossed, fastLaneRoadCrossed;
    public bool[] objectivesCompleted = new bool[6];

    void Awake()
    {
        instance = this;
    }

    GameObjectives Current()
    {
        // Level 1 reads entry 0. A playerLevel below 1 or above the array's length throws
        // IndexOutOfRangeException.
        return Objectives.instance.objectives[SaveManager.Instance.state.playerLevel - 1];
    }

    // A slot is set once this level's non-zero target is reached.
    void Check(int slot, int count, int target)
    {
        // With target 0 the slot is never set. With target 10, the tenth call sets it.
        if (target != 0 && count >= target)
            objectivesCompleted[slot] = true;
    }

    public void AddCoins(int n)
    {
        coinsCollected += n;
        // Adds n at once, so a count can jump past the target; the >= still catches that.
        Check(0, coinsCollected, Current().collectCoins);
    }

    public void AddForwardHops()
    {
        forwardHops++;
        Check(1, forwardHops, Current().forwardHops);
    }

    public void AddRiversCrossed()
    {
        riversCrossed++;
        Check(2, riversCrossed, Current().crossRivers);
    }

    public void AddTracksCrossed()
    {
        tracksCrossed++;
        Check(3, tracksCrossed, Current().crossTrainTracks);
    }

    public void Add3LaneRoadCrossed()
    {
        lane3RoadCrossed++;
        Check(4, lane3RoadCrossed, Current().cross3LaneRoads);
    }

    public void AddFastLaneRoad()
    {
        fastLaneRoadCrossed++;
        Check(5, fastLaneRoadCrossed, Current().crossFastLaneRoads);
    }
}
