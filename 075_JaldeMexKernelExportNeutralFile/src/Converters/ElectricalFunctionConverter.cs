using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.Kernel.ExportNeutralFile.Data;
using System.Collections.Generic;
using System;
using JaldeMex.CustomerSoftware.Kernel.Logging;
namespace JaldeMex.Kernel.ExportNeutralFile.Converters
{
    /// <summary>
    /// Builds one exchange-file function entry per network component, choosing its role from the
    /// owning block and the component type, then adding one property set per operating mode.
    /// </summary>
    internal class ElectricalFunctionConverter
    {
        #region Methods - Internal

        /// <summary>
        /// Components are copied by id in list order, so Components[i] always matches
        /// components[i]. An empty list yields an empty array, not null. Every key in the
        /// component's exploitation dictionary must exist in exploitationModes, or the mode lookup
        /// throws.
        /// </summary>
        internal static ElectricalFunction CreateElectricalFunction
            (
                ElectricalNetworkComponent netComponent,
                List<ElectricalComponent> components,
                Dictionary<Guid, ElectricalNetworkExploitationMode> exploitationModes,
                NetworkCalculationController networkCalculationController
            )
        {
            var newFunction = new ElectricalFunction { Components = new string[components.Count] };
            // Membership of a coupler block takes precedence over the component's own type, so a
            // coupler block member is exported as coupling even if its type would map to another
            // role.
            if (netComponent.OwnerFunctionalBlock is JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks.CouplerBlock)
            {
                newFunction.CouplingFunction = new ElectricalFunction_Coupling();
                FindCouplerType(netComponent, newFunction);
            }
            else
            {
                // Exactly one role property is set per entry. A type not listed here leaves every
                // role null, and the entry still gets its component ids and operating modes.
                switch (netComponent.ElectricalNetworkComponentType) 
                {
                    case ElectricalNetworkComponentTypeEnumeration.ElectricalNetworkComponentTypeLoads:
                    case ElectricalNetworkComponentTypeEnumeration.ElectricalNetworkComponentTypeAsynchronousMotor:
                    case ElectricalNetworkComponentTypeEnumeration.NetLoad:
                    case ElectricalNetworkComponentTypeEnumeration.NetAsynchronousMotor:
                    case ElectricalNetworkComponentTypeEnumeration.NetBtsLighting:
					// Share components are exported with the receiver role, next to loads and
					// motors.
					case ElectricalNetworkComponentTypeEnumeration.ElectricalNetworkComponentTypeShare:
						newFunction.ReceiverFunction = new ElectricalFunction_Receiver();
                        FindReceiverType(netComponent, newFunction);
                        break;

                    case ElectricalNetworkComponentTypeEnumeration.ElectricalNetworkComponentTypeSources:
                    case ElectricalNetworkComponentTypeEnumeration.ElectricalNetworkComponentTypeGenerator:
                    case ElectricalNetworkComponentTypeEnumeration.NetSource:
                    case ElectricalNetworkComponentTypeEnumeration.NetSynchronousGenerator:
                    case ElectricalNetworkComponentTypeEnumeration.NetLVNetworkFeeder:
                    case ElectricalNetworkComponentTypeEnumeration.NetUps:
                    // Interface transformers and compensation are exported as sources, not
                    // converters. FindSourceType then leaves their subtype unspecified unless the
                    // object is a NetSource or NetUps.
                    case ElectricalNetworkComponentTypeEnumeration.ElectricalNetworkComponentTypeInterfaceTransformer:
                    case ElectricalNetworkComponentTypeEnumeration.ElectricalNetworkComponentTypeCompensation:
                        newFunction.SourceFunction = new ElectricalFunction_Source();
                        FindSourceType(netComponent, newFunction);
                        break;

                    case ElectricalNetworkComponentTypeEnumeration.ElectricalNetworkComponentTypeBts:
                    case ElectricalNetworkComponentTypeEnumeration.ElectricalNetworkComponentTypeMediumVoltageCable:
                    case ElectricalNetworkComponentTypeEnumeration.ElectricalNetworkComponentTypeLineResistance:
                    case ElectricalNetworkComponentTypeEnumeration.NetBts:
                    case ElectricalNetworkComponentTypeEnumeration.NetMVCable:
                    case ElectricalNetworkComponentTypeEnumeration.NetCable:
                        newFunction.TransmissionFunction = new ElectricalFunction_Transmission();
                        FindTransmissionType(netComponent, newFunction);
                        break;

                    case ElectricalNetworkComponentTypeEnumeration.ElectricalNetworkComponentTypeRowTransformer:
                    case ElectricalNetworkComponentTypeEnumeration.ElectricalNetworkComponentTypePowerTransformer:
                    case ElectricalNetworkComponentTypeEnumeration.NetPowerTransformer:
                    case ElectricalNetworkComponentTypeEnumeration.NetLVPowerTransformer:
                        newFunction.ConverterFunction = new ElectricalFunction_Converter();
                        FindConverterType(netComponent, newFunction);
                        break;

                    case ElectricalNetworkComponentTypeEnumeration.ElectricalNetworkComponentTypeDistribution:
					case ElectricalNetworkComponentTypeEnumeration.ElectricalNetworkComponentTypeBusBar:
					case ElectricalNetworkComponentTypeEnumeration.NetBusbar:
					case ElectricalNetworkComponentTypeEnumeration.NetBtsDistribution:
					// The Coupler component type falls under distribution here. Only membership of
					// a coupler block produces the coupling role.
					case ElectricalNetworkComponentTypeEnumeration.ElectricalNetworkComponentTypeCoupler:
						newFunction.DistributionFunction = new ElectricalFunction_Distribution();
                        FindDistributionType(netComponent, newFunction);
                        break;

                    case ElectricalNetworkComponentTypeEnumeration.ElectricalNetworkComponentTypeSwitchGear:
                    case ElectricalNetworkComponentTypeEnumeration.ElectricalNetworkComponentTypeSwitchCb:
					case ElectricalNetworkComponentTypeEnumeration.ElectricalNetworkComponentTypeSwitchCons:
					case ElectricalNetworkComponentTypeEnumeration.ElectricalNetworkComponentTypeSoftStarter:
					case ElectricalNetworkComponentTypeEnumeration.ElectricalNetworkComponentTypeSwitchFuse:
					case ElectricalNetworkComponentTypeEnumeration.ElectricalNetworkComponentTypeSwitchLbs:
					case ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker:
					case ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit:
					case ElectricalNetworkComponentTypeEnumeration.NetSwitch:
					case ElectricalNetworkComponentTypeEnumeration.NetMVSwitchgear:
					case ElectricalNetworkComponentTypeEnumeration.NetMVProtection:
						newFunction.SwitchgearFunction = new ElectricalFunction_Switchgear();
                        FindProtection(newFunction);
                        break;

					// Capacitors get an empty capacitor role with no subtype lookup.
					case ElectricalNetworkComponentTypeEnumeration.ElectricalNetworkComponentTypeCapacitorCompensation:
					case ElectricalNetworkComponentTypeEnumeration.NetCapacitor:
						newFunction.CapacitorFunction = new ElectricalFunction_Capacitor();   
                        break;
                }
            }

            for (int i = 0; i < components.Count; i++)
            {
                newFunction.Components[i] = components[i].id;
            }

            // Operating modes are filled after the role is chosen. An exception raised there is
            // logged and rethrown, so no partial entry is returned.
            CreateExploitationModes(netComponent, newFunction, exploitationModes, networkCalculationController);

            return newFunction;
        }
        
