// Stand-in for Unity's player loop: keeps every component, sends the script messages by
// reflection, clones prefabs, destroys at the end of the frame and finds the 2D trigger pairs.
// The host calls Step() once a frame; Clear() drops the whole world.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<Component> all = new List<Component>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static bool stepping;
        public static int frameCount { get; private set; }

        public static void Step()
        {
            stepping = true;
            foreach (var b in Live<MonoBehaviour>())
                if (!b.started) { b.started = true; Call(b, "Start"); }
            // FixedUpdate runs exactly once per frame here, where Unity runs it zero or more times
            // on a fixed timestep.
            Phase("FixedUpdate");
            Triggers();
            Phase("Update");
            Phase("LateUpdate");
            stepping = false;
            Time.time += Time.deltaTime;
            frameCount++;
            foreach (var t in all.OfType<Transform>().ToArray())
                if (t.gameObject.marked && !t.gone && !(t.parent is Transform p && p.gameObject.marked)) Kill(t.gameObject);
            all.RemoveAll(c => c.gone);
            Input.down.Clear();
        }

        public static void Clear()
        {
            foreach (var b in all.OfType<MonoBehaviour>().ToArray())
                if (b.enabledNow) { b.enabledNow = false; Call(b, "OnDisable"); }
            foreach (var c in all) c.gone = c.gameObject.gone = true;
            all.Clear();
            touching.Clear();
            Resources.prefabs.Clear();
            Input.down.Clear();
            Random.Reset();
            frameCount = 0;
            Time.time = 0;
        }

        internal static void Register(Component c)
        {
            c.bornFrame = stepping ? frameCount + 1 : frameCount;
            all.Add(c);
        }

        internal static bool Alive(Component c) => !c.gone && !c.gameObject.marked && c.gameObject.activeInHierarchy;

        internal static IEnumerable<T> Live<T>() where T : Component
        {
            foreach (var c in all.ToArray())
                if (c is T t && Alive(t)) yield return t;
        }

        static void Phase(string message)
        {
            foreach (var b in Live<MonoBehaviour>())
                if (b.started) Call(b, message);
        }

        internal static void Call(MonoBehaviour b, string message, params object[] args)
        {
            var key = (b.GetType(), message);
            if (!methods.TryGetValue(key, out var m))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (var t = key.Item1; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(message, flags);
                methods[key] = m;
            }
            if (m == null) return;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }

        // Awake and OnEnable for what is active in the hierarchy and has not had them, OnDisable
        // for what was enabled and is not active any more; down the tree, in order.
        internal static void Refresh(GameObject g)
        {
            foreach (var c in g.components.ToArray())
            {
                if (!(c is MonoBehaviour b) || b.gone) continue;
                if (g.activeInHierarchy)
                {
                    if (!b.awake) { b.awake = true; Call(b, "Awake"); }
                    if (!b.enabledNow) { b.enabledNow = true; Call(b, "OnEnable"); }
                }
                else if (b.enabledNow) { b.enabledNow = false; Call(b, "OnDisable"); }
            }
            foreach (Transform t in g.transform) Refresh(t.gameObject);
        }

        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Copy(original, null, map);
            copy.name = original.name + " (Clone)";
            foreach (var pair in map)
            {
                if (!(pair.Key is Component c) || c is Transform) continue;
                // Only public fields holding a value type, a string or an engine object are
                // copied; Unity's Instantiate also copies serialized private fields, arrays and
                // lists, which here keep the new instance's own initial values.
                foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    var v = f.GetValue(c);
                    if (v is Object o) f.SetValue(pair.Value, map.TryGetValue(o, out var inClone) ? inClone : o);
                    else if (f.FieldType.IsValueType || v is string) f.SetValue(pair.Value, v);
                }
            }
            Refresh(copy);
            return copy;
        }

        static GameObject Copy(GameObject o, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(o.name) { tag = o.tag, active = o.active };
            map[o] = g;
            map[o.transform] = g.transform;
            g.transform.localPosition = o.transform.localPosition;
            g.transform.localScale = o.transform.localScale;
            g.transform.localRotation = o.transform.localRotation;
            g.transform.SetParent(parent);
            foreach (var c in o.components)
                if (!(c is Transform)) map[c] = g.Attach((Component)Activator.CreateInstance(c.GetType()));
            foreach (Transform t in o.transform) Copy(t.gameObject, g.transform, map);
            return g;
        }

        internal static void Mark(GameObject g)
        {
            g.marked = true;
            foreach (Transform t in g.transform) Mark(t.gameObject);
        }

        static void Kill(GameObject g)
        {
            g.active = false;
            Refresh(g);
            g.transform.SetParent(null);
            Bury(g);
        }

        static void Bury(GameObject g)
        {
            g.gone = true;
            foreach (var c in g.components) c.gone = true;
            foreach (Transform t in g.transform) Bury(t.gameObject);
        }

        static void Triggers()
        {
            // Only circle colliders, overlap-tested by centre distance, count; unlike Unity, no
            // Rigidbody2D or isTrigger flag is needed, layers are ignored, and OnTriggerStay2D is
            // never sent.
            var cols = Live<CircleCollider2D>().Where(c => c.bornFrame <= frameCount).ToArray();
            var at = cols.Select(c => c.transform.position).ToArray();
            var r = cols.Select(c => c.radius * Math.Abs(c.transform.lossyScale.x)).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Length; i++)
                for (int j = i + 1; j < cols.Length; j++)
                {
                    float dx = at[i].x - at[j].x, dy = at[i].y - at[j].y, reach = r[i] + r[j];
                    if (dx * dx + dy * dy < reach * reach) now.Add((cols[i], cols[j]));
                }
            var was = touching;
            touching = now;
            foreach (var p in now) if (!was.Contains(p)) Send(p, "OnTriggerEnter2D");
            foreach (var p in was) if (!now.Contains(p)) Send(p, "OnTriggerExit2D");
        }

        // Whether the two overlapped at the last trigger pass.
        internal static bool Touching(Collider2D a, Collider2D b) => touching.Contains((a, b)) || touching.Contains((b, a));

        // No message goes to, or names, a collider that is marked for destruction or inactive.
        static void Send((Collider2D a, Collider2D b) p, string message)
        {
            foreach (var (self, other) in new[] { (p.a, p.b), (p.b, p.a) })
                foreach (var c in self.gameObject.components.ToArray())
                    if (c is MonoBehaviour b && Alive(self) && Alive(other)) Call(b, message, other);
        }
    }
}
