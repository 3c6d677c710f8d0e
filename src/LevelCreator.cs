using System.Collections.Generic;
using UnityEngine;
using TELROLIX.Data;

/// <summary>
/// Lays lanes ahead of the player from the lane prefabs, picked by the player's level. Lane k is
/// centred on z = k, the first one at startZ.
/// </summary>
public class LevelCreator : MonoBehaviour
{
    public static LevelCreator instance;

    public Transform player;
    public int lanesAhead = 12;
    public float startZ = 6;

    [Header("Lanes")]
    public GameObject safeLane;
    public GameObject road;
    public GameObject[] hoverboardLanes;
    public GameObject tripleRoad;
    public GameObject trainTrack;
    public GameObject policeLane;

    [Header("Pickups")]
    public GameObject gem;
    // Index i holds the power-up with powerupIndex i + 1.
    public GameObject[] powerUps;

    float nextZ;
    List<GameObject> laid = new List<GameObject>();

    void Awake()
    {
        instance = this;
        nextZ = startZ;
    }

    void Update()
    {
        // Lanes the player left switch themselves off (Lanes.Destroy); they are removed here.
        for (int i = laid.Count - 1; i >= 0; i--)
        {
            if (!laid[i].activeSelf)
            {
                Destroy(laid[i]);
                laid.RemoveAt(i);
            }
        }

        while (nextZ <= player.position.z + lanesAhead)
            LayLane();
    }

    void LayLane()
    {
        int level = SaveManager.Instance.state.playerLevel;
        List<GameObject> choice = new List<GameObject>();
        // Safe lanes come about half the time, so the way ahead always has resting places.
        choice.Add(safeLane);
        choice.Add(safeLane);
        choice.Add(road);
        choice.Add(road);
        if (level >= 4)
            choice.Add(hoverboardLanes[Random.Range(0, hoverboardLanes.Length)]);
        if (level >= 8)
            choice.Add(tripleRoad);
        if (level >= 10)
            choice.Add(trainTrack);
        if (level >= 11)
            choice.Add(policeLane);

        GameObject prefab = choice[Random.Range(0, choice.Count)];
        GameObject lane = Instantiate(prefab);
        lane.transform.position = new Vector3(0, 0, nextZ);
        lane.transform.SetParent(transform);
        laid.Add(lane);
        nextZ += lane.GetComponent<Lanes>().numberOfLanes;

        if (prefab == safeLane)
            AddPickups(lane.transform, level);
    }

    void AddPickups(Transform lane, int level)
    {
        int gemX = Random.Range(-4, 5);
        Place(gem, lane, gemX);

        List<GameObject> allowed = new List<GameObject>();
        if (level >= 3)
            allowed.Add(powerUps[0]);
        if (level >= 6)
            allowed.Add(powerUps[1]);
        if (SaveManager.Instance.state.characterSelected == 1)
            allowed.Add(powerUps[2]);
        if (SaveManager.Instance.state.characterSelected == 2)
            allowed.Add(powerUps[3]);

        // One safe lane in four gets a power-up, beside the gem.
        if (allowed.Count > 0 && Random.Range(0, 4) == 0)
        {
            int x = Random.Range(-4, 4);
            Place(allowed[Random.Range(0, allowed.Count)], lane, x >= gemX ? x + 1 : x);
        }
    }

    void Place(GameObject prefab, Transform lane, int x)
    {
        GameObject go = Instantiate(prefab);
        go.transform.SetParent(lane, false);
        go.transform.localPosition = new Vector3(x, 0.8f, 0);
    }

    public void OnExtraLife()
    {
        // The player may still ride a plank of a lane about to go.
        player.SetParent(null);
        foreach (GameObject lane in laid)
            Destroy(lane);
        laid.Clear();
        nextZ = startZ;
    }
}
