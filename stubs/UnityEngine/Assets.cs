// Stand-in for the Unity engine's assets and services: ScriptableObject, Resources (JSON files on
// disk), Sprite, Texture2D, Shader, Material, PlayerPrefs (in memory), Application, Screen,
// JsonUtility and Debug.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        /// <summary>
        /// Only the constructor runs here, unlike Unity, where CreateInstance also calls the new
        /// object's Awake and OnEnable.
        /// </summary>
        public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
    }

    /// <summary>
    /// Reads <c>&lt;root&gt;/&lt;path&gt;.json</c>, root being the setting UNITY_RESOURCES or the Resources folder
    /// beside the program. A ScriptableObject is filled from the JSON's fields (its type is the one asked
    /// for, or the type named like the file when only ScriptableObject is asked for); a GameObject file
    /// {"components":["TypeName",...]} gives a prefab (not in the scene) with those components.
    /// </summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static string Root
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("UNITY_RESOURCES");
                return string.IsNullOrEmpty(root) ? Path.Combine(AppContext.BaseDirectory, "Resources") : root;
            }
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            lock (Engine.gate)
            {
                string file = Path.Combine(Root, path + ".json");
                string key = file + "|" + systemTypeInstance.FullName;
                if (cache.TryGetValue(key, out Object found) && !Object.IsNull(found)) return found;
                if (!File.Exists(file)) return null;
                string name = Path.GetFileName(path);
                string text = File.ReadAllText(file);
                Object result = null;
                if (systemTypeInstance == typeof(GameObject))
                {
                    GameObject go = new GameObject(name);
                    go.prefabAsset = true;
                    foreach (string typeName in JObject.Parse(text)["components"].Values<string>())
                    {
                        Type t = FindType(typeName, typeof(Component));
                        if (t == null) Debug.LogError("Resources: no component type " + typeName);
                        else go.AddComponent(t);
                    }
                    result = go;
                }
                else if (typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance))
                {
                    Type t = systemTypeInstance.IsAbstract || systemTypeInstance == typeof(ScriptableObject) ? FindType(name, systemTypeInstance) : systemTypeInstance;
                    if (t == null) return null;
                    ScriptableObject so = ScriptableObject.CreateInstance(t);
                    JsonConvert.PopulateObject(text, so, UnityJson.Settings);
                    result = so;
                }
                if (result == null) return null;
                result.name = name;
                cache[key] = result;
                return result;
            }
        }

        internal static Type FindType(string name, Type baseType)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (Type t in types)
                    if ((t.Name == name || t.FullName == name) && baseType.IsAssignableFrom(t) && !t.IsAbstract) return t;
            }
            return null;
        }
    }

    /// <summary>JSON of Unity's serialized fields: public fields and [SerializeField] fields, no properties.</summary>
    internal static class UnityJson
    {
        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        private sealed class FieldsResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                List<MemberInfo> list = new List<MemberInfo>();
                for (Type t = objectType; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))) list.Add(f);
                return list;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }
        }
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj) { return JsonConvert.SerializeObject(obj, UnityJson.Settings); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { lock (values) return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { lock (values) values[key] = value; }
        public static void DeleteAll() { lock (values) values.Clear(); }
    }

    public static class Application
    {
        /// <summary>The setting UNITY_PERSISTENT_DATA, else a folder under the temp folder; created.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "unity-persistent-data");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1920 by 1080 here, unlike Unity, which gives the real screen or
        /// window size in pixels.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public sealed class Sprite : Object
    {
        /// <summary>
        /// The texture, rect and pivot are ignored and a blank sprite is returned, unlike Unity,
        /// which builds the sprite from that part of the texture.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite(); }
    }

    public enum TextureFormat { RGBA32 = 4 }

    public sealed class Texture2D : Object
    {
        /// <summary>
        /// The size and format are ignored here, unlike Unity, where they set the texture's
        /// dimensions and pixel format.
        /// </summary>
        public Texture2D(int width, int height) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { }

        /// <summary>Nothing is drawn, so nothing is decoded; false when the data is no PNG.</summary>
        public bool LoadImage(byte[] data)
        {
            byte[] signature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
            // JPEG data also gives false here, unlike Unity, whose LoadImage accepts PNG and JPG
            // and resizes the texture to the image.
            return data != null && data.Take(8).SequenceEqual(signature);
        }

        /// <summary>
        /// The body is empty, unlike Unity, where Apply uploads the texture's changed pixels to the
        /// GPU.
        /// </summary>
        public void Apply() { }
    }

    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        public static Shader Find(string name)
        {
            lock (shaders)
            {
                // Any name gives a shader, which is made on the first request and reused after
                // that, unlike Unity, whose Shader.Find gives null for a shader it cannot find.
                if (!shaders.TryGetValue(name, out Shader s)) shaders[name] = s = new Shader { name = name };
                return s;
            }
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material(Shader shader) { this.shader = shader; }
        public Shader shader { get; set; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }
    }
}
