#region


#endregion

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec
{
    /// <summary>
    /// Message keys explaining why a breaker choice failed or needs a warning. Values are explicit,
    /// so keep existing numbers stable when adding keys.
    /// </summary>
    internal enum CircuitBreakerSizingMessageKey
    {
        /// <summary>
        /// The only negative value, a warning rather than an error, sitting apart from the
        /// zero-based error sequence.
        /// </summary>
        WarningOnFiliationWithMutualizedSource = -1,
        BreakerRangeObsolete = 0,
        ErrorOnRangeRatingAndApplicationType = 1,
        ErrorOnMotorMechanism = 2,
        ErrorOnUsageProtection = 3,
        ErrorOnVoltage = 4,
        ErrorOnShortCircuit = 5,
        ErrorOnWithdrawability = 6,
        ErrorOnDDRAssociation = 7,
        ErrorOnApplicationType = 8,
        ErrorOnMesures = 9,
        ErrorOnLVTransformerCoordination = 10,
        ErrorOnSizingCurrent = 11,
        ErrorOnPoleNumbers = 12,
        ErrorOnEmptyPolesList = 13,
        ErrorOnMotorStarterVoltageChanged = 14,
        ErrorOnUpsCoordination = 15,
        ErrorOnUpsCoordinationOversizeUps = 16,
        ErrorOnNoCircuitBreaker = 17,
    }
}
