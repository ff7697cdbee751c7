// Stand-in for Unity's UnityEngine.Resources, TextAsset, AudioClip, Texture, Material, Font,
// AssetBundle and AssetBundleRequest (engine API). Data files come from the resources folder; every
// other asset is a blank placeholder. Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        byte[] data = new byte[0];
        public TextAsset() { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { data = bytes; }

        public string text
        {
            get
            {
                using (var reader = new StreamReader(new MemoryStream(data), Encoding.UTF8, true)) return reader.ReadToEnd();
            }
        }

        public override string ToString() { return text; }
    }

    public class AudioClip : Object
    {
        // A blank clip "plays" for this long.
        public float length { get; internal set; } = 1f;
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Material : Object
    {
        public Shader shader;
        public Material() { }
        public Material(Material source) { shader = source.shader; mainTexture = source.mainTexture; color = source.color; name = source.name; }
        public Material(Shader shader) { this.shader = shader; }

        public Texture mainTexture { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Font : Object
    {
        public Material material { get; set; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static void ClearCache() { cache.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        // A file under the resources root gives a TextAsset ("Xml/Language" -> Xml/Language.xml);
        // any other path gives a placeholder: a GameObject named after the last part, or a blank
        // asset of the type asked for.
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            Type type = systemTypeInstance ?? typeof(Object);
            string key = type.FullName + "|" + path;
            if (cache.TryGetValue(key, out Object hit) && !Object.IsNull(hit)) return hit;
            Object result = null;
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                string file = FindFile(path);
                if (file != null) result = new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
                else if (type == typeof(TextAsset)) return null;
            }
            // Unlike Unity, which gives null for a path with no asset, such a path here usually
            // yields a placeholder (unless a TextAsset was asked for), so a caller's null check on
            // a missing asset does not fire.
            if (result == null) result = Placeholder(path, type);
            if (result != null) cache[key] = result;
            return result;
        }

        static string FindFile(string path)
        {
            string root = EngineHost.ResourcesRoot;
            string full = Path.Combine(root, path.Replace('\\', '/'));
            if (File.Exists(full)) return full;
            foreach (string ext in new[] { ".xml", ".txt", ".bytes", ".json", ".csv" })
                if (File.Exists(full + ext)) return full + ext;
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string stem = Path.GetFileName(full);
            return Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == stem).OrderBy(f => f).FirstOrDefault();
        }

        internal static Object Placeholder(string path, Type type)
        {
            string last = path.TrimEnd('/').Split('/').Last();
            if (type == typeof(Object) || type == typeof(GameObject))
            {
                GameObject go = new GameObject(last, false, true);
                // A UI prefab carries the game's script of its own name (UI/Item/AdventureItem: AdventureItem).
                Type script = !path.StartsWith("UI/") ? null : AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(last))
                    .FirstOrDefault(t => t != null && t.IsSubclassOf(typeof(MonoBehaviour)));
                if (script != null) go.AddComponent(script);
                return go;
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = new GameObject(last, false, true);
                return go.GetComponent(type);
            }
            if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
            Object asset = (Object)Activator.CreateInstance(type, true);
            asset.name = last;
            return asset;
        }

        /// <summary>
        /// Frees nothing and returns an operation that is already finished, where Unity unloads
        /// unreferenced assets over later frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Always done with progress 1 here, where Unity reports a load that is still running as
        /// not done.
        /// </summary>
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    // A bundle of placeholders (the art it would hold is missing here).
    public class AssetBundle : Object
    {
        public Object mainAsset { get { return Resources.Placeholder(name, typeof(GameObject)); } }
        public Object Load(string name) { return Resources.Placeholder(name, typeof(GameObject)); }
        public Object Load(string name, Type type) { return Resources.Placeholder(name, type); }
        public AssetBundleRequest LoadAsync(string name, Type type) { return new AssetBundleRequest { asset = Resources.Placeholder(name, type) }; }
        /// <summary>
        /// Only marks the bundle destroyed; unlike Unity with true, objects already loaded from it
        /// are not destroyed.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
    }
}
