namespace JaldeMex.CustomerSoftware.SRP.Diagram
{
    /// <summary>
    /// Diagram view mode
    /// </summary>
    public enum SingleLineDiagramDataEditModeEnumeration
    {
        /// <summary>
        /// Explicit values; keep them unchanged if they are stored or compared as integers.
        /// </summary>
        Design = 0,
        Selectivity = 1,
        Edition,
        Reading,

        /// <summary>Named by the working screens (039).</summary>
        CurveEditor = Reading,

        /// <summary>Named by the working screens (039).</summary>
        NetworkEditor = Edition
    }

    /// <summary>
    /// Notification selectivity states
    /// </summary>
    public enum NotificationSelectivityStateTypes
    {
        /// <summary>
        /// None means no selectivity result is shown.
        /// </summary>
        None = 0,
        Selectif = 1,
        NotSelectif = 2,
        Hidden
    }

    /// <summary>
    /// Notification solution error states
    /// </summary>
    public enum NotificationSolutionErrorStateTypes
    {
        /// <summary>
        /// None means no solution check state is shown.
        /// </summary>
        None = 0,
        Ok = 1,
        Error = 2,
        Warning = 3
    }

    /// <summary>
    /// Notification choice mode
    /// </summary>
    public enum NotificationManualChoiceStateTypes
    {
        /// <summary>
        /// Records whether the choice was made by hand or automatically; None means neither.
        /// </summary>
        None = 0,
        Manual = 1,
        Automatic = 2,
        Hidden
    }

    /// <summary>
    /// Power combo header states
    /// </summary>
    public enum PowerComboSymbolStateTypes
    {
        /// <summary>
        /// None means no state is shown.
        /// </summary>
        None = 0,
        Ok = 1,
        PCSymbolFP = 2
    }

    /// <summary>
    /// Symbol states of device
    /// </summary>
    public enum ActionItemCableStateTypes
    {
        /// <summary>
        /// None means the cable symbol state is not set.
        /// </summary>
        None = 0,
        Visible = 1,
        Hidden = 2
    }

    /// <summary>
    /// Etat d'un appareil de protection
    /// </summary>
    public enum ActionItemSwitchStateTypes
    {
        /// <summary>
        /// None means the switch position is not set.
        /// </summary>
        None = 0,
        Closed = 1,
        Open = 2,
        Hidden
    }
    
    /// <summary>
    /// State of the visibility
    /// </summary>
    public enum VisualAnnotationVisibleTypes
    {
        /// <summary>
        /// Visible is first, so it is the default value.
        /// </summary>
        Visible,
        Hidden
    }

    /// <summary>
    /// State of all variables updated by the visual
    /// </summary>
    public enum VisualChangedType
    {
        /// <summary>
        /// No change
        /// </summary>
        None,
        /// <summary>
        /// Change all conductor at a time
        /// </summary>
        Conductor,
        /// <summary>
        /// Change the device SEA connection
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "SEA")]
        SEA,
        /// <summary>
        /// Change the feed source connection type
        /// </summary>
        EarthConnectionTypeOf,
        /// <summary>
        /// Change the feed source state
        /// </summary>
        FeedState,
        /// <summary>
        /// Change the device DDR connection type
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "DDR")]
        DDR,
        /// <summary>
        /// Change of LVLV transformer type
        /// </summary>
        LVLVTransformerType,
        /// <summary>
        /// Identify the annotation visible type
        /// </summary>
        AnnotationVisibleType,
        /// <summary>
        /// Change the switch type
        /// </summary>
        UpstreamProtection,
        /// <summary>
        /// Change the contactor type
        /// </summary>
        Contactor,
        /// <summary>
        /// Change the modular contactor type
        /// </summary>
        ModularContactor,
        /// <summary>
        /// Change the contactor reversing enable
        /// </summary>
        IsReversing,
        /// <summary>
        /// Change the motor starter hardwire enable
        /// </summary>
        MotorStarter,
        /// <summary>
        /// Change of UPS type
        /// </summary>
        Ups,
        /// <summary>
        /// Change of UPS transformer type
        /// </summary>
        UpsTransfo,
        /// <summary>
        /// Change the MV Protection type
        /// </summary>
        ProtectionMVTypeOf,
        /// <summary>
        /// Nettoyage en cas de no protection projet
        /// </summary>
        NoProtection,

       /// <summary>
       /// Cas des enfants d'un parent chassis, DirectLink se force en 3P+N, Symmetric
       /// </summary>
        DirectLink
    }

}
