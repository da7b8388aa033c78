/// <summary>
/// Callbacks for a submission: start, byte progress as finished of total, completion, or a failure
/// code.
/// </summary>
public interface BugSubmitCallback
{
    void onStart();

    void onProgress(long finishedBytes, long totalBytes);

    void onFinished();

    // 0表示成功，小于0表示出错
    void onFailed(int errCode);
}
