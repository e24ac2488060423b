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
    }
}
