using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// One command line of the example: input for the next frames, a UI button or control, or a look at the screen.
public static class Commands
{
    // The magnetometer's field with the headset's magnet at rest, and the field while it is pulled.
    public static readonly Vector3 RestField = new Vector3(0, 50, 0), PulledField = new Vector3(0, 400, 0);

    const string Usage = "commands: wait SECONDS | key KEYCODE | swipe up|down|left|right | head YAW [PITCH] | "
        + "axis NAME VALUE | accel X Y Z | magnet | click OBJECT METHOD [ARG..] | set OBJECT FIELD VALUE | show";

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
            case "click" when n >= 3:
                Click(w);
                return true;
            case "set" when n == 4:
                Set(w);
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

    static GameObject Active(string name)
    {
        GameObject go = EngineHost.Find(name);
        if (go == null || !go.activeInHierarchy)
        {
            Console.WriteLine("no active object " + name);
            return null;
        }
        return go;
    }

    static object To(string s, Type t)
    {
        return t.IsEnum ? Enum.Parse(t, s, true) : Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
    }

    // A button press: the first component of the object with a public method of that name and argument count.
    static void Click(string[] w)
    {
        GameObject go = Active(w[1]);
        if (go == null)
            return;
        foreach (Component c in go.GetComponents<Component>())
            foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (m.Name != w[2] || ps.Length != w.Length - 3)
                    continue;
                object[] args = new object[ps.Length];
                for (int i = 0; i < ps.Length; i++)
                    args[i] = To(w[i + 3], ps[i].ParameterType);
                try
                {
                    m.Invoke(c, args);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
                }
                EngineHost.Frame();
                return;
            }
        Console.WriteLine(w[1] + " has no method " + w[2] + " taking " + (w.Length - 3) + " arguments");
    }

    // A UI control bound to a field, e.g. a toggle group writing MenuManager.playMode.
    static void Set(string[] w)
    {
        GameObject go = Active(w[1]);
        if (go == null)
            return;
        foreach (Component c in go.GetComponents<Component>())
        {
            FieldInfo f = c.GetType().GetField(w[2], BindingFlags.Public | BindingFlags.Instance);
            if (f == null)
                continue;
            f.SetValue(c, To(w[3], f.FieldType));
            EngineHost.Frame();
            return;
        }
        Console.WriteLine(w[1] + " has no field " + w[2]);
    }

    // What the screen would show: the scene, every visible text and where the player is.
    static void Show()
    {
        Console.WriteLine("scene: " + EngineHost.ActiveSceneIndex + " " + EngineHost.ActiveSceneName);
        foreach (GameObject go in EngineHost.AllObjects())
            if (go.activeInHierarchy)
                foreach (Text t in go.GetComponents<Text>())
                    if (t.enabled)
                        Console.WriteLine(go.name + ": " + t.text);
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            Vector3 p = player.transform.position;
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "player: ({0:F2}, {1:F2}, {2:F2})", p.x, p.y, p.z));
        }
    }
}
