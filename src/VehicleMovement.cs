using UnityEngine;

/// <summary>
/// Moves a pooled vehicle (or train) along its local right and sends it back to its pool
/// OnTime seconds after it was enabled.
/// </summary>
public class VehicleMovement : MonoBehaviour
{
    // Units per second per speed point: at speed 1 a vehicle crosses the 36-unit road in 9 s.
    const float SpeedFactor = 4f;

    public float speed = 1;
    public float OnTime = 10;
    float timer;

    void OnEnable()
    {
        timer = 0;
    }

    void Update()
    {
        if (!PlayerMovement.instance.pauseTime)
            transform.Translate(Vector3.right * speed * SpeedFactor * Time.deltaTime);

        // OnTime is read here, since the spawner sets it just after enabling.
        timer += Time.deltaTime;
        if (timer >= OnTime)
            gameObject.SetActive(false);
    }
}
