/*
 * Declares the progress-callback delegate and the error-code and status enums for download tasks.
 * Success and Paused are both zero, so they are each enum's default value.
 */
namespace Downloader
{
    public delegate void DownloadProgressHandler(object sender, DownloadEventArgs e);

    public enum DownloadTaskErrorCode
    {
        Success = 0,
        NetworkError = 1,
        IOError = 2,
        Md5Dismatch = 3,
    }

    public enum DownloadTaskStatus
    {
        Paused = 0,
        Waiting = 1,
        Downloading = 2,
        Finished = 3,
        Failed = 4,
    }
}
