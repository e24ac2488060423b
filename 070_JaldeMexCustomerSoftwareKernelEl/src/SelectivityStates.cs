namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity
{
    /// <summary>
    /// Values follow declaration order, with Total being 0 and the default. Reordering changes the
    /// underlying numbers.
    /// </summary>
    public enum SelectivityStates
    {
        Total,
        Limited,
        NonApplicable,
        NonApplicableForMutualisation,
        NonApplicableForCoupling,
        NonApplicableForLvLvTransformer,
        None,
        ApplicableButNotVerified,
        BackupTest,
        DownStreamProtectionDeviceNotConfigured,
        FullBackup,
        FullBackupAtIn,
        FullDiscrimination,
        IgnoredProtectionCouple,
        LimitedDiscrimination,
        NoDiscrimination,
        NoDiscriminationForLVLVTransformer,
        NoDiscriminationForVoltageTransformers,
        NonApplicableProtectionCouple,
        NotCalculated,
        NotFullyDiscriminated,
        Partial,
        PartialAtIn,
        PartialAtIr,
        TotalBackEnd,
        UnknownState,

        /// <summary>Named by the working screens (039).</summary>
        Ma,

        /// <summary>Named by the working screens (039).</summary>
        Me,

        /// <summary>Named by the working screens (039).</summary>
        Nd,

        /// <summary>Named by the working screens (039).</summary>
        NotApplicable,

        /// <summary>Named by the working screens (039).</summary>
        Null
    }
}