        #endregion

        #region Methods - private

        private static void FindCouplerType(ElectricalNetworkComponent netComponent, ElectricalFunction newFunction)
        {
            newFunction.CouplingFunction = new ElectricalFunction_Coupling();
        }

        /// <summary>
        /// Fills ExploitationModes.Properties with one element per key of the component's
        /// exploitation dictionary, in that dictionary's enumeration order. For example, three
        /// modes give a three-element array with indices 0 to 2.
        /// </summary>
        private static void CreateExploitationModes
            (
            ElectricalNetworkComponent netComponent,
            ElectricalFunction newFunction,
            Dictionary<Guid, ElectricalNetworkExploitationMode> exploitationModes,
            NetworkCalculationController networkCalculationController
            )
        {
            try
            {
                int index = 0;



                newFunction.ExploitationModes = new ElectricalFunctionExploitationModes();
                newFunction.ExploitationModes.Properties = new ElectricalFunctionExploitationModesProperties[netComponent.ExploitationElectricalComponentDictionary.Count];

                CalculationComponent calcComponent = null;

                // A component found in both calculation dictionaries takes its power-source
                // calculation, because that lookup runs second and overwrites this one. If it is
                // in neither, calcComponent stays null and no voltage-drop or short-circuit data
                // is written.
                if (networkCalculationController.NetworkComponentCalculationDictionary.ContainsKey(netComponent.Id))
                    calcComponent = networkCalculationController.NetworkComponentCalculationDictionary[netComponent.Id];

                if (networkCalculationController.NetworkPowerSourceCalculationDictionary.ContainsKey(netComponent.Id))
                    calcComponent = networkCalculationController.NetworkPowerSourceCalculationDictionary[netComponent.Id];

                foreach (var idExp in netComponent.ExploitationElectricalComponentDictionary.Keys)
                {
                    ElectricalFunctionExploitationModesProperties property = new ElectricalFunctionExploitationModesProperties();

                    // Uses the exchange-file id of the mode rather than its Guid key, so the
                    // serialized file refers to mode entries by id.
                    property.ExploitationMode = exploitationModes[idExp].id;


                    ExploitationElectricalNetworkComponent exploComponent =
                        netComponent.ExploitationElectricalComponentDictionary[idExp];

                    property.CurrentNeutralDemand = exploComponent.CurrentDemandNeutral.Value;
                    // Each ...Specified flag follows the serializer's convention: when it is
                    // false, the value is omitted from the file. A value of exactly zero is
                    // therefore written as absent, not as 0.
                    property.CurrentNeutralDemandSpecified = property.CurrentNeutralDemand != 0;
                    property.IsVoltageDefined = exploComponent.IsVoltageDefined.Value;
                    // Always specified, so false is written explicitly instead of being dropped.
                    property.IsVoltageDefinedSpecified = true;
                    property.THDI = exploComponent.Thdi3.Value;
                    property.THDISpecified = property.THDI != 0;

                    // Each phase records apparent power only. Any other quantities held on the
                    // per-phase power object are not exported.
                    property.ElectricalPowerSource = new ThreePhasesElectricalPower
                    {
                        Phase1 = exploComponent.SourcePower.ElectricalPowerPhase1.ApparentPower,
                        Phase1Specified = exploComponent.SourcePower.ElectricalPowerPhase1.ApparentPower != 0,
                        Phase2 = exploComponent.SourcePower.ElectricalPowerPhase2.ApparentPower,
                        Phase2Specified = exploComponent.SourcePower.ElectricalPowerPhase2.ApparentPower != 0,
                        Phase3 = exploComponent.SourcePower.ElectricalPowerPhase3.ApparentPower,
                        Phase3Specified = exploComponent.SourcePower.ElectricalPowerPhase3.ApparentPower != 0,
                    };

                    property.ElectricalPowerDemand = new ThreePhasesElectricalPower
                    {
                        Phase1 = exploComponent.PowerDemand.ElectricalPowerPhase1.ApparentPower,
                        Phase1Specified = exploComponent.PowerDemand.ElectricalPowerPhase1.ApparentPower != 0,
                        Phase2 = exploComponent.PowerDemand.ElectricalPowerPhase2.ApparentPower,
                        Phase2Specified = exploComponent.PowerDemand.ElectricalPowerPhase2.ApparentPower != 0,
                        Phase3 = exploComponent.PowerDemand.ElectricalPowerPhase3.ApparentPower,
                        Phase3Specified = exploComponent.PowerDemand.ElectricalPowerPhase3.ApparentPower != 0
                    };
                    property.ElectricalPowerDistorting = new ThreePhasesElectricalPower
                    {
                        Phase1 = exploComponent.DistortingPowerDemand.ElectricalPowerPhase1.ApparentPower,
                        Phase1Specified = exploComponent.DistortingPowerDemand.ElectricalPowerPhase1.ApparentPower != 0,
                        Phase2 = exploComponent.DistortingPowerDemand.ElectricalPowerPhase2.ApparentPower,
                        Phase2Specified = exploComponent.DistortingPowerDemand.ElectricalPowerPhase2.ApparentPower != 0,
                        Phase3 = exploComponent.DistortingPowerDemand.ElectricalPowerPhase3.ApparentPower,
                        Phase3Specified = exploComponent.DistortingPowerDemand.ElectricalPowerPhase3.ApparentPower != 0,
                    };

                    property.CurrentDemand = new ThreePhasesCurrent
                    {
                        Phase1 = exploComponent.CurrentDemand1.Value,
                        Phase1Specified = exploComponent.CurrentDemand1.Value != 0,
                        Phase2 = exploComponent.CurrentDemand2.Value,
                        Phase2Specified = exploComponent.CurrentDemand2.Value != 0,
                        Phase3 = exploComponent.CurrentDemand3.Value,
                        Phase3Specified = exploComponent.CurrentDemand3.Value != 0,
                    };


                    // Calculated values are exported only for modes present in the calculation
                    // results. For the other modes, voltage drops and short-circuit currents stay
                    // null and are left out.
                    if ((calcComponent != null) && calcComponent.ExploitationComponentCalculationDictionary.ContainsKey(idExp))
                    {

                        var exploitationComponentCalculation = calcComponent.ExploitationComponentCalculationDictionary[idExp];




                        // Cumulated drop comes from TotalVoltageDrop, while the next block takes
                        // InnerVoltageDrop, the drop for this component alone. Keep the two
                        // sources distinct.
                        property.CumulatedVoltageDrop = new VoltageDrop
                        {
                            Phase1Neutral = exploitationComponentCalculation.TotalVoltageDrop.Phase1NeutralVoltageDrop,
                            Phase1NeutralSpecified = exploitationComponentCalculation.TotalVoltageDrop.Phase1NeutralVoltageDrop != 0,
                            Phase1Phase2 = exploitationComponentCalculation.TotalVoltageDrop.Phase1Phase2VoltageDrop,
                            Phase1Phase2Specified = exploitationComponentCalculation.TotalVoltageDrop.Phase1Phase2VoltageDrop != 0,
                            Phase1Phase3 = exploitationComponentCalculation.TotalVoltageDrop.Phase1Phase3VoltageDrop,
                            Phase1Phase3Specified = exploitationComponentCalculation.TotalVoltageDrop.Phase1Phase3VoltageDrop != 0,
                            Phase2Neutral = exploitationComponentCalculation.TotalVoltageDrop.Phase2NeutralVoltageDrop,
                            Phase2NeutralSpecified = exploitationComponentCalculation.TotalVoltageDrop.Phase2NeutralVoltageDrop != 0,
                            Phase2Phase3 = exploitationComponentCalculation.TotalVoltageDrop.Phase2Phase3VoltageDrop,
                            Phase2Phase3Specified = exploitationComponentCalculation.TotalVoltageDrop.Phase2Phase3VoltageDrop != 0,
                            Phase3Neutral = exploitationComponentCalculation.TotalVoltageDrop.Phase3NeutralVoltageDrop,
                            Phase3NeutralSpecified = exploitationComponentCalculation.TotalVoltageDrop.Phase3NeutralVoltageDrop != 0,
                            ThreePhases = exploitationComponentCalculation.TotalVoltageDrop.ThreePhasedVoltageDrop,
                            ThreePhasesSpecified = exploitationComponentCalculation.TotalVoltageDrop.ThreePhasedVoltageDrop != 0
                        };

                        property.InnerVoltageDrop = new VoltageDrop
                        {
                            Phase1Neutral = exploitationComponentCalculation.InnerVoltageDrop.Phase1NeutralVoltageDrop,
                            Phase1NeutralSpecified = exploitationComponentCalculation.InnerVoltageDrop.Phase1NeutralVoltageDrop != 0,
                            Phase1Phase2 = exploitationComponentCalculation.InnerVoltageDrop.Phase1Phase2VoltageDrop,
                            Phase1Phase2Specified = exploitationComponentCalculation.InnerVoltageDrop.Phase1Phase2VoltageDrop != 0,
                            Phase1Phase3 = exploitationComponentCalculation.InnerVoltageDrop.Phase1Phase3VoltageDrop,
                            Phase1Phase3Specified = exploitationComponentCalculation.InnerVoltageDrop.Phase1Phase3VoltageDrop != 0,
                            Phase2Neutral = exploitationComponentCalculation.InnerVoltageDrop.Phase2NeutralVoltageDrop,
                            Phase2NeutralSpecified = exploitationComponentCalculation.InnerVoltageDrop.Phase2NeutralVoltageDrop != 0,
                            Phase2Phase3 = exploitationComponentCalculation.InnerVoltageDrop.Phase2Phase3VoltageDrop,
                            Phase2Phase3Specified = exploitationComponentCalculation.InnerVoltageDrop.Phase2Phase3VoltageDrop != 0,
                            Phase3Neutral = exploitationComponentCalculation.InnerVoltageDrop.Phase3NeutralVoltageDrop,
                            Phase3NeutralSpecified = exploitationComponentCalculation.InnerVoltageDrop.Phase3NeutralVoltageDrop != 0,
                            ThreePhases = exploitationComponentCalculation.InnerVoltageDrop.ThreePhasedVoltageDrop,
                            ThreePhasesSpecified = exploitationComponentCalculation.InnerVoltageDrop.ThreePhasedVoltageDrop != 0
                        };

                        // Each upstream connection must contain idExp, or the indexer throws and
                        // the whole export fails through the catch below. When several connections
                        // carry a short-circuit set, the last one enumerated is kept. With no
                        // upstream connection, the short-circuit current stays null.
                        foreach (var conn in calcComponent.UpstreamConnectionDictionary.Values)
                        {
                            var expCalConn = conn.ExploitationCalculationConnexionDictionary[idExp];

                            if ((expCalConn != null) && (expCalConn.ShortCircuitSetValue != null))
                            {
                                property.ShortCircuitCurrent = new ShortCircuitCurrent
                                {
                                    IK3Max = expCalConn.ShortCircuitSetValue.Ik3Max,
                                    IK3MaxSpecified = expCalConn.ShortCircuitSetValue.Ik3Max != 0,
                                    IK1Max = expCalConn.ShortCircuitSetValue.Ik1Max,
                                    IK1MaxSpecified = expCalConn.ShortCircuitSetValue.Ik1Max != 0,
                                    IK1Min = expCalConn.ShortCircuitSetValue.Ik1Min,
                                    IK1MinSpecified = expCalConn.ShortCircuitSetValue.Ik1Min != 0,
                                    IK2Max = expCalConn.ShortCircuitSetValue.Ik2Max,
                                    IK2MaxSpecified = expCalConn.ShortCircuitSetValue.Ik2Max != 0,
                                    IK2Min = expCalConn.ShortCircuitSetValue.Ik2Min,
                                    IK2MinSpecified = expCalConn.ShortCircuitSetValue.Ik2Min != 0,
                                    If2Max = expCalConn.ShortCircuitSetValue.If2Max,
                                    If2MaxSpecified = expCalConn.ShortCircuitSetValue.If2Max != 0,
                                    If2Min = expCalConn.ShortCircuitSetValue.If2Min,
                                    If2MinSpecified = expCalConn.ShortCircuitSetValue.If2Min != 0,
                                    If = expCalConn.ShortCircuitSetValue.If,
                                    IfSpecified = expCalConn.ShortCircuitSetValue.If != 0,
                                    IP3 = expCalConn.ShortCircuitSetValue.IP3,
                                    IP3Specified = expCalConn.ShortCircuitSetValue.IP3 != 0,

                                };
                            }

                        }


                    }

                    // The index follows the foreach, so the array is filled densely in key order.
                    newFunction.ExploitationModes.Properties[index] = property;
                    index++;
                }

            }
            catch (Exception ex)
            {
                // Logged at Info level, then rethrown unchanged with throw, which preserves the
                // original stack trace for the caller.
                Log4NetLogger.Info(typeof(ElectricalFunctionConverter), string.Format("Error in function CreateExploitationModes"));
                Log4NetLogger.Info(typeof(ElectricalFunctionConverter), ex);
                throw;
            }


        }

