/*
 * Spawns road vehicles from one lane end. At Start it may randomly choose the left or right end
 * and turn the road arrow to match. It picks one prefab, gated by the saved player level, and one
 * speed between 1 and 2.5, then pools eight inactive copies. SpawnRandomVehicles then runs every
 * eight to ten seconds through Invoke. Unless the player's pauseTime flag is set, it activates the
 * first idle vehicle at the origin and pushes the shared speed (optional) and onTime into its
 * VehicleMovement.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnVehicles : MonoBehaviour
{
    [SerializeField]
    private GameObject[] myVehicles;
    [SerializeField]
    private float zPosition;
    private float minSpawnTime;
    private float maxSpawnTime;
    //Vehicle speed
    private float speedSelect;
    public GameObject roadArrow;
    private List<GameObject> vehicles;
    private int poolAmount = 8;

    public bool randomSpawnPt = true;
    public int minSpeed = 3;
    public int maxSpeed = 5;
    public float onTime = 10;
    public bool setVehicleSpeed = true;
    void Start()
    {
        //Spawn point
        if (randomSpawnPt)
        {
            // 0 to 99 splits evenly between the two sides. If randomSpawnPt is false, the spawner
            // keeps its placement from the scene.
            int x = Random.Range(0, 100);
            if (x < 50)
            {
                transform.localPosition = new Vector3(-18, 0, zPosition);
                transform.localRotation = Quaternion.Euler(0, 0, 0);
                roadArrow.transform.localRotation = Quaternion.Euler(0, 0, 0);
            }
            else if (x >= 50)
            {
                transform.localPosition = new Vector3(18, 0, zPosition);
                transform.localRotation = Quaternion.Euler(0, 180, 0);
                roadArrow.transform.localRotation = Quaternion.Euler(0, 180, 0);
            }
        }

        //Initialize
        vehicles = new List<GameObject>();

        int selectVehicleNo = 0;
        // Below level 2, the last prefab in the array is excluded. With four prefabs, a level 1
        // player gets index 0 to 2 and a level 2 player gets 0 to 3.
        if (TELROLIX.Data.SaveManager.Instance.state.playerLevel >= 2)
        {
            selectVehicleNo = Random.Range(0, myVehicles.Length);
        }
        else
        {
            selectVehicleNo = Random.Range(0, myVehicles.Length - 1);
        }

        //Vehicle speed
        speedSelect = Random.Range(1f, 2.5f);

        //Add to pool
        for (int x = 0; x < poolAmount; x++)
        {
            // All eight copies come from the single selected prefab.
            GameObject vehicle = Instantiate(myVehicles[selectVehicleNo]);

            vehicle.transform.SetParent(transform);
            vehicle.SetActive(false);
            vehicles.Add(vehicle);
        }

        minSpawnTime = 8;
        maxSpawnTime = 10;

        //Spawn Vehicles
        Invoke("SpawnRandomVehicles", Random.Range(minSpawnTime, maxSpawnTime));
    }
    //Spawn vehicles
    public void SpawnRandomVehicles()
    {
        //Activate vehicle from pool
        if (!PlayerMovement.instance.pauseTime)
        {
            for (int x = 0; x < vehicles.Count; x++)
            {
                if (!vehicles[x].activeInHierarchy)
                {
                    //Set random vehicle
                    vehicles[x].transform.localPosition = Vector3.zero;
                    vehicles[x].transform.localRotation = Quaternion.Euler(0, 0, 0);
                    vehicles[x].SetActive(true);

                    // When setVehicleSpeed is false, each vehicle keeps the speed its prefab
                    // already holds.
                    if (setVehicleSpeed)
                    {
                        vehicles[x].GetComponent<VehicleMovement>().speed = speedSelect;
                    }

                    // onTime is copied on every activation, so changes made in the inspector at
                    // runtime reach the next spawned vehicle.
                    vehicles[x].GetComponent<VehicleMovement>().OnTime = onTime;
                    break;
                }
            }
        }
        //Set spanw time
        Invoke("SpawnRandomVehicles", Random.Range(minSpawnTime, maxSpawnTime));
    }
}
