/*
 * Reads controller buttons and sticks. Each enum value is an index into the matching array, so the
 * arrays must follow the enums' order.
 */
using UnityEngine;

namespace TELROLIX.XR
{
    /// <summary>
    /// Gamepad buttons and sticks of a VR headset's controller, over Input.
    /// </summary>
    public static class JoystickInput
    {
        public enum Button { A, X, Y }
        public enum Axis { Horizontal1, Vertical1 }

        /// <summary>
        /// A maps to button 0, X to button 2 and Y to button 3. Button 1 has no mapping.
        /// </summary>
        static readonly KeyCode[] buttonKeys = { KeyCode.JoystickButton0, KeyCode.JoystickButton2, KeyCode.JoystickButton3 };
        /// <summary>
        /// Unity throws if these axis names are not defined in its Input settings.
        /// </summary>
        static readonly string[] axisNames = { "Horizontal", "Vertical" };

        public static bool GetJoystickButtonDown(Button button)
        {
            return Input.GetKeyDown(buttonKeys[(int)button]);
        }

        public static float GetJoystickAxis(Axis axis)
        {
            return Input.GetAxis(axisNames[(int)axis]);
        }
    }
}