        /// <summary>
        /// TypeSpecified is set first and cleared only if no known class matches. In that case the
        /// distribution entry is written with no subtype.
        /// </summary>
        private static void FindDistributionType(ElectricalNetworkComponent netComponent, ElectricalFunction newFunction)
        {
            newFunction.DistributionFunction.TypeSpecified = true;

            // Each match returns at once, so at most one type is assigned and the TypeSpecified
            // reset at the end is skipped.
            if (netComponent is NetBusbar)
            {
                newFunction.DistributionFunction.Type = ElectricalFunction_DistributionType.Busbar;
                return;
            }

            if (netComponent is NetBtsDistribution)
            {
                newFunction.DistributionFunction.Type = ElectricalFunction_DistributionType.DistributionBusbarTrunkingSystem;
                return;
            }
            newFunction.DistributionFunction.TypeSpecified = false;
        }


        /// <summary>
        /// Same pattern as the distribution lookup. Row and power transformer types with no
        /// matching class are exported without a converter subtype.
        /// </summary>
        private static void FindConverterType(ElectricalNetworkComponent netComponent, ElectricalFunction newFunction)
        {
            newFunction.ConverterFunction.TypeSpecified = true;
            // The LV test runs before the general power transformer test. If an LV transformer
            // also passed the second test, swapping the order would label it MV/LV.
            if (netComponent is NetLVPowerTransformer)
            {
                newFunction.ConverterFunction.Type = ElectricalFunction_ConverterType.TransformerLVLV;
                return;
            }
            if (netComponent is NetPowerTransformer)
            {
                newFunction.ConverterFunction.Type = ElectricalFunction_ConverterType.TransformerMVLV;
                return;
            }
            newFunction.ConverterFunction.TypeSpecified = false;


        }

