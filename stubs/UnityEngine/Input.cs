// Stand-in for the game engine: input, as set by the host (EngineHost) for the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
        JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
        JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13, JoystickButton14,
        JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public class Compass
    {
        internal Vector3 raw;

        public bool enabled { get; set; }
        public Vector3 rawVector { get { return raw; } }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static bool mouseHeld, mouseWasHeld;
        internal static Vector3 mouse, accel;
        internal static Compass compassState = new Compass();

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        // Only the left button (0) exists here.
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseHeld && !mouseWasHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !mouseHeld && mouseWasHeld; }
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static Vector3 mousePosition { get { return mouse; } }

        // No touch screen here: the host swipes with the mouse.
        public static Touch[] touches { get { return new Touch[0]; } }
        public static Vector3 acceleration { get { return accel; } }
        public static Compass compass { get { return compassState; } }

        /// <summary>
        /// An unknown axis name gives 0 here, while Unity throws an ArgumentException for an axis
        /// not set up in its Input Manager.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            float v;
            return axes.TryGetValue(axisName, out v) ? v : 0f;
        }
    }
}
