/*
 * Deactivates its GameObject one second after Destroy is called.
 */
using UnityEngine;

public class Lanes : MonoBehaviour {

    public int numberOfLanes;

    public void Destroy()
    {
        // Deactivate is found by name; renaming it breaks this.
        Invoke("Deactivate", 1);
    }

    private void Deactivate()
    {
        gameObject.SetActive(false);
    }
}
