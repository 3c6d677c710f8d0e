using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using TELROLIX;
using Save = TELROLIX.Data.SaveState;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test: its own PlayerPrefs folder, a fresh engine and the printed lines captured.
public abstract class Host : IDisposable
{
    readonly StringWriter printed = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly string dir = Path.Combine(Path.GetTempPath(), "lanehop-" + Guid.NewGuid().ToString("N"));

    protected Host()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dir);
        Console.SetOut(printed);
        EngineHost.Reset();
        UnityEngine.Random.InitState(7);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        if (Directory.Exists(dir))
            Directory.Delete(dir, true);
        // A component's fault is printed as an error; only the refused scene of PlayScene is expected.
        Assert.DoesNotMatch(@"\[Error\] (?!Scene with build index 5 )", Printed);
    }

    // Boots a scene as the program does, after writing the save (and the gyro view) it should find.
    protected static void Load(int scene, Action<Save> save = null, bool gyro = false)
    {
        if (save != null)
        {
            Save s = new Save();
            save(s);
            PlayerPrefs.SetString("save", SaveHelper.Serialize(s));
        }
        if (gyro)
            PlayerPrefs.SetString("xr", SaveHelper.Serialize(new TELROLIX.XR.SaveState { vrModeOn = false }));
        Scenes.RegisterAll();
        EngineHost.LoadScene(scene);
        Run("wait 0.3");
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
            Commands.Execute(line);
    }

    // The text a user sees on that object, null when it is hidden.
    protected static string Seen(string name)
    {
        GameObject go = EngineHost.Find(name);
        Text t = go.GetComponent<Text>();
        return go.activeInHierarchy && t.enabled ? t.text : null;
    }

    protected static Transform Player { get { return PlayerMovement.instance.transform; } }

    // A copy of a scene template (lane, vehicle, pickup) put into the world.
    protected static GameObject Put(string template, Vector3 at)
    {
        GameObject go = UnityEngine.Object.Instantiate(EngineHost.Find(template));
        go.transform.position = at;
        return go;
    }

    // A game at that level, ready to play (the scene fades in for 1 s).
    protected static void Play(int level = 1, Action<Save> save = null, int scene = 1, bool gyro = true)
    {
        Load(scene, s => { s.playerLevel = level; save?.Invoke(s); }, gyro);
        Run("wait 0.8");
    }

    protected static void At(float x, float z)
    {
        Assert.Equal(x, Player.position.x, 3);
        Assert.Equal(z, Player.position.z, 3);
    }

    protected static bool Dead { get { return PlayerMovement.instance.dead; } }

    // The lanes laid by the world, nearest first.
    protected static Transform[] Lanes()
    {
        Transform world = EngineHost.Find("World").transform;
        return Enumerable.Range(0, world.childCount).Select(world.GetChild).OrderBy(t => t.position.z).ToArray();
    }

    protected static bool Shown(string name) { return EngineHost.Find(name).activeInHierarchy; }
    protected static Save State { get { return TELROLIX.Data.SaveManager.Instance.state; } }
    protected static int SceneIndex { get { return EngineHost.ActiveSceneIndex; } }
    protected string Printed { get { return printed.ToString(); } }

    // What `show` prints on the line of that label.
    protected string Shows(string label)
    {
        Run("show");
        return Printed.Split('\n').Last(l => l.StartsWith(label + ": ")).Substring(label.Length + 2).Trim();
    }
    protected string Dir { get { return dir; } }
}
