using System;
using Firebase.Storage;

/// <summary>
/// Downloads files from Firebase Storage.
/// </summary>
public class FirebaseStorageManager
{
    public static FirebaseStorageManager instance = new FirebaseStorageManager();

    private const long maxDownloadSizeBytes = 10 * 1024 * 1024;

    /// <summary>
    /// Calls back with the file's bytes, or null when the download fails. The callback may come
    /// on another thread.
    /// </summary>
    public void DowdloadByteArray(string path, Action<byte[]> callBack)
    {
        FirebaseStorage.DefaultInstance.RootReference.Child(path).GetBytesAsync(maxDownloadSizeBytes).ContinueWith(task =>
        {
            callBack(task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion ? task.Result : null);
        });
    }
}
