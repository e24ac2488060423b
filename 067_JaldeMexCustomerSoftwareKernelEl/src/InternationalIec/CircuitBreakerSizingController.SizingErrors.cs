using System;
using System.Collections.Generic;

using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec
{
    public partial class CircuitBreakerSizingController : JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.CircuitBreakerSizingController
    {
        #region generation of messages

        /// <summary>
        /// Generate message according to list of message key
        /// </summary>
        /// <param name="listMessages">list of message key</param>
        /// <param name="wishes">wishes for this sizing</param>
        private void GenerateSizingErrors(List<CircuitBreakerSizingMessageKey> listMessages, CircuitBreakerSizingWishes wishes)
        {
            // An empty list means no rejection cause was recorded, so no message is generated at
            // all.
            if (listMessages.Count == 0)
                return;

            // Only one message is ever raised per sizing: the key with the highest enum value
            // wins, so the declaration order of CircuitBreakerSizingMessageKey decides which cause
            // the user sees. Reordering the enum changes which error is reported.
            CircuitBreakerSizingMessageKey messageKey = listMessages[0];
            for (int i = 1; i < listMessages.Count; i++)
            {
                // Strict comparison keeps the first occurrence when keys repeat; duplicates in the
                // list therefore have no effect on the result.
                if (listMessages[i] > messageKey)
                    messageKey = listMessages[i];
            }

            // A key without a case here is silently dropped and the user gets no error, so each
            // new key added to the enum needs its own branch.
            switch (messageKey)
            {
                // From here on, the properties passed to GenerateMessage are positional arguments
                // of the message identified by the resource key, so their order must match the
                // placeholders of that message text.
                case CircuitBreakerSizingMessageKey.ErrorOnRangeRatingAndApplicationType:
                    GenerateMessage("Sizing.CircuitBreaker.Error.RangeCurrentApplication", SizedComponentId, Guid.Empty, MessageType.Error,
                        ElectricalPropertyBuilder.Build(wishes.ApplicationType),
                        ElectricalPropertyBuilder.Build(wishes.ISizePhase, Power10Ratio.Unit, MksaUnit.Curent)
                        );
                    break;
                case CircuitBreakerSizingMessageKey.ErrorOnMotorMechanism:
                    GenerateMessage("Sizing.CircuitBreaker.Error.MotorMechanism", SizedComponentId, Guid.Empty, MessageType.Error,
                        ElectricalPropertyBuilder.Build(wishes.ApplicationType),
                        ElectricalPropertyBuilder.Build(wishes.ISizePhase, Power10Ratio.Unit, MksaUnit.Curent)
                        );
                    break;
                case CircuitBreakerSizingMessageKey.ErrorOnUsageProtection:
                    GenerateMessage("Sizing.CircuitBreaker.Error.UsageProtection", SizedComponentId, Guid.Empty, MessageType.Error,
                        ElectricalPropertyBuilder.Build(wishes.ApplicationType),
                        ElectricalPropertyBuilder.Build(wishes.ISizePhase, Power10Ratio.Unit, MksaUnit.Curent),
                        ElectricalPropertyBuilder.Build(wishes.Usage)
                        );
                    break;
                // Voltage is passed in volts (Power10Ratio.Unit), in the same unit convention as
                // the sizing current in amperes.
                case CircuitBreakerSizingMessageKey.ErrorOnVoltage:
                    GenerateMessage("Sizing.CircuitBreaker.Error.Voltage", SizedComponentId, Guid.Empty, MessageType.Error,
                        ElectricalPropertyBuilder.Build(wishes.ApplicationType),
                        ElectricalPropertyBuilder.Build(wishes.ISizePhase, Power10Ratio.Unit, MksaUnit.Curent),
                        ElectricalPropertyBuilder.Build(wishes.Usage),
                        ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.Unit, MksaUnit.Voltage)
                        );
                    break;
                // Ikmax is the short-circuit level and is reported in amperes, not kiloamperes,
                // because the ratio is Power10Ratio.Unit.
                case CircuitBreakerSizingMessageKey.ErrorOnShortCircuit:
                    GenerateMessage("Sizing.CircuitBreaker.Error.TenueCourtCircuit", SizedComponentId, Guid.Empty, MessageType.Error,
                        ElectricalPropertyBuilder.Build(wishes.ApplicationType),
                        ElectricalPropertyBuilder.Build(wishes.ISizePhase, Power10Ratio.Unit, MksaUnit.Curent),
                        ElectricalPropertyBuilder.Build(wishes.Usage),
                        ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.Unit, MksaUnit.Voltage),
                        ElectricalPropertyBuilder.Build(wishes.Ikmax, Power10Ratio.Unit, MksaUnit.Curent)
                        );
                    break;
                case CircuitBreakerSizingMessageKey.ErrorOnWithdrawability:
                    GenerateMessage("Sizing.CircuitBreaker.Error.WithDrawability", SizedComponentId, Guid.Empty, MessageType.Error,
                        ElectricalPropertyBuilder.Build(wishes.ApplicationType),
                        ElectricalPropertyBuilder.Build(wishes.ISizePhase, Power10Ratio.Unit, MksaUnit.Curent),
                        ElectricalPropertyBuilder.Build(wishes.Usage),
                        ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.Unit, MksaUnit.Voltage),
                        ElectricalPropertyBuilder.Build(wishes.Ikmax, Power10Ratio.Unit, MksaUnit.Curent)
                        );
                    break;
                case CircuitBreakerSizingMessageKey.ErrorOnDDRAssociation:
                    GenerateMessage("Sizing.CircuitBreaker.Error.AssociationDDR", SizedComponentId, Guid.Empty, MessageType.Error,
                        ElectricalPropertyBuilder.Build(wishes.ApplicationType),
                        ElectricalPropertyBuilder.Build(wishes.ISizePhase, Power10Ratio.Unit, MksaUnit.Curent),
                        ElectricalPropertyBuilder.Build(wishes.Usage),
                        ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.Unit, MksaUnit.Voltage),
                        ElectricalPropertyBuilder.Build(wishes.Ikmax, Power10Ratio.Unit, MksaUnit.Curent),
                        ElectricalPropertyBuilder.Build(wishes.DDRImplementation)
                        );
                    break;
                // From this case on, the earth-leakage implementation of the switchgear item is
                // passed as it stands rather than through ElectricalPropertyBuilder;
                // wishes.SwitchgearItem is dereferenced, so it must be set whenever one of these
                // keys can be reported.
                case CircuitBreakerSizingMessageKey.ErrorOnApplicationType:
                    GenerateMessage("Sizing.CircuitBreaker.Error.TypeApplication", SizedComponentId, Guid.Empty, MessageType.Error,
                        ElectricalPropertyBuilder.Build(wishes.ApplicationType),
                        ElectricalPropertyBuilder.Build(wishes.ISizePhase, Power10Ratio.Unit, MksaUnit.Curent),
                        ElectricalPropertyBuilder.Build(wishes.Usage),
                        ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.Unit, MksaUnit.Voltage),
                        ElectricalPropertyBuilder.Build(wishes.Ikmax, Power10Ratio.Unit, MksaUnit.Curent),
                        wishes.SwitchgearItem.EarthLeakageImplementation
                        );
                    break;
                case CircuitBreakerSizingMessageKey.ErrorOnMesures:
                    GenerateMessage("Sizing.CircuitBreaker.Error.Mesure", SizedComponentId, Guid.Empty, MessageType.Error,
                        ElectricalPropertyBuilder.Build(wishes.ApplicationType),
                        ElectricalPropertyBuilder.Build(wishes.ISizePhase, Power10Ratio.Unit, MksaUnit.Curent),
                        ElectricalPropertyBuilder.Build(wishes.Usage),
                        ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.Unit, MksaUnit.Voltage),
                        ElectricalPropertyBuilder.Build(wishes.Ikmax, Power10Ratio.Unit, MksaUnit.Curent),
                        wishes.SwitchgearItem.EarthLeakageImplementation
                        );
                    break;
                case CircuitBreakerSizingMessageKey.ErrorOnLVTransformerCoordination:
                    GenerateMessage("Sizing.CircuitBreaker.Error.LvTransformerCoordination", SizedComponentId, Guid.Empty, MessageType.Error,
                        ElectricalPropertyBuilder.Build(wishes.ApplicationType),
                        ElectricalPropertyBuilder.Build(wishes.ISizePhase, Power10Ratio.Unit, MksaUnit.Curent),
                        ElectricalPropertyBuilder.Build(wishes.Usage),
                        ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.Unit, MksaUnit.Voltage),
                        ElectricalPropertyBuilder.Build(wishes.Ikmax, Power10Ratio.Unit, MksaUnit.Curent),
                        wishes.SwitchgearItem.EarthLeakageImplementation
                        );
                    break;
                case CircuitBreakerSizingMessageKey.ErrorOnSizingCurrent:
                    GenerateMessage("Sizing.CircuitBreaker.Error.SizingCurrent", SizedComponentId, Guid.Empty, MessageType.Error,
                        ElectricalPropertyBuilder.Build(wishes.ApplicationType),
                        ElectricalPropertyBuilder.Build(wishes.ISizePhase, Power10Ratio.Unit, MksaUnit.Curent),
                        ElectricalPropertyBuilder.Build(wishes.Usage),
                        ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.Unit, MksaUnit.Voltage),
                        ElectricalPropertyBuilder.Build(wishes.Ikmax, Power10Ratio.Unit, MksaUnit.Curent),
                        wishes.SwitchgearItem.EarthLeakageImplementation
                        );
                    break;
                // The allowed polarities are joined into one string so the whole list fits a
                // single message argument.
                case CircuitBreakerSizingMessageKey.ErrorOnPoleNumbers:
                    GenerateMessage("Sizing.CircuitBreaker.Error.PoleNumbers", SizedComponentId, Guid.Empty, MessageType.Error,
                        ElectricalPropertyBuilder.Build(wishes.ApplicationType),
                        ElectricalPropertyBuilder.Build(wishes.ISizePhase, Power10Ratio.Unit, MksaUnit.Curent),
                        ElectricalPropertyBuilder.Build(wishes.Usage),
                        ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.Unit, MksaUnit.Voltage),
                        ElectricalPropertyBuilder.Build(wishes.Ikmax, Power10Ratio.Unit, MksaUnit.Curent),
                        wishes.SwitchgearItem.EarthLeakageImplementation,
                        ElectricalPropertyBuilder.Build(ConvertListPolaritiesToString(wishes.PolarityList))
                        );
                    break;
                // This message carries the polarity, Sea and neutral-to-phase ratio instead of the
                // design values, because these are the inputs from which the pole list is built.
                case CircuitBreakerSizingMessageKey.ErrorOnEmptyPolesList:
                    GenerateMessage("Sizing.CircuitBreaker.Error.EmptyPolesList", SizedComponentId, Guid.Empty, MessageType.Error,
                        ElectricalPropertyBuilder.Build(wishes.Polarity),
                        ElectricalPropertyBuilder.Build(wishes.Sea),
                        ElectricalPropertyBuilder.Build(wishes.NeutralPhaseRatio)
                        );
                    break;
                // Only the voltage is reported, since it is the changed value the message refers
                // to.
                case CircuitBreakerSizingMessageKey.ErrorOnMotorStarterVoltageChanged:
                    GenerateMessage("Sizing.CircuitBreaker.Error.ErrorOnMotorStarterVoltageChanged", SizedComponentId, Guid.Empty, MessageType.Error,
                        ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.Unit, MksaUnit.Voltage)
                        );
                    break;
                // Both UPS coordination messages take no design values; the resource text must
                // therefore contain no placeholders.
                case CircuitBreakerSizingMessageKey.ErrorOnUpsCoordination:
                    GenerateMessage("Sizing.CircuitBreaker.Error.ErrorOnUpsCoordination", SizedComponentId, Guid.Empty, MessageType.Error);
                    break;
                case CircuitBreakerSizingMessageKey.ErrorOnUpsCoordinationOversizeUps:
                    GenerateMessage("Sizing.CircuitBreaker.Error.ErrorOnUpsCoordinationOversizeUps", SizedComponentId, Guid.Empty, MessageType.Error);
                    break;
                // Reports the component name so the user can tell which breaker found no
                // candidate.
                case CircuitBreakerSizingMessageKey.ErrorOnNoCircuitBreaker:
                    GenerateMessage("Sizing.CircuitBreaker.Error.ErrorOnNoCircuitBreaker", SizedComponentId, Guid.Empty, MessageType.Error,
                        ElectricalPropertyBuilder.Build(ComponentName.ToString()));
                    break;
            }
        }
        #endregion
    }
}
