using System.Diagnostics.CodeAnalysis;

using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;


namespace JaldeMex.CustomerSoftware.SRP.Diagram
{
    /// <summary>
    /// Used for HVNetworkFeeder
    /// </summary>
    public enum VisualFeedTypeOfTypes
    {
        /// <summary>
        /// None comes first, so it is 0 and is what an uninitialised field of this enum holds.
        /// </summary>
        None, Feed, Unfeed,
        BetaLib,
        Default,
        Energized,
        FakeVisualStyle,
        FedChannel,
        FeedEnable,
        FeedUnenable,
        UnEnergized,
        UnfedChannel,
        Unknown
    }

    /// <summary>
    /// Used to choose a motor starter type on a motor
    /// </summary>
    public enum VisualMotorStarterTypes
    {
        /// <summary>
        /// None is 0 and is the default; the others follow in order, so Direct is 1 and SoftStarter
        /// is 4. Inserting a member shifts every later value.
        /// </summary>
        None, Direct,
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "StarDelta")]
        StarDelta,
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "VariableSpeedDrive")]
        VariableSpeedDrive,
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "SoftStarter")]
        SoftStarter,
        M3C,
        Reversing_StarDeltaStarter,
        WithConductors
    }


    /// <summary>
    /// None is 0 and the default. TNS, TNC, IT and TT follow as 1 to 4, so reordering them changes
    /// their stored numbers.
    /// </summary>
    public enum VisualSeaTypes
    {
        None,
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "TNS")]
        TNS,
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "TNC")]
        TNC,
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "IT")]
        IT,
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "TT")]
        TT,
        Drawing,
        Normal,
        WithCapaAndRes,
        WithHVFeed,
        WithRb,
        WithoutHVFeed
    }

    /// <summary>
    /// None is 0 and the default, and ThermalRelay is 1.
    /// </summary>
    public enum VisualUpstreamProtectionTypes
    {
        None,
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "ThermalRelay")]
        ThermalRelay,
        Lock
    }

    /// <summary>
    /// Values run in order: None 0, NoProtection 1, Circuitbreaker 2, Fuse 3. The trailing comma
    /// after Fuse adds no member.
    /// </summary>
    public enum VisualNoProtection
    {
        None,
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "NoProtection")]
        NoProtection,
        Circuitbreaker,
        Fuse,
    }

    /// <summary>
    /// None is 0 and the default, and EquipotentialBounding is 1.
    /// </summary>
    public enum VisualEarthConnectionTypeOfTypes
    {
        None,
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "LES")]
        EquipotentialBounding,
        Detached,
        Ground
    }

    /// <summary>
    /// None 0, DirectLink 1, Cable 2, Bts 3. A new member inserted before Bts changes Bts's number.
    /// </summary>
    public enum VisualDirectLink
    {
        None,
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "DirectLink")]
        DirectLink,
        Cable,
        Bts,
        Line,
        Star
    }

    /// <summary>
    /// Used to set or get information about MV protection type on an MTSourceCBMvlvTransformer
    /// </summary>
    public enum VisualProtectionMVTypeOf
    {
        /// <summary>
        /// None is 0 and the default. Generic, FuseCombinationUnit and Relay are 1 to 3 in order.
        /// </summary>
        None,
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Generic")]
        Generic,
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "FuseCombinationUnit")]
        FuseCombinationUnit,
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Relay")]
        Relay,
        handAndLevel,
        mechanicalLocking,
        onVoltageAbsence
    }


    /// <summary>
    /// Used to autorize reversing blocks on LightingLoads
    /// </summary>
    public enum VisualReversingTypes
    {
        /// <summary>
        /// None is 0 and the default, so reversing stays off unless it is set to Reversing, which
        /// is 1.
        /// </summary>
        None, [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Reversing")]
        Reversing
    }


    public enum VisualModularContactorTypes
    {
        /// <summary>
        /// None is 0 and the default, and ModularContactor is 1.
        /// </summary>
        None, [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "MoudlarContactor")]
        ModularContactor
    }
}
