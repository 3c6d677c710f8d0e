using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// Small helpers the scene builders share: they play the part of the engine's scene files.
static class Kit
{
    public static GameObject Obj(string name, Transform parent = null, Vector3 position = default(Vector3))
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent, false);
        go.transform.localPosition = position;
        return go;
    }

    public static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    public static Text NewText(string name, Transform parent, string text = "")
    {
        Text t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    public static Image NewImage(string name, Transform parent)
    {
        return Add<Image>(name, parent);
    }

    public static Button NewButton(string name, Transform parent, UnityAction onClick)
    {
        return Bind(Obj(name, parent), onClick);
    }

    // A button on the object, its onClick bound to the handler the scene's inspector binds.
    public static Button Bind(GameObject go, UnityAction onClick)
    {
        Button button = go.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    // The overlay drawn over each button: while it shows, it takes the touch.
    public static readonly Dictionary<GameObject, GameObject> Overlays = new Dictionary<GameObject, GameObject>();

    // Sets an inspector value, private [SerializeField] fields too.
    public static void Set(object target, string field, object value)
    {
        FieldInfo f = null;
        for (Type t = target.GetType(); f == null && t != null; t = t.BaseType)
            f = t.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        if (f == null)
            throw new ArgumentException(target.GetType().Name + " has no field " + field);
        f.SetValue(target, value);
    }
}
