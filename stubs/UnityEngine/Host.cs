// Stands in for the Unity engine: the frame loop, input, time, maths, logging and scenes.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Host side: the scene's objects and the frame loop.
    /// </summary>
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static IEnumerable<GameObject> Objects => objects;

        /// <summary>
        /// The key goes down in the next frame.
        /// </summary>
        public static void Press(KeyCode key) => Input.keys.Add(key);

        /// <summary>
        /// One frame in Unity's order: Start, FixedUpdate, rigidbody moves, OnTriggerEnter, Update;
        /// then destroyed objects leave and pressed keys are released.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (var behaviour in Behaviours(objects))
            {
                if (started.Add(behaviour)) Call(behaviour, "Start");
            }
            var scene = objects.ToList();
            var behaviours = Behaviours(scene);
            // Unity runs FixedUpdate on its own fixed timestep, zero or more times per frame; this
            // stub calls it exactly once per Frame.
            foreach (var behaviour in behaviours) Call(behaviour, "FixedUpdate");
            foreach (var rb in scene.Select(o => o.GetComponent<Rigidbody>()))
            {
                if (rb != null && rb.constraints != RigidbodyConstraints.FreezeAll)
                    rb.transform.position += new Vector3(rb.velocity.x * deltaTime, rb.velocity.y * deltaTime, rb.velocity.z * deltaTime);
            }
            var colliders = scene.SelectMany(o => o.components.OfType<Collider>()).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Here any two overlapping boxes on different objects raise OnTriggerEnter.
                    // Unity also needs a trigger collider and a rigidbody on one side.
                    if (a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    foreach (var behaviour in Behaviours(new[] { a.gameObject })) Call(behaviour, "OnTriggerEnter", b);
                    foreach (var behaviour in Behaviours(new[] { b.gameObject })) Call(behaviour, "OnTriggerEnter", a);
                }
            }
            touching = now;
            foreach (var behaviour in behaviours) Call(behaviour, "Update");
            objects.RemoveAll(o => o.destroyed);
            Input.keys.Clear();
        }

        private static IEnumerable<MonoBehaviour> Behaviours(IEnumerable<GameObject> scene) =>
            scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        private static void Call(MonoBehaviour behaviour, string message, params object[] args)
        {
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode { Space, A, D, S, W, UpArrow, DownArrow, LeftArrow, RightArrow }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * System.Math.Clamp(t, 0f, 1f);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.Error.WriteLine(message);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        private static int active;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        /// <summary>
        /// Makes that scene active and empties the old scene's objects.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            active = sceneBuildIndex;
            // The switch is immediate here, whereas Unity's LoadScene completes in the next frame.
            Host.objects.Clear();
        }
    }
}
