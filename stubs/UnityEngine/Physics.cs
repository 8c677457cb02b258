// Stand-in for Unity's engine (UnityEngine), which can't be had here: plain physics. Rigidbodies
// move by their velocity each fixed step (no gravity, no collisions resolved); box colliders
// overlap as axis-aligned boxes, and a trigger pair beginning or ending its overlap sends
// OnTriggerEnter / OnTriggerExit to the scripts on each collider's object and on its
// Rigidbody's object.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody>(); } }

        internal virtual void GetBounds(out Vector3 min, out Vector3 max)
        {
            min = max = transform.position;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override void GetBounds(out Vector3 min, out Vector3 max)
        {
            Quaternion rot = transform.rotation;
            Vector3 pos = transform.position;
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
                Vector3 p = pos + rot * (center + new Vector3(corner.x * size.x, corner.y * size.y, corner.z * size.z));
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

        internal static void Step(float dt)
        {
            List<Collider> colliders = new List<Collider>();
            foreach (GameObject go in EngineHost.s_Objects.ToArray())
            {
                if (!go.IsAlive || !go.activeInHierarchy)
                    continue;
                foreach (Component c in go.m_Components)
                {
                    if (c is Rigidbody)
                        go.transform.position += ((Rigidbody)c).velocity * dt;
                    else if (c is Collider && ((Collider)c).enabled)
                        colliders.Add((Collider)c);
                }
            }
            int n = colliders.Count;
            Rigidbody[] bodies = new Rigidbody[n];
            Vector3[] mins = new Vector3[n];
            Vector3[] maxs = new Vector3[n];
            for (int i = 0; i < n; i++)
            {
                bodies[i] = colliders[i].attachedRigidbody;
                colliders[i].GetBounds(out mins[i], out maxs[i]);
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < n; i++)
            {
                if (bodies[i] == null)
                    continue;
                for (int j = 0; j < n; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (i == j || !(a.isTrigger || b.isTrigger) || bodies[j] == bodies[i])
                        continue;
                    if (bodies[j] != null && now.Contains((b, a)))
                        continue;
                    if (mins[i].x <= maxs[j].x && maxs[i].x >= mins[j].x && mins[i].y <= maxs[j].y && maxs[i].y >= mins[j].y
                        && mins[i].z <= maxs[j].z && maxs[i].z >= mins[j].z)
                        now.Add((a, b));
                }
            }
            foreach ((Collider, Collider) pair in now)
                if (!s_Touching.Contains(pair))
                    Notify(pair, "OnTriggerEnter");
            foreach ((Collider, Collider) pair in s_Touching)
                if (!now.Contains(pair) && pair.Item1.IsAlive && pair.Item2.IsAlive
                    && pair.Item1.gameObject.activeInHierarchy && pair.Item2.gameObject.activeInHierarchy)
                    Notify(pair, "OnTriggerExit");
            s_Touching = now;
        }

        static void Notify((Collider, Collider) pair, string message)
        {
            Send(pair.Item1, pair.Item2, message);
            Send(pair.Item2, pair.Item1, message);
        }

        static void Send(Collider self, Collider other, string message)
        {
            if (!self.IsAlive || !self.gameObject.activeInHierarchy)
                return;
            EngineHost.SendTriggerMessage(self.gameObject, message, other);
            Rigidbody body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject)
                EngineHost.SendTriggerMessage(body.gameObject, message, other);
        }
    }
}
