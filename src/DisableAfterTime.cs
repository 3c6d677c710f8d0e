/*
 * Deactivates its own GameObject once, time seconds after Start, waiting in scaled time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DisableAfterTime : MonoBehaviour
{
    public float time;


    void Start()
    {
        StartCoroutine(Disable(time));
    }

    IEnumerator Disable(float time)
    {
        yield return new WaitForSeconds(time);
        gameObject.SetActive(false);
    }
}
