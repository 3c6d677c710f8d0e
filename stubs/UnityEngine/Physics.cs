// Stand-in for the game engine: colliders as boxes and the per-frame trigger check (no forces).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        // The nearest Rigidbody on this object or a parent.
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        internal virtual void WorldBox(out Vector3 min, out Vector3 max) { min = max = transform.position; }

        static List<(Collider, Collider)> touching = new List<(Collider, Collider)>();

        internal static void ResetTriggers() { touching.Clear(); }

        // Boxes of Rigidbody colliders against all others; OnTriggerEnter/Exit to both objects on a change.
        internal static void CheckTriggers()
        {
            List<Collider> live = EngineHost.colliders.FindAll(c => !c.Dying && c.enabled && c.gameObject.activeInHierarchy);
            int n = live.Count;
            Vector3[] min = new Vector3[n], max = new Vector3[n];
            Rigidbody[] body = new Rigidbody[n];
            for (int i = 0; i < n; i++)
            {
                live[i].WorldBox(out min[i], out max[i]);
                body[i] = live[i].attachedRigidbody;
            }
            List<(Collider, Collider)> now = new List<(Collider, Collider)>();
            HashSet<(Collider, Collider)> seen = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < n; i++)
                for (int j = 0; body[i] != null && j < n; j++)
                    if (j != i && body[j] != body[i] && min[i].x < max[j].x && min[j].x < max[i].x
                        && min[i].y < max[j].y && min[j].y < max[i].y && min[i].z < max[j].z && min[j].z < max[i].z)
                    {
                        var pair = live[i].id < live[j].id ? (live[i], live[j]) : (live[j], live[i]);
                        if (seen.Add(pair))
                            now.Add(pair);
                    }
            HashSet<(Collider, Collider)> before = new HashSet<(Collider, Collider)>(touching);
            List<(Collider, Collider)> old = touching;
            touching = now;
            // As in the engine, a collider switched off or removed leaves its pairs without an exit.
            HashSet<Collider> on = new HashSet<Collider>(live);
            foreach (var p in old)
                if (!seen.Contains(p) && on.Contains(p.Item1) && on.Contains(p.Item2))
                    Send(p, "OnTriggerExit");
            foreach (var p in now)
                if (!before.Contains(p))
                    Send(p, "OnTriggerEnter");
        }

        static void Send((Collider a, Collider b) p, string message)
        {
            EngineHost.SendToObject(p.a.gameObject, message, p.b);
            EngineHost.SendToObject(p.b.gameObject, message, p.a);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        // The axis-aligned bounds of the rotated, scaled box.
        internal override void WorldBox(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.TransformPoint(center);
            Vector3 h = Vector3.Scale(size, transform.lossyScale) * 0.5f;
            Quaternion r = transform.rotation;
            Vector3 ex = Abs(r * new Vector3(h.x, 0, 0)) + Abs(r * new Vector3(0, h.y, 0)) + Abs(r * new Vector3(0, 0, h.z));
            min = c - ex;
            max = c + ex;
        }

        static Vector3 Abs(Vector3 v) { return new Vector3(System.Math.Abs(v.x), System.Math.Abs(v.y), System.Math.Abs(v.z)); }
    }

    public class Rigidbody : Component
    {
        internal static readonly List<Rigidbody> moved = new List<Rigidbody>();
        Vector3 target;

        // Moves at the frame's physics step, as in the engine: a later call in the frame replaces the target.
        public void MovePosition(Vector3 position)
        {
            if (!moved.Contains(this))
                moved.Add(this);
            target = position;
        }

        internal static void Simulate()
        {
            foreach (Rigidbody b in moved)
                if (!b.destroyed)
                    b.transform.position = b.target;
            moved.Clear();
        }
    }
}
