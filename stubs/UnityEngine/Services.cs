// Stand-in for the Unity engine's services and components (Random, Time, Input, Resources,
// colliders, Physics, Camera, Screen, GUIStyle, Texture and the script attributes): the members
// the game's scripts call, and the few the host uses to press keys and register prefabs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random(1);
        internal static void Reset() => rng = new System.Random(1);
        // The upper bound is excluded; with min > max the value lies in (max, min].
        public static int Range(int min, int max) => min < max ? rng.Next(min, max) : min > max ? rng.Next(max + 1, min + 1) : min;
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime => 0.02f;
    }

    public enum KeyCode { Escape = 27, Space = 32, W = 119 }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        // The host presses a key for the next frame.
        public static void Press(KeyCode key) => down.Add(key);
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        // The host registers a prefab, kept under an inactive object, under its Resources name.
        public static void Add(string path, Object prefab) => prefabs[path] = prefab;
        public static Object Load(string path, Type systemTypeInstance) =>
            prefabs.TryGetValue(path, out var o) && systemTypeInstance.IsInstanceOfType(o) ? o : null;
    }

    public class Collider : Component { }
    public class Collider2D : Component { public bool IsTouching(Collider2D other) => Engine.Touching(this, other); }
    public class CircleCollider2D : Collider2D { public float radius = 0.5f; }

    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Engine.Live<Collider>().Where(c => Vector3.Distance(c.transform.position, position) <= radius).ToArray();
    }

    public class Camera : Component
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 5;
        public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 at = transform.position;
            float k = Screen.height / 2f / orthographicSize;
            return new Vector3(Screen.width / 2f + (position.x - at.x) * k, Screen.height / 2f + (position.y - at.y) * k, position.z - at.z);
        }
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 800;
    }

    public class GUIStyle { }
    public class Texture : Object { }

    public sealed class ExecuteInEditMode : Attribute { }
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    public sealed class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
}
