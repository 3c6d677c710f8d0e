/*
 * Sets up one side of a plank lane. At Start it places and orients the spawner at one end, fills a
 * pool of twenty inactive copies of one randomly chosen plank prefab, and picks one speed for them
 * all. SpawnRandomPlanks then keeps rescheduling itself every two to three seconds through Invoke.
 * Each call reactivates the first idle plank at the spawner's origin with that speed.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnPlank : MonoBehaviour
{
    [SerializeField]
    private GameObject[] planks;
    [SerializeField]
    private float zPosition;

    public bool leftSpawn;

    private float minSpawnTime;
    private float maxSpawnTime;

    private float speedSelect;

    private List<GameObject> plankPool;
    private int poolAmount = 20;
    
    void Start()
    {
        //Spawn point
        if (leftSpawn)
        {
            // The left spawner sits at x = -18 with no yaw. The right one sits at x = 18 with a
            // 180° yaw, so the local frame its planks are reset into points the opposite way.
            transform.localPosition = new Vector3(-18, 0, zPosition);
            transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
        else
        {
            transform.localPosition = new Vector3(18, 0, zPosition);
            transform.localRotation = Quaternion.Euler(0, 180, 0);
        }

        //Initialize
        plankPool = new List<GameObject>();

        // The int overload of Random.Range excludes the upper bound, so this picks an index from 0
        // to Length - 1. It is drawn once, so every pooled plank uses the same prefab.
        int selectPlankNo = Random.Range(0, planks.Length);

        //Plank speed
        speedSelect = Random.Range(1f, 1.5f);

        //Add to pool
        for (int x = 0; x < poolAmount; x++)
        {
            GameObject plank = Instantiate(planks[selectPlankNo]);

            plank.transform.SetParent(transform);
            plank.SetActive(false);
            plankPool.Add(plank);
        }
        minSpawnTime = 2;
        maxSpawnTime = 3;

        //Spawn Plank
        Invoke("SpawnRandomPlanks", Random.Range(minSpawnTime, maxSpawnTime));
    }
    //Spawn planks
    public void SpawnRandomPlanks()
    {
        for(int x = 0; x < plankPool.Count; x++)
        {
            // If all twenty planks are active, this tick spawns nothing, but the next call is
            // still scheduled below.
            if (!plankPool[x].activeInHierarchy)
            {
                plankPool[x].transform.localPosition = Vector3.zero;
                plankPool[x].transform.localRotation = Quaternion.Euler(0, 0, 0);
                plankPool[x].SetActive(true);
                plankPool[x].GetComponent<PlankMovement>().speed = speedSelect;
                break;
            }
        }
        // Rescheduling by name keeps the spawn cycle running for as long as this component lives.
        Invoke("SpawnRandomPlanks", Random.Range(minSpawnTime, maxSpawnTime));
    }
}
