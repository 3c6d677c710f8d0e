using UnityEngine;

/// <summary>
/// A hoverboard crossing the water: carries the player standing on it and goes back to its pool
/// past the far side.
/// </summary>
public class PlankMovement : MonoBehaviour
{
    // Units per second per speed point: SpawnPlank's 1 to 1.5, a board every 2 to 3 s, leaves 4 units
    // or more from board to board, so boards 3 long never overlap.
    const float SpeedFactor = 2f;

    public float speed = 1;

    void Update()
    {
        if (!PlayerMovement.instance.pauseTime)
            transform.Translate(Vector3.right * speed * SpeedFactor * Time.deltaTime);

        // The spawner sits 18 units off the middle, so 36 is the far side.
        if (transform.localPosition.x > 36)
        {
            // A player still aboard (dead, e.g. when time ran out) is left behind, not hidden.
            if (PlayerMovement.instance.transform.parent == transform)
                PlayerMovement.instance.transform.SetParent(null);
            gameObject.SetActive(false);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
            other.transform.SetParent(transform);
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player") && other.transform.parent == transform)
            other.transform.SetParent(null);
    }
}
