// Stand-in for the game engine: the base of every engine object. A destroyed object compares equal to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal readonly int id = ++nextId;
        internal bool destroyed;
        string objectName = "";

        // A component shares its GameObject's name.
        public string name
        {
            get { return this is Component c ? c.gameObject.name : objectName; }
            set { if (this is Component c) c.gameObject.name = value; else objectName = value; }
        }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return id; }
        /// <summary>
        /// Uses the short type name, so an object prints as "Cube (GameObject)", where Unity prints
        /// the full name, "Cube (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        // Destroyed at the end of the frame; from now on it gets no more calls.
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
                go.MarkDying();
            else if (obj is Component c && !(obj is Transform))
                c.dying = true;
            else if (!IsNull(obj))
                obj.destroyed = true;
            if (obj is GameObject || obj is Component)
                EngineHost.toDestroy.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            if (go != null)
                go.transform.root.gameObject.kept = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        // Deep copy of a GameObject hierarchy (or a component's object); references inside the copy point to the copies.
        public static Object Instantiate(Object original)
        {
            GameObject src = original is Component oc ? oc.gameObject : original as GameObject;
            if (src == null)
                return (Object)original.MemberwiseClone();
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = CloneTree(src, null, map);
            copy.name = src.name + "(Clone)";
            copy.transform.localPosition = src.transform.position;
            copy.transform.localRotation = src.transform.rotation;
            copy.transform.localScale = src.transform.lossyScale;
            foreach (KeyValuePair<object, object> p in map)
                if (p.Key is Component from && !(from is Transform))
                    CopyFields(from, p.Value, from.GetType(), map);
            EngineHost.Refresh(copy);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(src.name) { tag = src.tag };
            go.activeSelf = src.activeSelf;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.SetParent(parent, false);
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
                if (!(c is Transform) && !c.dying)
                {
                    Component n = go.Attach(c.GetType());
                    if (c is Behaviour b)
                        ((Behaviour)n).enabledFlag = b.enabledFlag;
                    map[c] = n;
                }
            foreach (Transform child in src.transform.children)
                if (!child.gameObject.dying)
                    CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        // Copies the fields declared below the engine's base classes.
        static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
        {
            // Every instance field is copied, private and [NonSerialized] ones too, while Unity's
            // Instantiate copies only serialized fields and leaves the rest at their initial
            // values.
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null)
                return null;
            if (v is Object)
                return map.TryGetValue(v, out object m) ? m : v;
            Type t = v.GetType();
            if (v is Array a)
            {
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                    n.SetValue(Remap(a.GetValue(i), map), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v)
                    n.Add(Remap(e, map));
                return n;
            }
            if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !(v is Delegate))
            {
                object n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(v, n, t, map);
                return n;
            }
            return v;
        }
    }
}