        /// <summary>
        /// Both MV cables and other cables map to Cable. They are checked separately, so the file
        /// does not tell them apart.
        /// </summary>
        private static void FindTransmissionType(ElectricalNetworkComponent netComponent, ElectricalFunction newFunction)
        {
            newFunction.TransmissionFunction.TypeSpecified = true;

            if (netComponent is NetBts)
            {
                newFunction.TransmissionFunction.Type = ElectricalFunction_TransmissionType.TransmissionBusbarTrunkingSystem;
                return;
            }
            if (netComponent is NetMVCable)
            {
                newFunction.TransmissionFunction.Type = ElectricalFunction_TransmissionType.Cable;
                return;
            }
            if (netComponent is NetCable)
            {
                newFunction.TransmissionFunction.Type = ElectricalFunction_TransmissionType.Cable;
                return;
            }

            newFunction.TransmissionFunction.TypeSpecified = false;
        }

        /// <summary>
        /// Within NetSource, MVsource is the default. Each later match overwrites it, so an object
        /// matching both subclass tests ends as LVsource.
        /// </summary>
        private static void FindSourceType(ElectricalNetworkComponent netComponent, ElectricalFunction newFunction)
        {
            
            newFunction.SourceFunction.TypeSpecified = true;

            if (netComponent is NetSource)
            {
                newFunction.SourceFunction.Type = ElectricalFunction_SourceType.MVsource;
                if (netComponent is NetSynchronousGenerator)
                {
                    newFunction.SourceFunction.Type = ElectricalFunction_SourceType.Generator;

                }
                // This test is not an else branch, so it wins over Generator if both match.
                if (netComponent is NetLvNetworkFeeder)
                {
                    newFunction.SourceFunction.Type = ElectricalFunction_SourceType.LVsource;
                }
                return;
            }            
            // UPS is checked only after NetSource fails, so a UPS that is also a NetSource is
            // labelled by the NetSource branch.
            if (netComponent is NetUps)
            {                
                newFunction.SourceFunction.Type = ElectricalFunction_SourceType.UninterruptedPowerSupply;
                return;
            }

            newFunction.SourceFunction.TypeSpecified = false;
        }

