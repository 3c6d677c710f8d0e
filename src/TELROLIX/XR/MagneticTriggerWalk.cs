/*
 * On each Cardboard magnet click, chooses a PlayerMovement move from the head's yaw, then clears
 * the click so one press acts once.
 */
using UnityEngine;

namespace TELROLIX.XR
{
    public class MagneticTriggerWalk : MonoBehaviour
    {

        public GameObject head;
        public bool magnetDetectionEnabled = true;

        void Start()
        {
            CardboardMagnetSensor.SetEnabled(magnetDetectionEnabled);
        }

        void Update()
        {

            // Don't do anything when the detection is disabled
            if (!magnetDetectionEnabled) return;

            // We use the ckeck as often as we need during the frame.
            if (CardboardMagnetSensor.CheckIfWasClicked())
            {
                // A yaw within 45 degrees either side of the start direction moves forward. Exact
                // boundary angles such as 0, 45 and 315 match no branch.
                if ((head.transform.eulerAngles.y > 0f && head.transform.eulerAngles.y < 45f) ||
                 (head.transform.eulerAngles.y > 315f && head.transform.eulerAngles.y < 360f))
                {
                    PlayerMovement.instance.MoveForward();
                }
                // 225 to 315 moves left and 45 to 135 moves right, so a yaw of 300 gives MoveLeft.
                // 135 to 225, facing backward, triggers nothing.
                if (head.transform.eulerAngles.y > 225f)
                {
                    if (head.transform.eulerAngles.y < 315f)
                    {
                        PlayerMovement.instance.MoveLeft();
                    }
                }
                if (head.transform.eulerAngles.y > 45f)
                {
                    if (head.transform.eulerAngles.y < 135f)
                    {
                        PlayerMovement.instance.MoveRight();
                    }
                }
                CardboardMagnetSensor.ResetClick();
            }
        }
    }
}
