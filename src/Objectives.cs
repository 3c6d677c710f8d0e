using UnityEngine;

/// <summary>
/// The challenge tasks of each player level (index level - 1); the last entry means free play.
/// </summary>
public class Objectives : MonoBehaviour
{
    public static Objectives instance;
    public GameObjectives[] objectives;

    void Awake()
    {
        instance = this;
    }
}

/// <summary>
/// Targets of one level; 0 means the task is not part of it.
/// </summary>
[System.Serializable]
public class GameObjectives
{
    public int collectCoins;
    public int forwardHops;
    public int crossRivers;
    public int crossTrainTracks;
    public int cross3LaneRoads;
    public int crossFastLaneRoads;
}
