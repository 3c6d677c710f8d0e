// Stand-in for the game engine: the host's side of input and devices. Each input is for the next frame.
using UnityEngine.XR;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        // GetKeyDown(key) is true during the next frame only.
        public static void PressKey(KeyCode key) { Input.keysDown.Add(key); }

        // Mouse button 0 goes down/up when held differs from the previous frame.
        public static void SetMouse(Vector2 position, bool held)
        {
            Input.mouse = position;
            Input.mouseHeld = held;
        }

        public static void SetAxis(string name, float value) { Input.axes[name] = value; }
        public static void SetAcceleration(Vector3 a) { Input.accel = a; }
        public static void SetCompassRawVector(Vector3 v) { Input.compassState.raw = v; }
        public static void SetHeadRotation(Quaternion q) { InputTracking.head = q; }

        public static void SetScreenSize(int width, int height)
        {
            Screen.w = width;
            Screen.h = height;
        }

        internal static void EndFrameInput()
        {
            Input.keysDown.Clear();
            Input.mouseWasHeld = Input.mouseHeld;
        }

        internal static void ResetPeripherals()
        {
            EndFrameInput();
            Input.mouseHeld = Input.mouseWasHeld = false;
            Input.mouse = Input.accel = Vector3.zero;
            Input.axes.Clear();
            Input.compassState = new Compass();
            InputTracking.head = Quaternion.identity;
            XRSettings.enabled = true;
            SetScreenSize(1920, 1080);
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            Application.targetFrameRate = -1;
            PlayerPrefs.Forget();
            Social.best.Clear();
        }
    }
}
