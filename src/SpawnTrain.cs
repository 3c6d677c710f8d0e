/*
 * Drives a train lane. At Start it chooses the entry side, either as a coin flip or from leftSp,
 * and turns the road arrow to match. It then pools two inactive vehicles and schedules
 * SpawnRandomVehicles seven to ten seconds later. That method starts the Spawn coroutine only
 * while the object is active. Unless the player's pauseTime flag is set, Spawn waits half a
 * second, activates the first idle pooled vehicle at the origin and plays the train sound. It then
 * schedules the next call, so each spawn chains to the next.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpawnTrain : MonoBehaviour
{
    [SerializeField]
    private GameObject[] myVehicles;
    [SerializeField]
    private AudioSource trainSound;
    [SerializeField]
    private float zPosition;
    private float minSpawnTime;
    private float maxSpawnTime;
    private List<GameObject> vehicles;
    public GameObject roadArrow;

    private int poolAmount = 2;
    public bool randomSp = true;
    public bool leftSp = true;

    void Start()
    {
        //Spawn point
        if (randomSp)
        {
            // Random.Range(0, 100) returns 0 to 99, so the two branches below each cover exactly
            // fifty values.
            int x = Random.Range(0, 100);
            if( x < 50)
            {
                transform.localPosition = new Vector3(-18, 0, zPosition);
                transform.localRotation = Quaternion.Euler(0, 0, 0);
                roadArrow.transform.localRotation = Quaternion.Euler(0, 0, 0);
            }
            else if( x >= 50)
            {
                transform.localPosition = new Vector3(18, 0, zPosition);
                transform.localRotation = Quaternion.Euler(0, 180, 0);
                roadArrow.transform.localRotation = Quaternion.Euler(0, 180, 0);
            }
        }
        else
        {
            if (leftSp)
            {
                transform.localPosition = new Vector3(-18, 0, zPosition);
                transform.localRotation = Quaternion.Euler(0, 0, 0);
                roadArrow.transform.localRotation = Quaternion.Euler(0, 0, 0);
            }
            else
            {
                transform.localPosition = new Vector3(18, 0, zPosition);
                transform.localRotation = Quaternion.Euler(0, 180, 0);
                roadArrow.transform.localRotation = Quaternion.Euler(0, 180, 0);
            }
        }
        
        //Initialize
        vehicles = new List<GameObject>();


        //Add to pool
        for (int x = 0; x < poolAmount; x++)
        {
            // Each of the two pool entries draws its own prefab, so the two entries can differ.
            GameObject vehicle = Instantiate(myVehicles[Random.Range(0,myVehicles.Length)]);

            vehicle.transform.SetParent(transform);
            vehicle.SetActive(false);
            vehicles.Add(vehicle);
        }
        minSpawnTime = 7;
        maxSpawnTime = 10;

        //Spawn Vehicles
        Invoke("SpawnRandomVehicles", Random.Range(minSpawnTime, maxSpawnTime));
    }
    //Spawn vehicles
    public void SpawnRandomVehicles()
    {
        // If the object is inactive here, no coroutine runs and nothing reschedules, so the spawn
        // cycle stops and does not restart by itself.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(Spawn());
        }
    }

    private IEnumerator Spawn()
    {
        // While paused, the spawn and the sound are skipped, but the reschedule below still runs,
        // so spawning resumes after the pause.
        if (!PlayerMovement.instance.pauseTime) {

            yield return new WaitForSeconds(0.5f);
            //Activate vehicle from pool
            for (int x = 0; x < vehicles.Count; x++)
            {
                if (!vehicles[x].activeInHierarchy)
                {
                    //Set random vehicle
                    vehicles[x].transform.localPosition = Vector3.zero;
                    vehicles[x].transform.localRotation = Quaternion.Euler(0, 0, 0);
                    vehicles[x].SetActive(true);
                    break;
                }
            }
            // The sound plays even when both pooled vehicles are already active and none was
            // activated.
            trainSound.Play();
        }
        // This gives the paused path a yield of its own before the next call is scheduled.
        yield return null;
        //Set spanw time
        Invoke("SpawnRandomVehicles", Random.Range(minSpawnTime, maxSpawnTime));
    }
}
