// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform,
// MonoBehaviour): the members the game's scripts call, driven by Engine's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool gone;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.gone;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Only a GameObject can be cloned or destroyed here; Unity also accepts a component,
        /// cloning its object or removing just that component.
        /// </summary>
        public static Object Instantiate(Object original) => Engine.Clone((GameObject)original);
        public static void Destroy(Object obj) => Engine.Mark((GameObject)obj);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, marked;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = (T)Attach(new T());
            Engine.Refresh(this);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            return default;
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            Engine.Register(c);
            return c;
        }
    }

    public class Component : Object
    {
        internal int bornFrame;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// A name no script defines is silently skipped, where Unity's default SendMessage logs an
        /// error for a message with no receiver.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (var c in gameObject.components.ToArray())
                if (c is MonoBehaviour b) Engine.Call(b, methodName);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awake, enabledNow, started;
        public static void print(object message) => Console.WriteLine(message);
    }

    public class Transform : Component, IEnumerable
    {
        Transform up;
        readonly List<Transform> children = new List<Transform>();
        Vector3 local;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        // As in Unity, a position that is not a number is refused with an error and not kept.
        public Vector3 localPosition
        {
            get => local;
            set
            {
                if (float.IsNaN(value.x) || float.IsNaN(value.y) || float.IsNaN(value.z))
                    Console.Error.WriteLine("localPosition assign attempt for '" + gameObject.name + "' is not valid: " + value.x + ", " + value.y + ", " + value.z);
                else local = value;
            }
        }

        public Transform parent
        {
            get => up;
            // The local position is kept, so the world position changes; Unity's parent setter
            // keeps the world position instead.
            set { SetParent(value); Engine.Refresh(gameObject); }
        }

        internal void SetParent(Transform p)
        {
            up?.children.Remove(this);
            up = p;
            p?.children.Add(this);
        }

        public int childCount => children.Count;
        public Transform FindChild(string childName) => children.Find(c => c.gameObject.name == childName);
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public Vector3 lossyScale => up is null ? localScale : Mul(up.lossyScale, localScale);

        public Vector3 position
        {
            // Rotation is ignored, where Unity also turns the local offset by the parent's
            // rotation.
            get => up is null ? localPosition : up.position + Mul(up.lossyScale, localPosition);
            set
            {
                if (up is null) { localPosition = value; return; }
                Vector3 d = value - up.position, s = up.lossyScale;
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        static Vector3 Mul(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
    }
}
