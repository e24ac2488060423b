namespace JaldeMex.RenravelBrick
{
    /// <summary>
    /// Which update server is asked.
    /// </summary>
    public enum NotificationServer
    {
        Production,
        Preproduction,
        FromRegistry,
    }

    /// <summary>
    /// The OS platform the updates are asked for.
    /// </summary>
    public enum Platform
    {
        DetectAutomatically,
        Windows32Bit,
        Windows64Bit,
    }

    public enum SecurityType
    {
        NotSigned,
        Signed,
    }

    public enum SeverityType
    {
        Normal,
        Critical,
    }

    public enum UpdateType
    {
        Unknown,
        SingleFile,
        FileSync,
        Manifest,
        WebUpdate,
    }

    public enum StartDownloadResult
    {
        Succeeded,
        UpdateIsCurrentlyDownloaded,
        MaxDownloadsInParallelReached,
        NoWorkerFree,
        LastWasAborted,
    }

    /// <summary>
    /// Stage of a download: the library's stages (same names), then those of the brick's worker.
    /// </summary>
    public enum DownloadStage
    {
        Begin,
        Progress,
        Exception,
        End,
        WORKER_EXCEPTION,
        WORKER_ENDING,
        WORKER_DOWNLOAD_CANCELLED,
        FNC_DOWNLOAD_FAIL,
    }

    /// <summary>
    /// Asked on each progress event; true slows the download down.
    /// </summary>
    public delegate bool DownloadThrottleCallback();
}
