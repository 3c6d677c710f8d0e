/*
 * Spins its transform by axisSpeed degrees per second, using real time when useUnscaledTime is
 * set.
 */
using UnityEngine;

public class Rotator : MonoBehaviour
{
    public Vector3 axisSpeed;
    public bool useUnscaledTime = false;

    void Update()
    {
        if (!useUnscaledTime)
        {
            transform.Rotate(axisSpeed * Time.deltaTime);
        }
        else
        {
            transform.Rotate(axisSpeed * Time.unscaledDeltaTime);
        }
    }
}
