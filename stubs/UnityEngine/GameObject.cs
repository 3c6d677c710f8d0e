// Stand-in for the game engine: GameObject, a named, tagged holder of components with an active flag.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool dying, kept;
        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws when a tag not defined in its
        /// Tag Manager is set.
        /// </summary>
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; }
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        // Joins the current scene, active.
        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            EngineHost.objects.Add(this);
            transform = (Transform)Attach(typeof(Transform));
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value || destroyed)
                return;
            activeSelf = value;
            EngineHost.Refresh(this);
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Attach(typeof(T));
            EngineHost.Refresh(this);
            return c;
        }

        // Adds a component without waking it.
        internal Component Attach(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b)
                EngineHost.behaviours.Add(b);
            if (c is Collider col)
                EngineHost.colliders.Add(col);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t && !c.destroyed)
                    return t;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
                if (c is T t)
                    found.Add(t);
            return found.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            // This walk also searches inactive objects, while Unity's GetComponentInParent without
            // includeInactive skips them.
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null)
                    return c;
            }
            return default(T);
        }

        /// <summary>
        /// A tag nobody defined gives null here, unlike Unity, which throws for an undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in EngineHost.objects)
                if (go.tag == tag && !go.destroyed && go.activeInHierarchy)
                    return go;
            return null;
        }

        internal void MarkDying()
        {
            dying = true;
            foreach (Transform child in transform.children)
                child.gameObject.MarkDying();
        }
    }
}
