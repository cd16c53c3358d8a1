// Stand-in for the Unity engine's physics, kept plain: axis-aligned box colliders (rotation ignored),
// Linecast, and trigger/collision enter events when two colliders start to overlap.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal void GetBounds(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.TransformPoint(center);
            Vector3 s = transform.lossyScale;
            Vector3 half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f;
            min = c - half;
            max = c + half;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
    }

    // Unity's built-in layers by name; any other name gets the next free user layer (8 and up) and keeps it.
    public static class LayerMask
    {
        static readonly Dictionary<string, int> s_dicLayers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
        };

        public static int NameToLayer(string layerName)
        {
            int layer;
            if (!s_dicLayers.TryGetValue(layerName, out layer))
            {
                // Unlike Unity, whose NameToLayer returns -1 for a name the project does not
                // define, an unknown name here is added and kept: with the five built-ins in the
                // table, the first new name gets 8 + 5 - 5 = 8 and the next gets 9.
                layer = 8 + s_dicLayers.Count - 5;
                s_dicLayers[layerName] = layer;
            }
            return layer;
        }
    }

    public static class Physics
    {
        internal static readonly HashSet<long> s_setContacts = new HashSet<long>();

        static List<BoxCollider> Colliders()
        {
            List<BoxCollider> lst = new List<BoxCollider>();
            foreach (GameObject go in Engine.s_lstObjects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.m_lstComponents)
                {
                    BoxCollider box = c as BoxCollider;
                    if (box != null && box.enabled) lst.Add(box);
                }
            }
            return lst;
        }

        // The nearest collider that the segment enters; one that holds the start point is skipped.
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            Vector3 d = end - start;
            float best = float.MaxValue;
            foreach (BoxCollider box in Colliders())
            {
                if (box.gameObject.layer == 2) continue;
                Vector3 min, max;
                box.GetBounds(out min, out max);
                if (Inside(start, min, max)) continue;
                float t;
                if (SegmentEnters(start, d, min, max, out t) && t < best)
                {
                    best = t;
                    hitInfo.collider = box;
                    hitInfo.point = start + d * t;
                }
            }
            return hitInfo.collider != null;
        }

        static bool Inside(Vector3 p, Vector3 min, Vector3 max)
        {
            return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
        }

        static bool SegmentEnters(Vector3 s, Vector3 d, Vector3 min, Vector3 max, out float tEnter)
        {
            tEnter = 0f;
            float tExit = 1f;
            float[] so = { s.x, s.y, s.z }, dd = { d.x, d.y, d.z }, mn = { min.x, min.y, min.z }, mx = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dd[i]) < 1e-9f)
                {
                    if (so[i] < mn[i] || so[i] > mx[i]) return false;
                    continue;
                }
                float t1 = (mn[i] - so[i]) / dd[i], t2 = (mx[i] - so[i]) / dd[i];
                tEnter = Math.Max(tEnter, Math.Min(t1, t2));
                tExit = Math.Min(tExit, Math.Max(t1, t2));
                if (tEnter > tExit) return false;
            }
            return true;
        }

        // One physics step: pairs that have just begun to overlap get their enter events.
        internal static void Step()
        {
            List<BoxCollider> lst = Colliders();
            Vector3[] mins = new Vector3[lst.Count], maxs = new Vector3[lst.Count];
            for (int i = 0; i < lst.Count; i++) lst[i].GetBounds(out mins[i], out maxs[i]);
            HashSet<long> now = new HashSet<long>();
            List<int[]> entered = new List<int[]>();
            // Any two enabled colliders on different active objects can get enter events here,
            // while Unity sends trigger and collision messages only when at least one of the pair
            // has a Rigidbody.
            for (int i = 0; i < lst.Count; i++)
            {
                for (int j = i + 1; j < lst.Count; j++)
                {
                    if (lst[i].gameObject == lst[j].gameObject) continue;
                    if (mins[i].x >= maxs[j].x || mins[j].x >= maxs[i].x || mins[i].y >= maxs[j].y || mins[j].y >= maxs[i].y ||
                        mins[i].z >= maxs[j].z || mins[j].z >= maxs[i].z) continue;
                    long key = ((long)lst[i].GetInstanceID() << 32) | (uint)lst[j].GetInstanceID();
                    now.Add(key);
                    if (!s_setContacts.Contains(key)) entered.Add(new int[] { i, j });
                }
            }
            s_setContacts.Clear();
            s_setContacts.UnionWith(now);
            foreach (int[] pair in entered)
            {
                BoxCollider a = lst[pair[0]], b = lst[pair[1]];
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a, "OnTriggerEnter", b);
                    Send(b, "OnTriggerEnter", a);
                }
                else
                {
                    // Unity reports points where the shapes touch, but this stub gives a single
                    // point at the centre of the box the two bounds share.
                    Vector3 point = (Max(mins[pair[0]], mins[pair[1]]) + Min(maxs[pair[0]], maxs[pair[1]])) * 0.5f;
                    Send(a, "OnCollisionEnter", new Collision { collider = b, contacts = new ContactPoint[] { new ContactPoint { point = point } } });
                    Send(b, "OnCollisionEnter", new Collision { collider = a, contacts = new ContactPoint[] { new ContactPoint { point = point } } });
                }
            }
        }

        static void Send(Collider to, string message, object arg)
        {
            if (to.m_bDestroyed || !to.gameObject.activeInHierarchy) return;
            Engine.SendMessage(to.gameObject, message, arg);
        }

        static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z)); }
        static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z)); }
    }
}
