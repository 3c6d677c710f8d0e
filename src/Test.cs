/*
 * Shows the device's acceleration on each axis in three UI texts every frame, rounded to at least
 * two digits, so 0.6 reads 01.
 */
using UnityEngine;
using UnityEngine.UI;

public class Test : MonoBehaviour
{
    public Text xText;
    public Text yText;
    public Text zText;

    // Update is called once per frame
    void Update()
    {
        xText.text = Input.acceleration.x.ToString("00");
        yText.text = Input.acceleration.y.ToString("00");
        zText.text = Input.acceleration.z.ToString("00");
    }
}
