using System;
using System.Collections.Generic;
using Firebase.RemoteConfig;
using Newtonsoft.Json;

/// <summary>
/// Remote Config access: local defaults, one fetch, and JSON values read as objects.
/// </summary>
public class FirebaseRemoteConfigManager
{
    public static FirebaseRemoteConfigManager instance = new FirebaseRemoteConfigManager();

    public void AddDefaultConfig(Dictionary<string, object> defaults)
    {
        FirebaseRemoteConfig.DefaultInstance.SetDefaultsAsync(defaults);
    }

    /// <summary>
    /// Fetches and activates the remote values; calls back with false when the fetch fails. The
    /// callback may come on another thread.
    /// </summary>
    public void FetchData(Action<bool> callBack)
    {
        FirebaseRemoteConfig.DefaultInstance.FetchAndActivateAsync().ContinueWith(task =>
        {
            callBack(task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion);
        });
    }

    /// <summary>
    /// The key's JSON value as a T, or null when the key has no value.
    /// </summary>
    public T FetchConfig<T>(string key) where T : class
    {
        string json = FirebaseRemoteConfig.DefaultInstance.GetValue(key).StringValue;
        if (string.IsNullOrEmpty(json))
        {
            return null;
        }
        return JsonConvert.DeserializeObject<T>(json);
    }
}
