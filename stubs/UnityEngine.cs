// Stand-in for the Unity engine: an object tree with positions only.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static T Instantiate<T>(T original) where T : Object
        {
            // Only names and local positions are copied, so the clone has no components but its
            // transforms, while Unity clones every component.
            GameObject copy = Copy((original as GameObject).transform, null).gameObject;
            copy.name += "(Clone)";
            return copy as T;
        }

        // Copies names and local positions.
        private static Transform Copy(Transform original, Transform parent)
        {
            Transform copy = Transform.Create(original.name, parent);
            copy.localPosition = original.localPosition;
            foreach (Transform child in original.children)
            {
                Copy(child, copy);
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string name;
        public readonly Transform transform;
        private readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        // Calls the new component's Awake and then its Start, as Unity does for an active object.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            foreach (string message in new[] { "Awake", "Start" })
            {
                typeof(T).GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
            }
            return component;
        }

        public T[] GetComponentsInChildren<T>() =>
            components.OfType<T>().Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>())).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class MonoBehaviour : Component { }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new();
        public Vector3 localPosition;
        public Quaternion localRotation;
        /// <summary>
        /// Left at zero by default here, while a new Unity transform has a scale of one.
        /// </summary>
        public Vector3 localScale;
        public Transform parent { get; private set; }
        public Vector3 up => new Vector3(0f, 1f, 0f);

        /// <summary>
        /// Only local positions are summed, so a parent's rotation and scale never apply as they
        /// would in Unity.
        /// </summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        // Not Unity's: a new object under parent (a root for null).
        internal static Transform Create(string name, Transform parent)
        {
            Transform transform = new GameObject(name).transform;
            transform.SetParent(parent, false);
            return transform;
        }

        /// <summary>
        /// Only direct children are matched, so a path such as "A/B" finds nothing here, unlike
        /// Unity.
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(child => child.name == name);
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
        }
    }

    public struct Vector3(float x, float y, float z)
    {
        public float x = x, y = y, z = z;
        public static Vector3 zero => default;
        public static Vector3 one => new Vector3(1f, 1f, 1f);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1f;
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public static Quaternion identity => default;
    }

    // A bundle is a text file of transform paths, each beginning with its asset's name.
    public class AssetBundle : Object
    {
        private string[] lines;

        public static AssetBundle LoadFromFile(string path) => File.Exists(path) ? new AssetBundle { lines = File.ReadAllLines(path) } : null;
        public T LoadAsset<T>(string name) where T : Object
        {
            Transform root = null;
            foreach (string[] names in lines.Select(line => line.Split('/')).Where(names => names[0] == name))
            {
                Transform node = root ??= Transform.Create(name, null);
                foreach (string child in names.Skip(1))
                {
                    node = node.Find(child) ?? Transform.Create(child, node);
                }
            }
            return root?.gameObject as T;
        }
    }
}
