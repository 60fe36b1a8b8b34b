// Stands in for Unity's engine: plain objects and assets, no rendering.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Copies shallowly here, so a cloned GameObject shares its contents; Unity copies the
        /// whole hierarchy.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)original.Copy();

        protected virtual Object Copy() => (Object)MemberwiseClone();

        public override string ToString() => name;
    }

    public class Component : Object
    {
        public GameObject gameObject;
    }

    public class MonoBehaviour : Component
    {
    }

    public class Renderer : Component
    {
    }

    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Mesh : Object
    {
    }

    public class GameObject : Object
    {
        private readonly List<Object> contents = new List<Object>();

        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            parent?.contents.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            contents.Add(component);
            typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(component, null);
            return component;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) => contents.OfType<T>().Concat(contents.OfType<GameObject>().SelectMany(child => child.GetComponentsInChildren<T>(includeInactive))).ToArray();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(true).FirstOrDefault();
    }

    public struct Color
    {
        public static readonly Color white = new Color(1, 1, 1);
        public float r, g, b;

        public Color(float r, float g, float b) => (this.r, this.g, this.b) = (r, g, b);

        public override string ToString() => $"({r}, {g}, {b})";
    }

    public class Material : Object
    {
        private Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetColor(string property, Color value) => values[property] = value;

        public void SetTexture(string property, Texture value) => values[property] = value;

        public void SetFloat(string property, float value) => values[property] = value;

        public Texture GetTexture(string property) => values.TryGetValue(property, out object value) ? value as Texture : null;

        protected override Object Copy() => new Material { name = name, values = new Dictionary<string, object>(values) };

        public override string ToString() => string.Join(", ", values.Select(value => value.Key + " " + value.Value));
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>
        /// An unregistered path throws KeyNotFoundException here; Unity returns null.
        /// </summary>
        public static T Load<T>(string path) where T : Object => assets[path] as T;
    }

    public class AssetBundle : Object
    {
        private string[] assetNames;

        public static AssetBundle LoadFromStream(Stream stream) => new AssetBundle { assetNames = new StreamReader(stream).ReadToEnd().Split('\r', '\n') };

        /// <summary>
        /// Each call makes a new empty object if the stream's lines list the name; Unity returns
        /// the asset stored in the bundle.
        /// </summary>
        public T LoadAsset<T>(string name) where T : Object, new() => assetNames.Contains(name) ? new T { name = name } : null;
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off,
        On
    }
}