        /// <summary>
        /// Any NetLoad gets a receiver subtype, with Passive as the fallback when it is none of
        /// motor, lighting or socket. Components that are not loads get a subtype only for lighting
        /// busbar trunking.
        /// </summary>
        private static void FindReceiverType(ElectricalNetworkComponent netComponent, ElectricalFunction newFunction)
        {
            newFunction.ReceiverFunction.TypeSpecified = true;

            if (netComponent is NetLoad)
            {
                newFunction.ReceiverFunction.Type = ElectricalFunction_ReceiverType.Passive;
                // Motor is tested before lighting and socket, so the first matching subclass
                // decides the subtype.
                if (netComponent is NetAsynchronousMotor)
                {
                    newFunction.ReceiverFunction.Type = ElectricalFunction_ReceiverType.Motor;
                    return;
                }
                if (netComponent is NetLighting)
                {
                    newFunction.ReceiverFunction.Type = ElectricalFunction_ReceiverType.Lighting;
                    return;
                }
                if (netComponent is NetSocket)
                {
                    newFunction.ReceiverFunction.Type = ElectricalFunction_ReceiverType.Socket;
                    return;
                }
                return;
            }


            
            // Reached only for components that are not a NetLoad, so a lighting trunking object
            // that is also a NetLoad would be exported as Passive.
            if (netComponent is NetBtsLighting)
            {
                newFunction.ReceiverFunction.Type = ElectricalFunction_ReceiverType.LightingBusbarTrunkingSystem;
                return;
            }

            newFunction.ReceiverFunction.TypeSpecified = false;
        }

        /// <summary>
        /// Replaces the switchgear object that was just created by the caller. The role stays
        /// non-null with no subtype or protection details.
        /// </summary>
        private static void FindProtection(ElectricalFunction newFunction)
        {
            newFunction.SwitchgearFunction = new ElectricalFunction_Switchgear();
            
        }
        #endregion


    }
}
