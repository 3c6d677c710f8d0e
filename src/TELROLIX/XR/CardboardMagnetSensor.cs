using UnityEngine;

namespace TELROLIX.XR
{
    /// <summary>
    /// Detects a pull of the headset's magnet: a sudden jump of the magnetometer's field strength
    /// above a baseline that starts at the first reading and follows the field slowly.
    /// </summary>
    public static class CardboardMagnetSensor
    {
        // Earth's field is about 50; a pulled magnet gives 200 or more.
        const float threshold = 100f;
        const float follow = 0.1f;

        static bool detecting;
        static bool clicked;
        static float baseline;
        static int lastFrame = -1;

        public static void SetEnabled(bool enabled)
        {
            Input.compass.enabled = enabled;
            detecting = enabled;
            lastFrame = -1;
        }

        /// <summary>
        /// Samples once a frame, however often it is called. Stays true until ResetClick.
        /// </summary>
        public static bool CheckIfWasClicked()
        {
            if (detecting && Time.frameCount != lastFrame)
            {
                bool first = lastFrame == -1;
                lastFrame = Time.frameCount;
                float strength = Input.compass.rawVector.magnitude;
                if (first)
                    baseline = strength;
                else if (strength - baseline > threshold)
                {
                    clicked = true;
                    // A magnet held down is one click.
                    baseline = strength;
                }
                else if (strength < baseline)
                    baseline = strength;
                else
                    baseline += (strength - baseline) * follow;
            }
            return clicked;
        }

        public static void ResetClick()
        {
            clicked = false;
        }
    }
}
