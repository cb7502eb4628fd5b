// Stands in for the Unity engine: objects, components and transforms.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// A copy of the object and of each of its components, put into the scene at position.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name, original.tag);
            foreach (var component in original.components.Skip(1))
            {
                var clone = (Component)component.Copy();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// The object leaves the scene at the end of the frame.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            if (obj != null) obj.destroyed = true;
        }

        internal object Copy() => MemberwiseClone();
    }

    public class GameObject : Object
    {
        public string name;
        public string tag;
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        /// <summary>
        /// Host side: an object in the scene, or a prefab that stays outside it.
        /// </summary>
        public GameObject(string name, string tag = "Untagged", bool prefab = false)
        {
            this.name = name;
            this.tag = tag;
            AddComponent<Transform>();
            if (!prefab) Host.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.name == name);

        public static GameObject FindWithTag(string tag) => Host.objects.FirstOrDefault(o => o.tag == tag);

        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.objects.Where(o => o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    /// <summary>
    /// Host.Frame calls Start, FixedUpdate, OnTriggerEnter and Update by name.
    /// </summary>
    public class MonoBehaviour : Component { }

    public enum Space { World, Self }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            // Unity's order: about z, then x, then y.
            var turn = Quaternion.Axis(0, 1, 0, yAngle).Times(Quaternion.Axis(1, 0, 0, xAngle)).Times(Quaternion.Axis(0, 0, 1, zAngle));
            rotation = relativeTo == Space.World ? turn.Times(rotation) : rotation.Times(turn);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion identity => new Quaternion { w = 1 };

        internal static Quaternion Axis(float x, float y, float z, float degrees)
        {
            float half = degrees * System.MathF.PI / 360, sin = System.MathF.Sin(half);
            return new Quaternion { x = x * sin, y = y * sin, z = z * sin, w = System.MathF.Cos(half) };
        }

        // The product this * b: the turn b, then this one.
        internal Quaternion Times(Quaternion b) => new Quaternion
        {
            x = w * b.x + x * b.w + y * b.z - z * b.y,
            y = w * b.y - x * b.z + y * b.w + z * b.x,
            z = w * b.z + x * b.y - y * b.x + z * b.w,
            w = w * b.w - x * b.x - y * b.y - z * b.z
        };
    }
}
