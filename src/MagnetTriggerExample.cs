using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MagnetTriggerExample : MonoBehaviour
{

    public Text text; // Assign this in the inspector

    public bool magnetDetectionEnabled = true;

    private void Start()
    {
        // The sensor is set only here; changing magnetDetectionEnabled later just skips the check
        // in Update.
        TELROLIX.XR.CardboardMagnetSensor.SetEnabled(magnetDetectionEnabled);
    }

    private void Update()
    {

        // Don't do anything when the detection is disabled
        if (!magnetDetectionEnabled) return;

        // We use the ckeck as often as we need during the frame.
        if (TELROLIX.XR.CardboardMagnetSensor.CheckIfWasClicked())
        {
            text.text = "MagnetClick";

            // Cleared after handling so one click is handled once.
            TELROLIX.XR.CardboardMagnetSensor.ResetClick();
        }
    }
}
