namespace JaldeMex.CustomerSoftware.Kernel.Notifying
{
    /// <summary>
    /// The behaviours of the messages
    /// </summary>
    public enum MessageBehavior
    {
        /// <summary>
        /// The default given to every new message; only removals of these raise MessagesChanged in
        /// KeepOnlySpecificType.
        /// </summary>
        EventList,
        IgnorablePopup,
        NonIgnorablePopup,
        WrongUserInputPopup,
        /// <summary>
        /// Exempt from duplicate rejection in the notifier.
        /// </summary>
        WrongUserActionHelpTooltip,
        UserQuestion,
        YesNoUserQuestion,

        // The names below are those that callers across the tree use.
        Action,
        Add,
        Alert,
        AlertSingleMessage,
        Blocking,
        Bloquing,
        Buffer,
        C1_STATIC,
        CONFIRM_NOTIFY,
        CancelBehavior,
        Critical,
        Default,
        Diagnostic,
        Dialog,
        Display,
        DisplayAndLog,
        DisplayCaptionAndInformation,
        DisplayCaptionOrLog,
        DisplayMsgBoxInformative,
        Error,
        ErrorMessage,
        ErrorWithContext,
        Faulted,
        HighSeverity,
        IgnorablePopupError,
        Internal,
        Log,
        LogError,
        Mbi,
        Message,
        NoTrace,
        None,
        NotAcceptable,
        NotSuccess,
        NotificativeMessage,
        NotifyAndLog,
        Optional,
        POP_UP_NONE,
        PopUp,
        PopupError,
        ProjectFault,
        PublishOnDemand,
        Question,
        RSEditor,
        SHOW_ERROR,
        SHOW_NOTIFY,
        Severity,
        Show,
        ShowImmediately,
        SimpleYesNoQuestion,
        Standard,
        Stop,
        SubmitOnThreadPool,
        SystemTrayNotification,
        Throw,
        ThrowEvent,
        ThrowException,
        ThrowOutOfAnalysis,
        Title,
        Toast,
        ToolTipError,
        UniqueTask,
        UserOptionsRequestYesNo,
        Warning,
        WriteInReport,
        WriteNow,
        Wrong,
    }
}
