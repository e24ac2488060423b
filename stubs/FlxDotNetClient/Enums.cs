// Stand-in for the FlexNet Connect client library (FlxDotNetClient): the enums its callers name.
namespace FlxDotNetClient
{
    public enum NotificationUpdateStage
    {
        Begin,
        Progress,
        Exception,
        End,
    }

    public enum NotificationUpdateStatus
    {
        OK,
        Cancel,
    }

    public enum NotificationSeverity
    {
        SigneriInformation,
        SigneriCritical,
        Mandatory,
    }

    public enum NotificationPackageType
    {
        SingleFile,
        FileSync,
        Manifest,
        WebUpdate,
        Msi,
        EXE,
    }

    public enum NotificationStatusType
    {
        Displayed,
    }

    public enum NotificationDownloadType
    {
        IIS,
    }

    public enum MessageStatusCode
    {
        PMSI_S_PRODUCTVERSIONNOTFOUND,
        PMSI_S_PRODUCTCODENOTFOUND,
        PMSI_S_CULTURENOTFOUND,
    }
}
