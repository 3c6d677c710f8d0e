using UnityEngine;

/// <summary>
/// Pulses the scale around its starting scale while enabled.
/// </summary>
public class Pulsate : MonoBehaviour
{
    public float speed = 5f;
    public float amount = 0.1f;
    Vector3 startScale;

    void Start()
    {
        startScale = transform.localScale;
    }

    void Update()
    {
        transform.localScale = startScale * (1f + Mathf.Sin(Time.time * speed) * amount);
    }
}
