using System;
using Firebase.Extensions;
using Firebase.Storage;

/// <summary>
/// Downloads files from Firebase Storage.
/// </summary>
public class FirebaseStorageManager
{
    public static FirebaseStorageManager instance = new FirebaseStorageManager();

    private const long maxDownloadSizeBytes = 10 * 1024 * 1024;

    /// <summary>
    /// Calls back on the main thread with the file's bytes, or null when the download fails.
    /// </summary>
    public void DowdloadByteArray(string path, Action<byte[]> callBack)
    {
        FirebaseStorage.DefaultInstance.RootReference.Child(path).GetBytesAsync(maxDownloadSizeBytes).ContinueWithOnMainThread(task =>
        {
            callBack(task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion ? task.Result : null);
        });
    }
}
