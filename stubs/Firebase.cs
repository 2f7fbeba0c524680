// Stand-in for the Firebase SDK (a server): dependencies are always available; remote config values
// come from the JSON file named by the setting FIREBASE_REMOTE_CONFIG; storage downloads read files
// under the folder named by the setting FIREBASE_STORAGE. A missing setting or file faults the task.
// ContinueWithOnMainThread hands the continuation to the engine's frame loop.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Firebase
{
    public enum DependencyStatus { Available }

    public class FirebaseApp
    {
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync() { return Task.FromResult(DependencyStatus.Available); }
    }
}

namespace Firebase.RemoteConfig
{
    public struct ConfigValue
    {
        internal ConfigValue(string value) { StringValue = value; }
        public string StringValue { get; private set; }
    }

    public class FirebaseRemoteConfig
    {
        internal static FirebaseRemoteConfig instance;
        private readonly Dictionary<string, string> defaults = new Dictionary<string, string>();
        private readonly Dictionary<string, string> remote = new Dictionary<string, string>();

        public static FirebaseRemoteConfig DefaultInstance
        {
            get { lock (typeof(FirebaseRemoteConfig)) return instance ?? (instance = new FirebaseRemoteConfig()); }
        }

        public Task SetDefaultsAsync(IDictionary<string, object> defaults)
        {
            lock (this)
                foreach (KeyValuePair<string, object> kv in defaults)
                    this.defaults[kv.Key] = kv.Value is bool b ? (b ? "true" : "false") : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
            return Task.CompletedTask;
        }

        /// <summary>Reads the remote values; an object or array value is kept as its JSON text.</summary>
        public Task<bool> FetchAndActivateAsync()
        {
            string file = Environment.GetEnvironmentVariable("FIREBASE_REMOTE_CONFIG");
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
                return Task.FromException<bool>(new FileNotFoundException("No remote config", file));
            try
            {
                JObject values = JObject.Parse(File.ReadAllText(file));
                lock (this)
                {
                    remote.Clear();
                    foreach (JProperty p in values.Properties())
                        remote[p.Name] = p.Value.Type == JTokenType.String ? (string)p.Value : p.Value.ToString(Formatting.None);
                }
                return Task.FromResult(true);
            }
            catch (Exception e) { return Task.FromException<bool>(e); }
        }

        public ConfigValue GetValue(string key)
        {
            lock (this)
            {
                if (remote.TryGetValue(key, out string r)) return new ConfigValue(r);
                if (defaults.TryGetValue(key, out string d)) return new ConfigValue(d);
                return new ConfigValue("");
            }
        }
    }
}

namespace Firebase.Storage
{
    public class FirebaseStorage
    {
        private static readonly FirebaseStorage instance = new FirebaseStorage();
        public static FirebaseStorage DefaultInstance { get { return instance; } }
        public StorageReference RootReference { get { return new StorageReference(""); } }
    }

    public class StorageReference
    {
        private readonly string path;
        internal StorageReference(string path) { this.path = path; }

        public StorageReference Child(string path)
        {
            return new StorageReference(this.path.Length == 0 ? path.Trim('/') : this.path + "/" + path.Trim('/'));
        }

        /// <summary>The bytes of &lt;FIREBASE_STORAGE&gt;/&lt;path&gt;; faults when the file is missing or too big.</summary>
        public Task<byte[]> GetBytesAsync(long maxDownloadSizeBytes)
        {
            string root = Environment.GetEnvironmentVariable("FIREBASE_STORAGE");
            string file = string.IsNullOrEmpty(root) ? null : Path.Combine(root, path);
            if (file == null || !File.Exists(file))
                return Task.FromException<byte[]>(new FileNotFoundException("No such object", path));
            byte[] data = File.ReadAllBytes(file);
            if (data.Length > maxDownloadSizeBytes)
                return Task.FromException<byte[]>(new InvalidOperationException("Object is larger than maxDownloadSizeBytes"));
            return Task.FromResult(data);
        }
    }
}

namespace Firebase.Extensions
{
    public static class TaskExtension
    {
        /// <summary>Runs the continuation on the engine's frame loop (the main thread) once the task ends.</summary>
        public static Task ContinueWithOnMainThread<T>(this Task<T> task, Action<Task<T>> continuation)
        {
            return task.ContinueWith(t => UnityEngine.Engine.mainThreadActions.Enqueue(() => continuation(t)));
        }
    }
}
