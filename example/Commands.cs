using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.XR;

// One command line of the example: input for the next frames, the screen's size, a UI button, or a look at the screen.
public static class Commands
{
    // The magnetometer's field with the headset's magnet at rest, and the field while it is pulled.
    public static readonly Vector3 RestField = new Vector3(0, 50, 0), PulledField = new Vector3(0, 400, 0);

    const string Usage = "commands: wait SECONDS | key KEYCODE | swipe up|down|left|right | head YAW [PITCH] | "
        + "axis NAME VALUE | accel X Y Z | magnet | screen WIDTH HEIGHT | click BUTTON | show";

    public static void Execute(string line)
    {
        string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            if (!Run(w))
                Console.WriteLine(Usage);
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException)
        {
            Console.WriteLine(Usage);
        }
    }

    static bool Run(string[] w)
    {
        int n = w.Length;
        switch (n > 0 ? w[0] : "")
        {
            case "wait" when n == 2:
                EngineHost.RunSeconds(F(w[1]));
                return true;
            case "key" when n == 2:
                EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
                break;
            case "swipe" when n == 2:
                Swipe(w[1]);
                return true;
            case "head" when n == 2 || n == 3:
                EngineHost.SetHeadRotation(Quaternion.Euler(n == 3 ? F(w[2]) : 0f, F(w[1]), 0f));
                break;
            case "axis" when n == 3:
                EngineHost.SetAxis(w[1], F(w[2]));
                break;
            case "accel" when n == 4:
                EngineHost.SetAcceleration(new Vector3(F(w[1]), F(w[2]), F(w[3])));
                break;
            case "magnet" when n == 1:
                EngineHost.SetCompassRawVector(PulledField);
                EngineHost.Frame();
                EngineHost.Frame();
                EngineHost.SetCompassRawVector(RestField);
                break;
            case "screen" when n == 3:
                EngineHost.SetScreenSize(int.Parse(w[1]), int.Parse(w[2]));
                return true;
            case "click" when n == 2:
                EngineHost.Frame(() => Click(w[1]));
                return true;
            case "show" when n == 1:
                Show();
                return true;
            default:
                return false;
        }
        EngineHost.Frame();
        return true;
    }

    static float F(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    // A finger drag of 200 px from the screen centre over two frames, then the release.
    static void Swipe(string way)
    {
        float dx = way == "left" ? -200 : way == "right" ? 200 : 0;
        float dy = way == "down" ? -200 : way == "up" ? 200 : 0;
        if (dx == 0 && dy == 0)
            throw new FormatException();
        Vector2 c = new Vector2(Screen.width / 2f, Screen.height / 2f);
        EngineHost.SetMouse(c, true);
        EngineHost.Frame();
        EngineHost.SetMouse(new Vector2(c.x + dx, c.y + dy), true);
        EngineHost.Frame();
        EngineHost.SetMouse(new Vector2(c.x + dx, c.y + dy), false);
        EngineHost.Frame();
    }

    // A press, within a frame after its Starts, of a shown button that no overlay covers: its onClick.
    static void Click(string name)
    {
        GameObject go = EngineHost.Find(name);
        Button button = go != null ? go.GetComponent<Button>() : null;
        if (button == null || !go.activeInHierarchy || (Kit.Overlays.TryGetValue(go, out GameObject overlay) && overlay.activeInHierarchy))
        {
            Console.WriteLine("no active button " + name);
            return;
        }
        try
        {
            button.onClick.Invoke();
        }
        catch (Exception e)
        {
            Debug.LogError(e.GetType().Name + ": " + e.Message + " (" + name + ")");
        }
    }

    // What the screen would show: the scene, every visible text, the UI scaler's match, the XR view
    // and where the player and the XR demo's joystick walker are.
    static void Show()
    {
        Console.WriteLine("scene: " + EngineHost.ActiveSceneIndex + " " + EngineHost.ActiveSceneName);
        foreach (GameObject go in EngineHost.AllObjects())
            if (go.activeInHierarchy)
            {
                foreach (Text t in go.GetComponents<Text>())
                    if (t.enabled)
                        Console.WriteLine(go.name + ": " + t.text);
                CanvasScaler scaler = go.GetComponent<CanvasScaler>();
                if (scaler != null)
                    Console.WriteLine("ui scaler match: " + scaler.matchWidthOrHeight.ToString(CultureInfo.InvariantCulture));
            }
        Console.WriteLine("xr view: " + (XRSettings.enabled ? "on" : "off"));
        Position("player", GameObject.FindGameObjectWithTag("Player"));
        Position("joystick walker", EngineHost.Find("JoystickWalker"));
    }

    static void Position(string label, GameObject go)
    {
        if (go == null)
            return;
        Vector3 p = go.transform.position;
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}: ({1:F2}, {2:F2}, {3:F2})", label, p.x, p.y, p.z));
    }
}
