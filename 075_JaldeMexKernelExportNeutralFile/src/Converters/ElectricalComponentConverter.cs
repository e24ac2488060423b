using JaldeMex.Kernel.ExportNeutralFile.Data;
using JaldeMex.Kernel.ExportNeutralFile.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using ElectricalComponent = JaldeMex.Kernel.ExportNeutralFile.Data.ElectricalComponent;
using LVNetworkFeeder = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.LVNetworkFeeder;
using PowerTransformer = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.PowerTransformer;
using Bts = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Bts;
using UpsSolution = JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.UpsSolution;
using UpsR1R2Connection = JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations.UpsR1R2Connection;
using NetBtsDistribution = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetBtsDistribution;
using NetCable = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetCable;
using NetCapacitor = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetCapacitor;
using NetCircuitBreaker = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetCircuitBreaker;
using NetFuseCombinationUnit = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetFuseCombinationUnit;
using NetLighting = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetLighting;
using NetLoad = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetLoad;
using NetLvNetworkFeeder = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetLvNetworkFeeder;
using NetMotor = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetAsynchronousMotor;
using NetAsynchronousMotor = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetAsynchronousMotor;
using NetMVCable = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetMVCable;
using NetPowerTransformer = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetPowerTransformer;
using NetLVPowerTransformer = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetLVPowerTransformer;
using NetSocket = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetSocket;
using NetSource = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetSource;
using NetSurgeArrester = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetSurgeArrester;
using NetSwitch = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetSwitch;
using NetMVSwitchgear = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetMVSwitchgear;
using NetBts = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetBts;
using NetBusbar = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetBusbar;
using NetBtsLighting = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetBtsLighting;
using NetSynchronousGenerator = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetSynchronousGenerator;
using NetUps = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetUps;
using NetVariableSpeedDrive = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetVariableSpeedDrive;
using NetMVProtection = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetMVProtection;

namespace JaldeMex.Kernel.ExportNeutralFile.Converters
{
    using System;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.Logging;

    #region ElectricalComponentConverter class

    /// <summary>
    /// Builds one exchange-file record per network component. Every public factory draws a new id
    /// from ReferenceIdGenerator, so calling a factory twice for the same component gives two
    /// records with different ids. Each factory logs a failure and then rethrows it with "throw;",
    /// which keeps the original stack trace for the caller.
    /// </summary>
    internal class ElectricalComponentConverter
    {
        /// <summary>
        /// A plain source record carries only its name and an empty source block. It has no
        /// earthing resistances and no transformer or generator detail.
        /// </summary>
        internal static ElectricalComponent CreateNetSource(NetSource netSource)
        {
            try
            {
                // The id is drawn before any field is read. If a later step throws, that id is
                // already used, so the ids in a file can have gaps.
                var currentElectricalComponent = new ElectricalComponent() { id = ReferenceIdGenerator.NextElectricalComponentID };

                currentElectricalComponent.FunctionalName = netSource.Name.Value;

                currentElectricalComponent.SourceComponent = new ElectricalComponent_Source();

                return currentElectricalComponent;
            }
            catch (Exception ex)
            {
                // This logs at Info level and then rethrows, so the caller still sees the failure
                // and decides whether to skip the component or abort the export.
                Log4NetLogger.Info(typeof (ElectricalComponentConverter), ex);
                throw;
            }
        }

        

        /// <summary>
        /// Exports an LV network feeder as a source that carries only its earthing resistances Ra
        /// and Rb.
        /// </summary>
        internal static ElectricalComponent CreateNetLvNetworkFeeder(NetLvNetworkFeeder netLvNetworkFeeder)
        {
            try
            {
                var currentElectricalComponent = new ElectricalComponent() { id = ReferenceIdGenerator.NextElectricalComponentID };

                currentElectricalComponent.FunctionalName = netLvNetworkFeeder.Name.Value;

                currentElectricalComponent.SourceComponent = new ElectricalComponent_Source();
                currentElectricalComponent.SourceComponent.Properties = new ElectricalComponent_SourceProperties();
                // This cast assumes the feeder's ElectricalComponent is an LVNetworkFeeder. Any
                // other type throws InvalidCastException, which the outer catch logs and rethrows.
                currentElectricalComponent.SourceComponent.Properties.EarthingMassResistanceRa = ((LVNetworkFeeder)netLvNetworkFeeder.ElectricalComponent).Ra.Value;
                currentElectricalComponent.SourceComponent.Properties.SecondaryEarthingResistanceRb = ((LVNetworkFeeder)netLvNetworkFeeder.ElectricalComponent).Rb.Value;
                // A resistance of exactly zero is treated as not set. Clearing its Specified flag
                // leaves it out of the file instead of writing 0. For example, Ra = 0 is omitted,
                // while Ra = 0.5 is written.
                currentElectricalComponent.SourceComponent.Properties.EarthingMassResistanceRaSpecified = (currentElectricalComponent.SourceComponent.Properties.EarthingMassResistanceRa != 0);
                currentElectricalComponent.SourceComponent.Properties.SecondaryEarthingResistanceRbSpecified = (currentElectricalComponent.SourceComponent.Properties.SecondaryEarthingResistanceRb != 0);

                return currentElectricalComponent;
            }
            catch (Exception ex)
            {
                Log4NetLogger.Info(typeof (ElectricalComponentConverter), ex);
                throw;
            }
        }

        /// <summary>
        /// Exports a power transformer as a source with Ra and Rb. The MV/LV transformer block is
        /// nested as the source's Item, and it in turn holds an empty LV/LV block.
        /// </summary>
        internal static ElectricalComponent CreateNetPowerTransformer(NetPowerTransformer netPowerTransformer)
        {
            try
            {

                var currentElectricalComponent = new ElectricalComponent() { id = ReferenceIdGenerator.NextElectricalComponentID };

                currentElectricalComponent.FunctionalName = netPowerTransformer.Name.Value;

                currentElectricalComponent.SourceComponent = new ElectricalComponent_Source();
                currentElectricalComponent.SourceComponent.Properties = new ElectricalComponent_SourceProperties();
                currentElectricalComponent.SourceComponent.Properties.EarthingMassResistanceRa = netPowerTransformer.ElectricalComponent.Ra.Value;
                currentElectricalComponent.SourceComponent.Properties.SecondaryEarthingResistanceRb = netPowerTransformer.ElectricalComponent.Rb.Value;

                // Zero means not set here as well, the same rule as the feeder. This differs from
                // CreateNetLVPowerTransformer, which always marks Ra and Rb as specified.
                currentElectricalComponent.SourceComponent.Properties.EarthingMassResistanceRaSpecified = (currentElectricalComponent.SourceComponent.Properties.EarthingMassResistanceRa != 0);
                currentElectricalComponent.SourceComponent.Properties.SecondaryEarthingResistanceRbSpecified = (currentElectricalComponent.SourceComponent.Properties.SecondaryEarthingResistanceRb != 0);

                // This placeholder is always replaced further down by the real transformer block
                // before the method returns.
                currentElectricalComponent.SourceComponent.Item = new object();

                var mvLvTransformer = new ElectricalComponent_MvLvTransformer();
             
                mvLvTransformer.Properties = new ElectricalComponent_MvLvTransformerProperties();
                mvLvTransformer.Properties.Frequency = netPowerTransformer.ElectricalComponent.Frequency.Value;
                mvLvTransformer.Properties.Insulation = netPowerTransformer.ElectricalComponent.Insulation.Value;
                mvLvTransformer.Properties.LossesType = netPowerTransformer.ElectricalComponent.LossesType.Value;
                // The no-load output voltage is written as text through the default ToString, so
                // its decimal separator follows the current culture.
                mvLvTransformer.Properties.NoLoadOutputVoltage = (netPowerTransformer.ElectricalComponent.VrOutputNoLoad.Value).ToString();
                mvLvTransformer.Properties.PrimaryConnectionType = netPowerTransformer.ElectricalComponent.ConnectionInput.Value;
                mvLvTransformer.Properties.SecondaryConnectionType = netPowerTransformer.ElectricalComponent.ConnectionOutput.Value;
                mvLvTransformer.Properties.RatedPower = netPowerTransformer.ElectricalComponent.Pr.Value;
                mvLvTransformer.Properties.ShortCircuitVoltage = netPowerTransformer.ElectricalComponent.Ukr.Value;
                // Frequency and rated power are written only when they are non-zero. The
                // connection types, insulation and losses type have no Specified flag and are
                // always copied.
                mvLvTransformer.Properties.FrequencySpecified = (mvLvTransformer.Properties.Frequency != 0);
                mvLvTransformer.Properties.RatedPowerSpecified = (mvLvTransformer.Properties.RatedPower != 0);

                // The LV/LV block is attached with empty properties. This transformer kind has no
                // K1, polarity or type to fill in.
                mvLvTransformer.Item = new ElectricalComponent_LvLvTransformer();
                mvLvTransformer.Item.Properties = new ElectricalComponent_LvLvTransformerProperties();

                currentElectricalComponent.SourceComponent.Item = mvLvTransformer;

                return currentElectricalComponent;
            }
            catch (Exception ex)
            {
                Log4NetLogger.Info(typeof (ElectricalComponentConverter), ex);
                throw;
            }
        }

        /// <summary>
        /// Exports an LV/LV transformer. It uses the same source and MV/LV layout as
        /// CreateNetPowerTransformer, but also fills the nested LV/LV block.
        /// </summary>
        internal static ElectricalComponent CreateNetLVPowerTransformer(NetLVPowerTransformer netLvPowerTransformer)
        {
            try
            {
                var electricalComponent = new ElectricalComponent {id = ReferenceIdGenerator.NextElectricalComponentID, FunctionalName = netLvPowerTransformer.Name.Value, SourceComponent = new ElectricalComponent_Source()};

                electricalComponent.SourceComponent.Properties = new ElectricalComponent_SourceProperties();
                // The ElectricalComponent is cast to PowerTransformer for the shared transformer
                // ratings. K1, PrimaryPolarity and Type further down are read without that cast.
                electricalComponent.SourceComponent.Properties.EarthingMassResistanceRa = ((PowerTransformer)netLvPowerTransformer.ElectricalComponent).Ra.Value;
                // Unlike the MV/LV transformer, Ra, Rb, frequency and rated power are always
                // marked as specified here. A value of zero is therefore written as 0, not left
                // out.
                electricalComponent.SourceComponent.Properties.EarthingMassResistanceRaSpecified = true;
                electricalComponent.SourceComponent.Properties.SecondaryEarthingResistanceRb = ((PowerTransformer)netLvPowerTransformer.ElectricalComponent).Rb.Value;
                electricalComponent.SourceComponent.Properties.SecondaryEarthingResistanceRbSpecified = true;

                // This placeholder is overwritten at the end of the method.
                electricalComponent.SourceComponent.Item = new object();
                var currentMvLvTransformer = new ElectricalComponent_MvLvTransformer
                                             {
                                                 Properties =
                                                     new ElectricalComponent_MvLvTransformerProperties
                                                     {
                                                         Frequency = ((PowerTransformer)netLvPowerTransformer.ElectricalComponent).Frequency.Value,
                                                         FrequencySpecified = true,
                                                         Insulation = ((PowerTransformer)netLvPowerTransformer.ElectricalComponent).Insulation.Value,
                                                         LossesType = ((PowerTransformer)netLvPowerTransformer.ElectricalComponent).LossesType.Value,
                                                         NoLoadOutputVoltage = (((PowerTransformer)netLvPowerTransformer.ElectricalComponent).VrOutputNoLoad.Value).ToString(),
                                                         PrimaryConnectionType = ((PowerTransformer)netLvPowerTransformer.ElectricalComponent).ConnectionInput.Value,
                                                         RatedPower = ((PowerTransformer)netLvPowerTransformer.ElectricalComponent).Pr.Value,
                                                         RatedPowerSpecified = true,
                                                         SecondaryConnectionType = ((PowerTransformer)netLvPowerTransformer.ElectricalComponent).ConnectionOutput.Value
                                                     }
                                             };
                                             

                // K1 is always written. PrimaryPolarity and TransformerType carry no Specified
                // flag.
                currentMvLvTransformer.Item = new ElectricalComponent_LvLvTransformer
                                              {
                                                  Properties = new ElectricalComponent_LvLvTransformerProperties
                                                               {
                                                                   K1 = netLvPowerTransformer.ElectricalComponent.K1.Value,
                                                                   K1Specified = true,
                                                                   PrimaryPolarity = netLvPowerTransformer.ElectricalComponent.PrimaryPolarity.Value,
                                                                   TransformerType = netLvPowerTransformer.ElectricalComponent.Type.Value
                                                               }
                                              };
                electricalComponent.SourceComponent.Item = currentMvLvTransformer;
                
                return electricalComponent;
            }
            catch (Exception ex)
            {
                Log4NetLogger.Info(typeof(ElectricalComponentConverter), ex);
                throw;
            }
        }

        /// <summary>
        /// Exports a synchronous generator as a source with Ra and Rb, both always marked as
        /// specified, plus its three reactances.
        /// </summary>
        internal static ElectricalComponent CreateNetSynchronousGenerator(NetSynchronousGenerator netSynchronousGenerator)
        {
            try
            {
                var currentElectricalComponent = new ElectricalComponent()
                                                     {
                                                         id = ReferenceIdGenerator.NextElectricalComponentID,
                                                         FunctionalName = netSynchronousGenerator.Name.Value,
                                                         SourceComponent = new ElectricalComponent_Source()
                                                     };
                // Both earthing resistances are written even when they are zero.
                currentElectricalComponent.SourceComponent.Properties = new ElectricalComponent_SourceProperties()
                                                                            {
                                                                                EarthingMassResistanceRa = netSynchronousGenerator.ElectricalComponent.Ra.Value,
                                                                                EarthingMassResistanceRaSpecified = true,
                                                                                SecondaryEarthingResistanceRb = netSynchronousGenerator.ElectricalComponent.Rb.Value,
                                                                                SecondaryEarthingResistanceRbSpecified = true
                                                                            };
                // This placeholder is replaced by the generator block below.
                currentElectricalComponent.SourceComponent.Item = new object();
                // The reactances are held as percentages and written as fractions: each is divided
                // by 100 in double and then converted to decimal. For example, XsubdPercent 12.5
                // is written as 0.125. Going through double can bring binary rounding into the
                // decimal result.
                var currentSynchronousGenerator = new ElectricalComponent_SynchronousGenerator
                                                  {
                                                      Properties = new ElectricalComponent_SynchronousGeneratorProperties
                                                                   {
                                                                       SubtransientReactanceXsubdPercentage = Convert.ToDecimal(netSynchronousGenerator.ElectricalComponent.XsubdPercent.Value / 100),
                                                                       TransientDirectReactanceXpdPercentage = Convert.ToDecimal(netSynchronousGenerator.ElectricalComponent.XpdPercent.Value / 100),
                                                                       ZeroSequenceReactanceX0Percentage = Convert.ToDecimal(netSynchronousGenerator.ElectricalComponent.X0Percent.Value / 100)
                                                                   }
                                                  };
                currentElectricalComponent.SourceComponent.Item = currentSynchronousGenerator;
                
                return currentElectricalComponent;
            }
            catch (Exception ex)
            {
                Log4NetLogger.Info(typeof (ElectricalComponentConverter), ex);
                throw;
            }
        }

        /// <summary>
        /// Exports a UPS. A null input returns null before an id is drawn, so callers must handle a
        /// null result, and no id is used up for it.
        /// </summary>
        internal static ElectricalComponent CreateNetUPS(NetUps netUps)
        {
            try
            {
                if (netUps == null) return null;
                var electricalComponent = new ElectricalComponent {id = ReferenceIdGenerator.NextElectricalComponentID, FunctionalName = netUps.Name.Value};


                electricalComponent.UPSComponent = new ElectricalComponent_UPS();
                electricalComponent.UPSComponent.Properties = new ElectricalComponent_UPSProperties
                                                              {
                                                                  HasInternalTransfo = netUps.ElectricalComponent.IsTransformerRequested.Value,
                                                                  R1R2Mutualized = Equals(netUps.ElectricalComponent.R1R2Connection.Value, UpsR1R2Connection.MUTUALIZED.ToString()) || Equals(netUps.ElectricalComponent.R1R2Connection.Value, UpsR1R2Connection.Mutualized.ToString()),
                                                                  nbR1 = ((UpsSolution)netUps.CurrentSolution).NbR1.ToString(),
                                                                  nbR2 = ((UpsSolution)netUps.CurrentSolution).NbR2.ToString()
                                                              };
                
                return electricalComponent;
            }
            catch (Exception ex)
            {
                Log4NetLogger.Info(typeof (ElectricalComponentConverter), ex);
                throw;
            }
        }

        /// <summary>
        /// Exports a capacitor bank. Every numeric rating is copied from CapacitorItem.
        /// </summary>
        internal static ElectricalComponent CreateNetCapacitor(NetCapacitor netCapacitor)
        {
            try
            {
                var currentElectricalComponent = new ElectricalComponent()
                {
                    id = ReferenceIdGenerator.NextElectricalComponentID,
                    FunctionalName = netCapacitor.Name.Value,
                    CapacitorComponent = new ElectricalComponent_Capacitor()
                };

                currentElectricalComponent.CapacitorComponent.Properties = new ElectricalComponent_CapacitorProperties
                {
                    CapacitorNature = Convert.ToString(netCapacitor.CapacitorItem.Nature),
                    CosPhiAfterCompensation = Convert.ToDouble(netCapacitor.CapacitorItem.CosPhiAfterCompensation.ToString()),
                    CosPhiBeforeCompensation = Convert.ToDouble(netCapacitor.CapacitorItem.CosPhiBeforeCompensation.ToString()),
                    DownstreamActivePowerToCompensate = Convert.ToDouble(netCapacitor.CapacitorItem.DownstreamActivePowerToCompensate.ToString()),
                    DownstreamReactivePowerToCompensate = Convert.ToDouble(netCapacitor.CapacitorItem.DownstreamReactivePowerToCompensate.ToString()),
                    InstallationType = Convert.ToString(netCapacitor.CapacitorItem.InstallationType),
                    NetworkPollution = Convert.ToDouble(netCapacitor.CapacitorItem.NetworkPollution.ToString()),
                    ReactivePowerAfterCompensation = Convert.ToDouble(netCapacitor.CapacitorItem.ReactivePowerAfterCompensation.ToString()),
                    TargetCosPhi = Convert.ToDouble(netCapacitor.CapacitorItem.TargetCosPhi.ToString()),
                    TotalReactivePowerToCompensate = Convert.ToDouble(netCapacitor.CapacitorItem.TotalReactivePowerToCompensate.ToString()),
                    UpstreamReactivePowerToCompensate = Convert.ToDouble(netCapacitor.CapacitorItem.UpstreamReactivePowerToCompensate.ToString())
                };
                
                return currentElectricalComponent;
            }
            catch (Exception ex)
            {
                Log4NetLogger.Info(typeof (ElectricalComponentConverter), ex);
                throw;
            }
        }
        /// <summary>
        /// Exports a socket as a load record containing a passive load with empty socket
        /// properties. The load's ElectricalLoadItem must be an AbstractPassiveLoad.
        /// </summary>
        internal static ElectricalComponent CreateNetSocket(NetSocket netSocket)
        {
            try
            {
                // This draws the id and fills the common load ratings.
                var currentElectricalComponent = CreateLoadBase(netSocket);
                // This adds the harmonic-distorting and terminal flags. It throws if the load item
                // is not a passive load.
                var currentPassiveLoad = CreatePassiveLoad(netSocket);

                var currentSocket = new ElectricalComponent_Socket()
                {
                    Properties = new ElectricalComponent_SocketProperties()
                };

                // Nesting order: socket inside the passive load, and the passive load inside the
                // load component's Item.
                currentPassiveLoad.Item = currentSocket;

                currentElectricalComponent.LoadComponent.Item = currentPassiveLoad;

                return currentElectricalComponent;
            }
            catch (Exception ex)
            {
                Log4NetLogger.Info(typeof (ElectricalComponentConverter), ex);
                throw;
            }
        }

        /// <summary>
        /// Exports lighting as a load record containing a passive load with the lamp ratings.
        /// </summary>
        internal static ElectricalComponent CreateNetLighting(NetLighting netLighting)
        {
            try
            {
                var currentElectricalComponent = CreateLoadBase(netLighting);
                var currentPassiveLoad = CreatePassiveLoad(netLighting);

                // The "as" cast gives null when the load item is not a Lighting. The first
                // property read below would then throw NullReferenceException, which the catch
                // logs and rethrows.
                var currentLighting = (JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Lighting)(((JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.AbstractPassiveLoad)netLighting.ElectricalLoadItem) as JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Lighting);

                var currentElectricalComponentLighting = new ElectricalComponent_Lighting()
                {
                    Properties = new ElectricalComponent_LightingProperties()
                    {
                        ActivePowerBallast = currentLighting.PnBallast.Value,
                        ActivePowerBallastSpecified = true,
                        IgnitionCurrent = currentLighting.IIgnition.Value,
                        IgnitionCurrentSpecified = true,
                        LampCount = currentLighting.NLamps.Value.ToString(),
                        LightCount = currentLighting.NLights.Value.ToString(),
                        PowerFactor = currentLighting.CosPhiRated.Value,
                        PowerFactorSpecified = true,
                        RmsActivePower = currentLighting.PnLamp.Value,
                        RmsActivePowerSpecified = true,
                        TypeOfLamp = currentLighting.TypeOfLamp.Value
                    }
                };

                // The lighting block goes inside the passive load, and the passive load becomes
                // the load component's Item.
                currentPassiveLoad.Item = currentElectricalComponentLighting;
                
                currentElectricalComponent.LoadComponent.Item = currentPassiveLoad;
                
                return currentElectricalComponent;
            }
            catch (Exception ex)
            {
                Log4NetLogger.Info(typeof (ElectricalComponentConverter), ex);
                throw;
            }
        }

        /// <summary>
        /// A generic load exports only the common load ratings, with no nested Item. This method
        /// has no try block of its own, but CreateLoadBase still logs any failure before rethrowing
        /// it.
        /// </summary>
        internal static ElectricalComponent CreateNetLoad(NetLoad netLoad)
        {
            return CreateLoadBase(netLoad);
        }

        /// <summary>
        /// Exports an asynchronous motor as a load record with a motor block. NetMotor and
        /// NetAsynchronousMotor are the same type, so any NetAsynchronousMotor is accepted here.
        /// </summary>
        internal static ElectricalComponent CreateNetMotor(NetMotor netAsynchronousMotor)
        {
            try
            {
                var currentElectricalComponent = CreateLoadBase(netAsynchronousMotor);

                // The load item is read through the base NetLoad view and cast with "as". A load
                // item that is not an AsynchronousMotor gives null and fails on the next read.
                var currentAsynchronousMotor =
                    ((JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetLoad)netAsynchronousMotor)
                        .ElectricalLoadItem as JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.AsynchronousMotor;

                var currentMotor = new ElectricalComponent_Motor();

                // The rated mechanical power and the starting-to-rated current ratio are always
                // written, even when zero.
                currentMotor.Properties = new ElectricalComponent_MotorProperties
                {
                    RatedMechanicalPower = currentAsynchronousMotor.Pmr.Value,
                    RatedMechanicalPowerSpecified = true,
                    StartingCurrentDividedByRatedCurrent = currentAsynchronousMotor.ILRDividedByIr.Value,
                    StartingCurrentDividedByRatedCurrentSpecified = true,
                    StartupTypeOf = currentAsynchronousMotor.StartupTypeOf.Value
                };

                // The motor block is attached directly to the load component. No passive-load
                // layer is used, unlike sockets and lighting.
                currentElectricalComponent.LoadComponent.Item = currentMotor;

                return currentElectricalComponent;
            }
            catch (Exception ex)
            {
                Log4NetLogger.Info(typeof (ElectricalComponentConverter), ex);
                throw;
            }
        }

        /// <summary>
        /// Exports a busbar as a distribution record. Ks is always written, and the busbar detail
        /// is nested as the Item.
        /// </summary>
        internal static ElectricalComponent CreateNetBusbar(NetBusbar netBusbar)
        {
            try
            {
                var electricalComponent = new ElectricalComponent
                                              {
                                                  id = ReferenceIdGenerator.NextElectricalComponentID,
                                                  FunctionalName = netBusbar.Name.Value,
                                                  DistributionComponent = new ElectricalComponent_Distribution()
                                              };
                electricalComponent.DistributionComponent.Properties = new ElectricalComponent_DistributionProperties
                                                                       {
                                                                           Ks = netBusbar.ElectricalComponent.Ks.Value,
                                                                           KsSpecified = true
                                                                       };
                var busbarElectricalComponent = new ElectricalComponent_Busbar
                                                {
                                                    Properties = new ElectricalComponent_BusbarProperties
                                                                 {
                                                                     EquipotentialBoundingTypeOf = netBusbar.ElectricalComponent.EquipotentialBoundingTypeOf.Value,
                                                                     ReactivePowerForCompensationThreshold = netBusbar.ElectricalComponent.ReactivePowerForCompensationThreshold.Value,
                                                                     ReactivePowerForCompensationThresholdSpecified = true
                                                                 }
                                                };
                electricalComponent.DistributionComponent.Item = busbarElectricalComponent;
                
                return electricalComponent;
            }
            catch (Exception ex)
            {
                Log4NetLogger.Info(typeof (ElectricalComponentConverter), ex);
                throw;
            }
        }


        /// <summary>
        /// Exports a distribution busbar trunking system. The shared trunking fields come from
        /// CreateBusbarTrunkingSystem, which draws no id of its own.
        /// </summary>
        internal static ElectricalComponent CreateNetBtsDistribution(NetBtsDistribution netBtsDistribution)
        {
            try
            {
                var electricalComponent = new ElectricalComponent
                                              {
                                                  id = ReferenceIdGenerator.NextElectricalComponentID,
                                                  FunctionalName = netBtsDistribution.Name.Value,
                                                  DistributionComponent = new ElectricalComponent_Distribution()
                                              };
                electricalComponent.DistributionComponent.Properties = new ElectricalComponent_DistributionProperties
                                                                       {
                                                                           Ks = netBtsDistribution.ElectricalComponent.Ks.Value,
                                                                           KsSpecified = true
                                                                       };

                // In this record the trunking block's own Item stays empty. Only lighting trunking
                // fills it.
                var busbarTrunkingSystem = CreateBusbarTrunkingSystem(netBtsDistribution.ElectricalComponent);

                electricalComponent.DistributionComponent.Item = busbarTrunkingSystem;
                
                return electricalComponent;
            }
            catch (Exception ex)
            {
                Log4NetLogger.Info(typeof(ElectricalComponentConverter), ex);
                throw;
            }
        }

        /// <summary>
        /// Exports a lighting busbar trunking system. It is the distribution trunking record plus a
        /// lighting sub-block that holds the lights-support value.
        /// </summary>
        internal static ElectricalComponent CreateNetBtsLighting(NetBtsLighting netBtsLighting)
        {
            try
            {
                var electricalComponent = new ElectricalComponent();

                electricalComponent.id = ReferenceIdGenerator.NextElectricalComponentID;
                electricalComponent.FunctionalName = netBtsLighting.Name.Value;
                electricalComponent.DistributionComponent = new ElectricalComponent_Distribution();
                electricalComponent.DistributionComponent.Properties = new ElectricalComponent_DistributionProperties();
                electricalComponent.DistributionComponent.Properties.Ks = netBtsLighting.ElectricalComponent.Ks.Value;
                electricalComponent.DistributionComponent.Properties.KsSpecified = true;
                // This placeholder is replaced below once the trunking block is built.
                electricalComponent.DistributionComponent.Item = new object();
                var busbarTrunkingSystem = CreateBusbarTrunkingSystem(netBtsLighting.ElectricalComponent);       
                // This must run after CreateBusbarTrunkingSystem, because that method returns the
                // block whose Item is set here.
                busbarTrunkingSystem.Item = new ElectricalComponent_LightingBusbarDistributionSystem();
                busbarTrunkingSystem.Item.Properties = new ElectricalComponent_LightingBusbarDistributionSystemProperties();
                busbarTrunkingSystem.Item.Properties.LightsSupport = netBtsLighting.ElectricalComponent.LightsSupport.Value;
                busbarTrunkingSystem.Item.Properties.LightsSupportSpecified = true;
                electricalComponent.DistributionComponent.Item = busbarTrunkingSystem;
                
                return electricalComponent;
            }
            catch (Exception ex)
            {
                Log4NetLogger.Info(typeof(ElectricalComponentConverter), ex);
                throw;
            }
        }

        /// <summary>
        /// Exports a transmission busbar trunking run. The transmission properties are shared with
        /// cables, and the trunking detail is nested as the Item.
        /// </summary>
        internal static ElectricalComponent CreateNetBts(NetBts netBts)
        {
            try
            {
                var newElectricalComponent = new ElectricalComponent();

                newElectricalComponent.id = ReferenceIdGenerator.NextElectricalComponentID;
                newElectricalComponent.FunctionalName = netBts.Name.Value;
                newElectricalComponent.TransmissionComponent = new ElectricalComponent_Transmission();
                newElectricalComponent.TransmissionComponent.Properties = new ElectricalComponent_TransmissionProperties();
                // DeltaUMax and the user correction factor are always marked as specified here.
                // Cables mark them as specified only when they are non-zero.
                newElectricalComponent.TransmissionComponent.Properties.DeltaUMax = netBts.ElectricalComponent.DeltaUMax.Value;
                newElectricalComponent.TransmissionComponent.Properties.DeltaUMaxSpecified = true;
                newElectricalComponent.TransmissionComponent.Properties.UserCorrectionFactor = netBts.ElectricalComponent.KUser.Value;
                newElectricalComponent.TransmissionComponent.Properties.UserCorrectionFactorSpecified = true;

                // A conductor core that ConvertEnum cannot map is left out by clearing its
                // Specified flag. The record is still exported. Each of the three cores is handled
                // on its own, so one bad core does not drop the others.
                try
                {
                    newElectricalComponent.TransmissionComponent.Properties.NeutralConductorCore = ConvertEnum.ConvertConductorCore(netBts.ElectricalComponent.NeutralConductorCore.Value);
                    newElectricalComponent.TransmissionComponent.Properties.NeutralConductorCoreSpecified = true;
                }
                catch (Exception)
                {
                    newElectricalComponent.TransmissionComponent.Properties.NeutralConductorCoreSpecified = false;
                }

                try
                {
                    newElectricalComponent.TransmissionComponent.Properties.PEConductorCore = ConvertEnum.ConvertConductorCore(netBts.ElectricalComponent.PEConductorCore.Value);
                    newElectricalComponent.TransmissionComponent.Properties.PEConductorCoreSpecified = true;
                }
                catch (Exception)
                {
                    newElectricalComponent.TransmissionComponent.Properties.PEConductorCoreSpecified = false;
                }

                try
                {
                    newElectricalComponent.TransmissionComponent.Properties.PhaseConductorCore = ConvertEnum.ConvertConductorCore(netBts.ElectricalComponent.PhaseConductorCore.Value);
                    newElectricalComponent.TransmissionComponent.Properties.PhaseConductorCoreSpecified = true;
                }
                catch (Exception)
                {
                    newElectricalComponent.TransmissionComponent.Properties.PhaseConductorCoreSpecified = false;
                }


                var currentFGBTransmissionBusbarTrunkingSystem = new ElectricalComponent_TransmissionBusbarTrunkingSystem();
                currentFGBTransmissionBusbarTrunkingSystem.Properties = new ElectricalComponent_TransmissionBusbarTrunkingSystemProperties();
                currentFGBTransmissionBusbarTrunkingSystem.Properties.AmbientTemperatureAir = netBts.ElectricalComponent.AmbientTemperatureAir.Value;
                currentFGBTransmissionBusbarTrunkingSystem.Properties.AmbientTemperatureAirSpecified = true;
                // The trunking type is taken from ApplicationTypeOf here.
                // CreateBusbarTrunkingSystem takes the same field from PETypeOf instead.
                currentFGBTransmissionBusbarTrunkingSystem.Properties.BusbarTrunkingSystemType = netBts.ElectricalComponent.ApplicationTypeOf.Value;
                currentFGBTransmissionBusbarTrunkingSystem.Properties.CoordinationWithCircuitBreaker = netBts.ElectricalComponent.CoordinationWithCircuitBreaker.Value;
                currentFGBTransmissionBusbarTrunkingSystem.Properties.CoordinationWithCircuitBreakerSpecified = true;
                newElectricalComponent.TransmissionComponent.Item = currentFGBTransmissionBusbarTrunkingSystem;

                return newElectricalComponent;
            }
            catch (Exception ex)
            {
                Log4NetLogger.Info(typeof (ElectricalComponentConverter), ex);
                throw;
            }
        }

        /// <summary>
        /// Exports an LV cable as a transmission record with its length, insulation, conductor
        /// types and installation method.
        /// </summary>
        internal static ElectricalComponent CreateNetCable(NetCable netCable)
        {
            try
            {
                var currentElectricalComponent = new ElectricalComponent {id = ReferenceIdGenerator.NextElectricalComponentID, FunctionalName = netCable.Name.Value, TransmissionComponent = new ElectricalComponent_Transmission()};
                // The Specified flags for DeltaUMax and the user correction factor are set further
                // down, after the conductor cores. Zero means the value is omitted.
                currentElectricalComponent.TransmissionComponent.Properties = new ElectricalComponent_TransmissionProperties {DeltaUMax = netCable.ElectricalComponent.DeltaUMax.Value, UserCorrectionFactor = netCable.ElectricalComponent.KUser.Value};


                // An unmappable core leaves its value unwritten, as with busbar trunking.
                try
                {
                    currentElectricalComponent.TransmissionComponent.Properties.NeutralConductorCore = ConvertEnum.ConvertConductorCore(netCable.ElectricalComponent.NeutralConductorCore.Value);
                    currentElectricalComponent.TransmissionComponent.Properties.NeutralConductorCoreSpecified = true;
                }
                catch (Exception)
                {
                    currentElectricalComponent.TransmissionComponent.Properties.NeutralConductorCoreSpecified = false;
                }

                try
                {
                    currentElectricalComponent.TransmissionComponent.Properties.PEConductorCore = ConvertEnum.ConvertConductorCore(netCable.ElectricalComponent.PEConductorCore.Value);
                    currentElectricalComponent.TransmissionComponent.Properties.PEConductorCoreSpecified = true;
                }
                catch (Exception)
                {
                    currentElectricalComponent.TransmissionComponent.Properties.PEConductorCoreSpecified = false;
                }


                try
                {
                    currentElectricalComponent.TransmissionComponent.Properties.PhaseConductorCore = ConvertEnum.ConvertConductorCore(netCable.ElectricalComponent.PhaseConductorCore.Value);
                    currentElectricalComponent.TransmissionComponent.Properties.PhaseConductorCoreSpecified = true;
                }
                catch (Exception)
                {
                    currentElectricalComponent.TransmissionComponent.Properties.PhaseConductorCoreSpecified = false;
                }

                currentElectricalComponent.TransmissionComponent.Properties.DeltaUMaxSpecified = (currentElectricalComponent.TransmissionComponent.Properties.DeltaUMax != 0);
                currentElectricalComponent.TransmissionComponent.Properties.UserCorrectionFactorSpecified = (currentElectricalComponent.TransmissionComponent.Properties.UserCorrectionFactor != 0);

                var currentCable = new ElectricalComponent_Cable();
                var installationMethod = new CableMethodOfInstallation();
                // The number of additional touching circuits and the number of trays are copied
                // from their displayed text, not from a numeric value.
                installationMethod.AdditionalTouchingCircuitsNumberOf = netCable.ElectricalComponent.MethodOfInstallation.AdditionalTouchingCircuitsNumberOf.DisplayedValue;
                // Any installation value that throws when read keeps its default of zero. The zero
                // checks at the end then leave it out of the file, so a read failure and a genuine
                // zero end up the same: the value is not written.
                try
                {
                    installationMethod.AmbientTemperatureAir = netCable.ElectricalComponent.MethodOfInstallation.AmbientTemperatureAir.Value;
                }
                catch(Exception)
                {
                    
                }

                try
                {
                    installationMethod.AmbientTemperatureGround = netCable.ElectricalComponent.MethodOfInstallation.AmbientTemperatureGround.Value;
                }
                catch (Exception)
                {

                }
                installationMethod.ArrangementTouchingCircuit = netCable.ElectricalComponent.MethodOfInstallation.ArrangementTouchingCircuit.Value;
                installationMethod.Description = netCable.ElectricalComponent.MethodOfInstallation.Description.Value;
                try
                {
                    // This factor is read directly, with no .Value.
                    installationMethod.F2TouchingConductorsForOneCable =  netCable.ElectricalComponent.MethodOfInstallation.F2TouchingConductorsForOneCable;
                }
                catch (Exception)
                {

                }

                try
                {
                    installationMethod.GroundThermalResistivity = netCable.ElectricalComponent.MethodOfInstallation.GroundThermalResistivity.Value;
                }
                catch (Exception)
                {

                }
                installationMethod.InstallationMethodNumber = netCable.ElectricalComponent.MethodOfInstallation.InstallationMethodNumber.Value;
                installationMethod.InstallationSystem = netCable.ElectricalComponent.MethodOfInstallation.InstallationSystem.Value;
                try
                {
                    // The F1, F2, F3 and K3 factors are read from the cable itself, not from
                    // MethodOfInstallation, but they are stored in the installation-method block.
                    installationMethod.NeutralThdi3FactorF3 = netCable.ElectricalComponent.F3NeutralThdi3.Value;

                }
                catch (Exception)
                {
                    
                }
                installationMethod.NumberOfTrays = netCable.ElectricalComponent.MethodOfInstallation.NumberOfTrays.DisplayedValue;
                try
                {
                    installationMethod.ProtectionCoefficientK3 = netCable.ElectricalComponent.K3.Value;
                }
                catch (Exception)
                {

                }
                installationMethod.ReferenceMethod = netCable.ElectricalComponent.MethodOfInstallation.ReferenceMethod.Value;
                installationMethod.Situation = netCable.ElectricalComponent.MethodOfInstallation.Situation.Value;
                try
                {
                    installationMethod.SoilThermalResistivityFactorF3 = netCable.ElectricalComponent.F3SoilThermalResistivity.Value;
                }
                catch (Exception)
                {

                }
                installationMethod.SubInstallationSystem = netCable.ElectricalComponent.MethodOfInstallation.SubInstallationSystem.Value;
                try
                {
                    installationMethod.TemperatureFactorF1 = netCable.ElectricalComponent.F1.Value;
                }
                catch (Exception)
                {

                }
                try
                {
                    installationMethod.TouchingConductorsFactorF2 = netCable.ElectricalComponent.F2TouchingConductors.Value; 
                }
                catch (Exception)
                {

                }
                
                // Length is set first. Its Specified flag is decided at the end, with the other
                // zero checks.
                currentCable.Properties = new ElectricalComponent_CableProperties {Length = netCable.ElectricalComponent.Length.Value};
                // The installation method must be attached before the Specified flags below are
                // set through currentCable.Properties.InstallationMethod.
                currentCable.Properties.InstallationMethod = installationMethod;

                // Insulation and the two conductor types are written only when ConvertEnum can map
                // them. Otherwise their Specified flags stay false and the cable is still
                // exported.
                try
                {
                    currentCable.Properties.Insulation = ConvertEnum.ConvertCableInsulation1(netCable.ElectricalComponent.Insulation.Value);
                    currentCable.Properties.InsulationSpecified = true;
                }
                catch (Exception)
                {
                    currentCable.Properties.InsulationSpecified = false;
                }


                try
                {
                    currentCable.Properties.LiveConductorType = ConvertEnum.ConvertConductorType(netCable.ElectricalComponent.LiveConductorType.Value);
                    currentCable.Properties.LiveConductorTypeSpecified = true;
                }
                catch (Exception)
                {
                    currentCable.Properties.LiveConductorTypeSpecified = false;
                }

                try
                {
                    currentCable.Properties.PEConductorType = ConvertEnum.ConvertConductorType(netCable.ElectricalComponent.PEConductorType.Value);
                    currentCable.Properties.PEConductorTypeSpecified = true;

                }
                catch (Exception)
                {
                    currentCable.Properties.PEConductorTypeSpecified = false;
                }

                // Every installation value that is exactly zero is left out, whether it was really
                // zero or its read threw above. For example, an ambient ground temperature of 0 is
                // not written.
                currentCable.Properties.InstallationMethod.AmbientTemperatureAirSpecified = (currentCable.Properties.InstallationMethod.AmbientTemperatureAir != 0);
                currentCable.Properties.InstallationMethod.AmbientTemperatureGroundSpecified = (currentCable.Properties.InstallationMethod.AmbientTemperatureGround != 0);
                currentCable.Properties.InstallationMethod.F2TouchingConductorsForOneCableSpecified = (currentCable.Properties.InstallationMethod.F2TouchingConductorsForOneCable != 0);
                currentCable.Properties.InstallationMethod.GroundThermalResistivitySpecified = (currentCable.Properties.InstallationMethod.GroundThermalResistivity != 0);
                currentCable.Properties.InstallationMethod.NeutralThdi3FactorF3Specified = (currentCable.Properties.InstallationMethod.NeutralThdi3FactorF3 != 0);
                currentCable.Properties.InstallationMethod.ProtectionCoefficientK3Specified = (currentCable.Properties.InstallationMethod.ProtectionCoefficientK3 != 0);
                currentCable.Properties.InstallationMethod.SoilThermalResistivityFactorF3Specified = (currentCable.Properties.InstallationMethod.SoilThermalResistivityFactorF3 != 0);
                currentCable.Properties.InstallationMethod.TemperatureFactorF1Specified = (currentCable.Properties.InstallationMethod.TemperatureFactorF1 != 0);
                currentCable.Properties.InstallationMethod.TouchingConductorsFactorF2Specified = (currentCable.Properties.InstallationMethod.TouchingConductorsFactorF2 != 0);
                // A zero length is omitted rather than written as 0.
                currentCable.Properties.LengthSpecified = (currentCable.Properties.Length != 0);
                currentElectricalComponent.TransmissionComponent.Item = currentCable;
               
                return currentElectricalComponent;
            }
            catch (Exception ex)
            {
                Log4NetLogger.Info(typeof (ElectricalComponentConverter), ex);
                throw;
            }
        }

        /// <summary>
        /// Exports an MV cable. Only length, the live conductor type and the three conductor cores
        /// are written. The installation method, insulation and PE conductor type are not exported.
        /// </summary>
        internal static ElectricalComponent CreateNetMvCable(NetMVCable netMVCable)
        {
            try
            {
                var currentElectricalComponent = new ElectricalComponent
                {
                    id = ReferenceIdGenerator.NextElectricalComponentID,
                    FunctionalName = netMVCable.Name.Value,
                    TransmissionComponent = new ElectricalComponent_Transmission()
                };

                // The Specified flags set to true here are recomputed later from the zero checks,
                // so in the end zero values are omitted.
                currentElectricalComponent.TransmissionComponent.Properties = new ElectricalComponent_TransmissionProperties
                {
                    DeltaUMax = netMVCable.ElectricalComponent.DeltaUMax.Value,
                    DeltaUMaxSpecified = true,
                    UserCorrectionFactor = netMVCable.ElectricalComponent.KUser.Value,
                    UserCorrectionFactorSpecified = true
                };

                // Unmappable cores are omitted, the same as for LV cables.
                try
                {
                    currentElectricalComponent.TransmissionComponent.Properties.NeutralConductorCore = ConvertEnum.ConvertConductorCore(netMVCable.ElectricalComponent.NeutralConductorCore.Value);
                    currentElectricalComponent.TransmissionComponent.Properties.NeutralConductorCoreSpecified = true;
                }
                catch (Exception)
                {
                    currentElectricalComponent.TransmissionComponent.Properties.NeutralConductorCoreSpecified = false;
                }

                try
                {
                    currentElectricalComponent.TransmissionComponent.Properties.PEConductorCore = ConvertEnum.ConvertConductorCore(netMVCable.ElectricalComponent.PEConductorCore.Value);
                    currentElectricalComponent.TransmissionComponent.Properties.PEConductorCoreSpecified = true;
                }
                catch (Exception)
                {
                    currentElectricalComponent.TransmissionComponent.Properties.PEConductorCoreSpecified = false;
                }


                try
                {
                    currentElectricalComponent.TransmissionComponent.Properties.PhaseConductorCore = ConvertEnum.ConvertConductorCore(netMVCable.ElectricalComponent.PhaseConductorCore.Value);
                    currentElectricalComponent.TransmissionComponent.Properties.PhaseConductorCoreSpecified = true;
                }
                catch (Exception)
                {
                    currentElectricalComponent.TransmissionComponent.Properties.PhaseConductorCoreSpecified = false;
                }


                // These zero checks override the true set at construction. They must stay after
                // the initializer so that the zero rule wins.
                currentElectricalComponent.TransmissionComponent.Properties.DeltaUMaxSpecified = (currentElectricalComponent.TransmissionComponent.Properties.DeltaUMax != 0);
                currentElectricalComponent.TransmissionComponent.Properties.UserCorrectionFactorSpecified = (currentElectricalComponent.TransmissionComponent.Properties.UserCorrectionFactor != 0);

                var currentCable = new ElectricalComponent_Cable
                {
                    Properties = new ElectricalComponent_CableProperties
                    {
                        Length = netMVCable.ElectricalComponent.Length.Value,
                        LengthSpecified = true,
                        PEConductorTypeSpecified = false
                    }
                };

                // A live conductor type that cannot be mapped is left out. The cable is still
                // exported.
                try
                {
                    currentCable.Properties.LiveConductorType = ConvertEnum.ConvertConductorType(netMVCable.ElectricalComponent.LiveConductorType.Value);
                    currentCable.Properties.LiveConductorTypeSpecified = true;
                }
                catch (Exception)
                {
                    currentCable.Properties.LiveConductorTypeSpecified = false;
                }

                currentElectricalComponent.TransmissionComponent.Item = currentCable;
                
                return currentElectricalComponent;
            }
            catch (Exception ex)
            {
                Log4NetLogger.Info(typeof (ElectricalComponentConverter), ex);
                throw;
            }
        }

        /// <summary>
        /// Exports a variable speed drive as a switching record with a fixed standard type and an
        /// empty properties object. No ratings are copied.
        /// </summary>
        internal static ElectricalComponent CreateNetVariableSpeedDrive(NetVariableSpeedDrive netVariableSpeedDrive)
        {
            try
            {
                var electricalComponent = new ElectricalComponent {id = ReferenceIdGenerator.NextElectricalComponentID, FunctionalName = netVariableSpeedDrive.Name.Value, SwitchComponent = new ElectricalComponent_Switching()};
                // The standard type is a fixed label, not a value taken from the drive.
                electricalComponent.SwitchComponent.Properties = new ElectricalComponent_SwitchingProperties {StandardTypeOf = "Variable Speed Drive"};
                var variableSpeedDriveElectricalComponent = new ElectricalComponent_VariableSpeedDrive {Properties = new Object()};
                electricalComponent.SwitchComponent.Item = variableSpeedDriveElectricalComponent;
                return electricalComponent;
            }
            catch (Exception ex)
            {
                Log4NetLogger.Info(typeof (ElectricalComponentConverter), ex);
                throw;
            }
        }

        /// <summary>
        /// Exports a circuit breaker as switching, containing power, containing protection,
        /// containing the breaker block with its breaking capacity.
        /// </summary>
        internal static ElectricalComponent CreateNetCircuitBreaker(NetCircuitBreaker netCircuitBreaker)
        {
            try
            {
                var electricalComponent = new ElectricalComponent
                                              {
                                                  id = ReferenceIdGenerator.NextElectricalComponentID,
                                                  FunctionalName = netCircuitBreaker.Name.Value
                                              };
                // The "as" cast gives null when the solution is not a CircuitBreakerSolution. The
                // next line then throws NullReferenceException, which is logged and rethrown.
                var currentSolution =
                    netCircuitBreaker.CurrentSolution as CircuitBreakerSolution;

                electricalComponent.SwitchComponent = new ElectricalComponent_Switching();
                electricalComponent.SwitchComponent.Properties =
                    new ElectricalComponent_SwitchingProperties {StandardTypeOf = currentSolution.StandardTypeOf.ToString()};
                var powerElectricalComponent = new ElectricalComponent_Power
                                                   {
                                                       Properties = new ElectricalComponent_PowerProperties
                                                                    {
                                                                        RatedCurrent = netCircuitBreaker.ElectricalComponent.Ir.Value.ToString(),
                                                                        SwitchedPoleDescription = (ConvertEnum.ConvertPole(currentSolution.Poles)),
                                                                        SwitchedPoleDescriptionSpecified = true
                                                                    }
                                                   };

                var protectionElectricalComponent1 = new ElectricalComponent_Protection
                                                         {
                                                             Properties =
                                                                 new ElectricalComponent_ProtectionProperties
                                                                 {
                                                                     ProtectedPoleNumber =
                                                                         currentSolution.IProtectDevice.IProtectComponent.DetectedPoles.Value.ToString()
                                                                 }
                                                         };

                var circuitBreakerElectricalComponent = new ElectricalComponent_CircuitBreaker
                                                            {Properties = new ElectricalComponent_CircuitBreakerProperties()};
                // When the standard type text is "Industrial" (or "IEC", the calculation's name for
                // it), the breaking capacity is Icu. Any other text uses Icn. Both are passed through
                // ConvertEnum.RoundingHelper before being stored.
                if (electricalComponent.SwitchComponent.Properties.StandardTypeOf == "Industrial" || electricalComponent.SwitchComponent.Properties.StandardTypeOf == "IEC")
                {
                    circuitBreakerElectricalComponent.Properties.BreakingCapacity =
                        ConvertEnum.RoundingHelper(currentSolution.IBreakDevice.CircuitBreakerComponent.Icu.Value);
                }
                else
                {
                    circuitBreakerElectricalComponent.Properties.BreakingCapacity =
                        ConvertEnum.RoundingHelper(currentSolution.IBreakDevice.CircuitBreakerComponent.Icn.Value);
                }
                circuitBreakerElectricalComponent.Properties.BreakingCapacitySpecified = true;

                // Nesting order: breaker inside protection, and protection inside power.
                protectionElectricalComponent1.Item = circuitBreakerElectricalComponent;
                powerElectricalComponent.Item = protectionElectricalComponent1;

                electricalComponent.SwitchComponent.Item = powerElectricalComponent;

                return electricalComponent;
            }
            catch (Exception ex)
            {
                Log4NetLogger.Info(typeof (ElectricalComponentConverter), ex);
                throw;
            }
        }

        /// <summary>
        /// Exports a surge arrester with an empty properties block. No ratings are copied.
        /// </summary>
        internal static ElectricalComponent CreateNetSurgeArrester(NetSurgeArrester netSurgeArrester)
        {
            try 
	        {	        
		        var currentElectricalComponent = new ElectricalComponent()
                                                     {
                                                         id = ReferenceIdGenerator.NextElectricalComponentID,
                                                         FunctionalName = netSurgeArrester.Name.Value,
                                                         SurgeArresterComponent = new ElectricalComponent_SurgeArrester()
                                                     };
                var surgeArresterProperties = new ElectricalComponent_SurgeArresterProperties();
                currentElectricalComponent.SurgeArresterComponent.Properties = surgeArresterProperties;
                return currentElectricalComponent;
            }
            catch (Exception ex)
            {
                Log4NetLogger.Info(typeof (ElectricalComponentConverter), ex);
                throw;
            }
        }

        /// <summary>
        /// Exports the contactor part of a breaker-type device. It shares the breaker's name and
        /// rating, but draws its own id, so one NetCircuitBreaker can appear as several records.
        /// </summary>
        internal static ElectricalComponent CreateContactor(NetCircuitBreaker netCircuitBreaker)
        {
            try
            {
                var electricalComponent = new ElectricalComponent
                                              {
                                                  id = ReferenceIdGenerator.NextElectricalComponentID,
                                                  FunctionalName = netCircuitBreaker.Name.Value
                                              };
                // The solution must be a CircuitBreakerSolution, otherwise the StandardTypeOf read
                // throws.
                var currentSolution = (netCircuitBreaker.CurrentSolution as CircuitBreakerSolution);


                electricalComponent.SwitchComponent = new ElectricalComponent_Switching();
                electricalComponent.SwitchComponent.Properties =
                    new ElectricalComponent_SwitchingProperties { StandardTypeOf = currentSolution.StandardTypeOf.ToString() };
                var powerElectricalComponent = new ElectricalComponent_Power
                                                   {
                                                       Properties = new ElectricalComponent_PowerProperties
                                                                    {
                                                                        RatedCurrent =
                                                                            netCircuitBreaker.ElectricalComponent.Ir.Value.ToString(),
                                                                        SwitchedPoleDescription = (ConvertEnum.ConvertPole(currentSolution.Poles)),
                                                                        SwitchedPoleDescriptionSpecified = true
                                                                    }
                                                   };

                // The contactor block has no properties and sits directly under power, with no
                // protection layer.
                var contactorEc = new ElectricalComponent_Contactor();

                powerElectricalComponent.Item = contactorEc;

                electricalComponent.SwitchComponent.Item = powerElectricalComponent;
                
                return electricalComponent;
            }
            catch (Exception ex)
            {
                Log4NetLogger.Info(typeof (ElectricalComponentConverter), ex);
                throw;
            }
        }


        /// <summary>
        /// Exports the thermal overload relay part of a breaker-type device as a separate record
        /// with its own id. Its protection layer carries the detected pole count.
        /// </summary>
        internal static ElectricalComponent CreateThermalRelay(NetCircuitBreaker netCircuitBreaker)
        {
            try
            {
                var electricalComponent = new ElectricalComponent
                {
                    id = ReferenceIdGenerator.NextElectricalComponentID,
                    FunctionalName = netCircuitBreaker.Name.Value
                };
                var currentSolution =
                    netCircuitBreaker.CurrentSolution as CircuitBreakerSolution;

                electricalComponent.SwitchComponent = new ElectricalComponent_Switching();
                electricalComponent.SwitchComponent.Properties =
                    new ElectricalComponent_SwitchingProperties { StandardTypeOf = currentSolution.StandardTypeOf.ToString() };
                var powerElectricalComponent = new ElectricalComponent_Power
                {
                    Properties = new ElectricalComponent_PowerProperties
                    {
                        RatedCurrent = netCircuitBreaker.ElectricalComponent.Ir.Value.ToString(),
                        SwitchedPoleDescription = (ConvertEnum.ConvertPole(currentSolution.Poles)),
                        SwitchedPoleDescriptionSpecified = true
                    }
                };

                var protectionElectricalComponent1 = new ElectricalComponent_Protection
                {
                    Properties =
                        new ElectricalComponent_ProtectionProperties
                        {
                            ProtectedPoleNumber =
                                currentSolution.IProtectDevice.IProtectComponent.DetectedPoles.Value.ToString()
                        }
                };

                // The relay block is written with empty properties. Only the protection layer
                // above it holds data.
                var thermalOverloadRelayEC = new ElectricalComponent_ThermalOverloadRelay();
                thermalOverloadRelayEC.Properties = new ElectricalComponent_ThermalOverloadRelayProperties();
                protectionElectricalComponent1.Item = thermalOverloadRelayEC;

                powerElectricalComponent.Item = protectionElectricalComponent1;

                electricalComponent.SwitchComponent.Item = powerElectricalComponent;

                return electricalComponent;
            }
            catch (Exception ex)
            {
                Log4NetLogger.Info(typeof(ElectricalComponentConverter), ex);
                throw;
            }
        }



        /// <summary>
        /// Exports a switch. The standard type is a fixed "Switch" label and the pole description
        /// is never written.
        /// </summary>
        internal static ElectricalComponent CreateNetSwitch(NetSwitch netSwitch)
        {
            try
            {
                var electricalComponent = new ElectricalComponent {id = ReferenceIdGenerator.NextElectricalComponentID, FunctionalName = netSwitch.Name.Value};

                // The current solution is read but not used in the record.
                var currentSolution = netSwitch.CurrentSolution;

                electricalComponent.SwitchComponent = new ElectricalComponent_Switching();
                electricalComponent.SwitchComponent.Properties = new ElectricalComponent_SwitchingProperties {StandardTypeOf = "Switch"};
                var powerElectricalComponent = new ElectricalComponent_Power
                                               {
                                                   Properties = new ElectricalComponent_PowerProperties
                                                                {
                                                                    RatedCurrent = netSwitch.ElectricalComponent.Ir.Value.ToString(),
                                                                    SwitchedPoleDescriptionSpecified = false
                                                                }
                                               };

                var switchEc = new ElectricalComponent_Switch();
                switchEc.Properties = new ElectricalComponent_SwitchProperties();

                powerElectricalComponent.Item = switchEc;

                electricalComponent.SwitchComponent.Item = powerElectricalComponent;
                
                return electricalComponent;
            }
            catch (Exception ex)
            {
                Log4NetLogger.Info(typeof (ElectricalComponentConverter), ex);
                throw;
            }
        }

        /// <summary>
        /// Exports MV switchgear with the fixed "MVSwitch" label and an empty switch block. Only
        /// the rated current is copied.
        /// </summary>
        internal static ElectricalComponent CreateNetMvSwitch(NetMVSwitchgear netMvSwitchgear)
        {
            try
            {
                var electricalComponent = new ElectricalComponent
                                              {
                                                  id = ReferenceIdGenerator.NextElectricalComponentID,
                                                  FunctionalName = netMvSwitchgear.Name.Value,
                                                  SwitchComponent = new ElectricalComponent_Switching()
                                              };

                electricalComponent.SwitchComponent.Properties = new ElectricalComponent_SwitchingProperties {StandardTypeOf = "MVSwitch"};
                var powerElectricalComponent = new ElectricalComponent_Power
                                                   {
                                                       Properties = new ElectricalComponent_PowerProperties
                                                                    {
                                                                        RatedCurrent =
                                                                            netMvSwitchgear.ElectricalComponent.Ir.Value.ToString(),
                                                                        SwitchedPoleDescriptionSpecified = false
                                                                    }
                                                   };
                var switchEc = new ElectricalComponent_Switch();
                switchEc.Properties = new ElectricalComponent_SwitchProperties();

                powerElectricalComponent.Item = switchEc;

                electricalComponent.SwitchComponent.Item = powerElectricalComponent;
                
                return electricalComponent;
            }
            catch (Exception ex)
            {
                Log4NetLogger.Info(typeof (ElectricalComponentConverter), ex);
                throw;
            }
        }

        /// <summary>
        /// Exports a fuse combination unit as switching, containing power, containing protection,
        /// containing the fuse cartridge.
        /// </summary>
        internal static ElectricalComponent CreateNetFuseCombinationUnit(NetFuseCombinationUnit netFuse)
        {
            try
            {
                var electricalComponent = new ElectricalComponent
                                              {
                                                  id = ReferenceIdGenerator.NextElectricalComponentID,
                                                  FunctionalName = netFuse.Name.Value
                                              };

                // The "as" cast gives null for any other solution type, and the Poles read below
                // then throws.
                var currentSolution =
                    netFuse.CurrentSolution as FuseCombinationUnitSolution;

                electricalComponent.SwitchComponent = new ElectricalComponent_Switching();
                // The standard type is left unset for fuses, unlike the other switching records.
                electricalComponent.SwitchComponent.Properties = new ElectricalComponent_SwitchingProperties();
                var powerElectricalComponent = new ElectricalComponent_Power
                                                   {
                                                       Properties =
                                                           new ElectricalComponent_PowerProperties
                                                           {
                                                               RatedCurrent = netFuse.ElectricalComponent.Ir.Value.ToString(),

                                                               SwitchedPoleDescription = ConvertEnum.ConvertPole(currentSolution.Poles),
                                                               SwitchedPoleDescriptionSpecified = true
                                                           }
                                                   };

                var protectionElectricalComponent1 = new ElectricalComponent_Protection();
                // Without a fuse carrier polarity, the protection block keeps null Properties, so
                // no protected pole count is written.
                if (currentSolution.FuseCarrierPolarity != null)
                {
                    protectionElectricalComponent1.Properties =
                        new ElectricalComponent_ProtectionProperties
                        {
                            ProtectedPoleNumber = currentSolution.FuseCarrierPolarity.DetectedPoles.ToString()
                        };
                }

                var fuseEc = new ElectricalComponent_Fuse();
                fuseEc.Properties = new ElectricalComponent_FuseProperties();

                fuseEc.Properties.Cartridge = new FuseCartridgeLink
                {
                    FuseSize = "",
                    FuseTechnology = ConvertEnum.FindFuseTechnology(netFuse.ElectricalComponent.FuseTechnology.Value),
                    FuseTechnologySpecified = true,
                    FuseType = ConvertEnum.FindFuseType(netFuse.ElectricalComponent.TypeOf.Value),
                    FuseTypeSpecified = true,
                    RatedCurrent = netFuse.ElectricalComponent.Ir.Value,
                    RatedCurrentSpecified = true
                };

                protectionElectricalComponent1.Item = fuseEc;

                powerElectricalComponent.Item = protectionElectricalComponent1;

                electricalComponent.SwitchComponent.Item = powerElectricalComponent;

                return electricalComponent;
            }
            catch (Exception ex)
            {
                Log4NetLogger.Info(typeof (ElectricalComponentConverter), ex);
                throw;
            }
        }

        /// <summary>
        /// Exports the residual-current part of a breaker as its own record. The class,
        /// implementation and sensitivity come from the RCD sizing result's current solution.
        /// </summary>
        internal static ElectricalComponent CreateRcd(NetCircuitBreaker netCircuitBreaker)
        {
            try
            {
                var electricalComponent = new ElectricalComponent
                                              {
                                                  id = ReferenceIdGenerator.NextElectricalComponentID,
                                                  FunctionalName = netCircuitBreaker.Name.Value
                                              };

                // The solution must be a CircuitBreakerSolution for the standard type, poles and
                // protection device reads below.
                var currentSolution =
                    netCircuitBreaker.CurrentSolution as CircuitBreakerSolution;

                electricalComponent.SwitchComponent = new ElectricalComponent_Switching();
                electricalComponent.SwitchComponent.Properties =
                    new ElectricalComponent_SwitchingProperties {StandardTypeOf = currentSolution.StandardTypeOf.ToString()};
                var powerElectricalComponent = new ElectricalComponent_Power
                                                   {
                                                       Properties = new ElectricalComponent_PowerProperties
                                                                    {
                                                                        RatedCurrent = netCircuitBreaker.ElectricalComponent.Ir.Value.ToString(),
                                                                        SwitchedPoleDescription = (ConvertEnum.ConvertPole(currentSolution.Poles)),
                                                                        SwitchedPoleDescriptionSpecified = true
                                                                    }
                                                   };

                var protectionElectricalComponent1 = new ElectricalComponent_Protection
                                                         {
                                                             Properties =
                                                                 new ElectricalComponent_ProtectionProperties
                                                                 {
                                                                     ProtectedPoleNumber =
                                                                         currentSolution.IProtectDevice.IProtectComponent.DetectedPoles.Value.ToString()
                                                                 }
                                                         };

                var residualCurrentDeviceElectricalComponentResidualCurrent = new ElectricalComponent_ResidualCurrent
                                                                               {
                                                                                   Properties = new ElectricalComponent_ResidualCurrentProperties
                                                                                                {
                                                                                                    EarthLeakageClass =
                                                                                                        netCircuitBreaker.RcdSizingResult.CurrentSolution
                                                                                                                         .Class.ToString(),
                                                                                                    EarthLeakageImplementation =
                                                                                                        netCircuitBreaker.RcdSizingResult.CurrentSolution
                                                                                                                         .Implementation.ToString(),
                                                                                                    EarthLeakageSensitivity =
                                                                                                        netCircuitBreaker.RcdSizingResult
                                                                                                                         .CurrentSolution.Sensivity,
                                                                                                    EarthLeakageSensitivitySpecified = true,
                                                                                                    HasDirectContactProtection =
                                                                                                        netCircuitBreaker.ElectricalComponent.
                                                                                                                          RcdHasContactProtection,
                                                                                                    HasDirectContactProtectionSpecified = true,
                                                                                                    HasProtectionAgainstFire =
                                                                                                        netCircuitBreaker.ElectricalComponent.
                                                                                                                          RcdHasFireProtection,
                                                                                                    HasProtectionAgainstFireSpecified = true
                                                                                                }
                                                                               };

                protectionElectricalComponent1.Item = residualCurrentDeviceElectricalComponentResidualCurrent;

                powerElectricalComponent.Item = protectionElectricalComponent1;

                electricalComponent.SwitchComponent.Item = powerElectricalComponent;

                return electricalComponent;
            }
            catch (Exception ex)
            {
                Log4NetLogger.Info(typeof (ElectricalComponentConverter), ex);
                throw;
            }
        }
        /// <summary>
        /// Exports the residual-current part of a switch. The standard type is fixed as "Switch"
        /// and no pole description is written.
        /// </summary>
        internal static ElectricalComponent CreateSwitchRcd(NetSwitch netSwitch)
        {
            try
            {
                var electricalComponent = new ElectricalComponent
                                              {
                                                  id = ReferenceIdGenerator.NextElectricalComponentID,
                                                  FunctionalName = netSwitch.Name.Value
                                              };

                var currentSolution = netSwitch.CurrentSolution;

                electricalComponent.SwitchComponent = new ElectricalComponent_Switching();
                electricalComponent.SwitchComponent.Properties = new ElectricalComponent_SwitchingProperties {StandardTypeOf = "Switch"};
                var powerElectricalComponent = new ElectricalComponent_Power
                                               {
                                                   Properties = new ElectricalComponent_PowerProperties
                                                                {
                                                                    RatedCurrent = netSwitch.ElectricalComponent.Ir.Value.ToString(),
                                                                    SwitchedPoleDescriptionSpecified = false
                                                                }
                                               };

                var protectionElectricalComponent = new ElectricalComponent_Protection();
                // The protection layer is given empty properties, so no protected pole count is
                // written for switches.
                protectionElectricalComponent.Properties = new ElectricalComponent_ProtectionProperties();

                var residualCurrentDeviceElectricalComponentResidualCurrent = new ElectricalComponent_ResidualCurrent
                                                                               {
                                                                                   Properties = new ElectricalComponent_ResidualCurrentProperties
                                                                                                {
                                                                                                    EarthLeakageClass =
                                                                                                        netSwitch.RcdSizingResult.CurrentSolution
                                                                                                                 .Class.ToString(),
                                                                                                    EarthLeakageImplementation =
                                                                                                        netSwitch.RcdSizingResult.CurrentSolution.
                                                                                                                  Implementation.ToString(),
                                                                                                    EarthLeakageSensitivity =
                                                                                                        netSwitch.RcdSizingResult.CurrentSolution.
                                                                                                                  Sensivity,
                                                                                                    EarthLeakageSensitivitySpecified = true,
                                                                                                    HasDirectContactProtection =
                                                                                                        netSwitch.ElectricalComponent.RcdHasContactProtection,
                                                                                                    HasDirectContactProtectionSpecified = true,
                                                                                                    HasProtectionAgainstFire =
                                                                                                        netSwitch.ElectricalComponent.RcdHasFireProtection,
                                                                                                    HasProtectionAgainstFireSpecified = true
                                                                                                }
                                                                               };

                protectionElectricalComponent.Item = residualCurrentDeviceElectricalComponentResidualCurrent;

                powerElectricalComponent.Item = protectionElectricalComponent;

                electricalComponent.SwitchComponent.Item = powerElectricalComponent;
                
                return electricalComponent;
            }
            catch (Exception ex)
            {
                Log4NetLogger.Info(typeof (ElectricalComponentConverter), ex);
                throw;
            }
        }


        /// <summary>
        /// Exports the residual-current part of a fuse unit as its own record, with the same RCD
        /// fields as the breaker and switch variants.
        /// </summary>
        internal static ElectricalComponent CreateFuseRcd(NetFuseCombinationUnit netFuse)
        {
            try
            {
                var electricalComponent = new ElectricalComponent
                                              {
                                                  id = ReferenceIdGenerator.NextElectricalComponentID,
                                                  FunctionalName = netFuse.Name.Value
                                              };

                var currentSolution =
                    netFuse.CurrentSolution as FuseCombinationUnitSolution;

                electricalComponent.SwitchComponent = new ElectricalComponent_Switching();
                // It is labelled "Switch", while the plain fuse record leaves the standard type
                // unset.
                electricalComponent.SwitchComponent.Properties = new ElectricalComponent_SwitchingProperties {StandardTypeOf = "Switch"};
                var powerElectricalComponent = new ElectricalComponent_Power
                                                   {
                                                       Properties = new ElectricalComponent_PowerProperties
                                                                    {
                                                                        RatedCurrent = netFuse.ElectricalComponent.Ir.Value.ToString(),

                                                                        SwitchedPoleDescription =
                                                                            ConvertEnum.ConvertPole(currentSolution.Poles),
                                                                        SwitchedPoleDescriptionSpecified = true
                                                                    }
                                                   };

                var protectionElectricalComponent = new ElectricalComponent_Protection
                                                        {
                                                            Properties =
                                                                new ElectricalComponent_ProtectionProperties
                                                                {ProtectedPoleNumber = currentSolution.FuseCarrierPolarity == null ? null : currentSolution.FuseCarrierPolarity.DetectedPoles.ToString()}
                                                        };

                var residualCurrentDeviceElectricalComponent = new ElectricalComponent_ResidualCurrent
                                                                   {
                                                                       Properties = new ElectricalComponent_ResidualCurrentProperties
                                                                                    {
                                                                                        EarthLeakageClass =
                                                                                            netFuse.RcdSizingResult.CurrentSolution.Class.ToString(),
                                                                                        EarthLeakageImplementation =
                                                                                            netFuse.RcdSizingResult.CurrentSolution.Implementation
                                                                                                   .ToString(),
                                                                                        EarthLeakageSensitivity =
                                                                                            netFuse.RcdSizingResult.CurrentSolution.Sensivity,
                                                                                        EarthLeakageSensitivitySpecified = true,
                                                                                        HasDirectContactProtection =
                                                                                            netFuse.ElectricalComponent.RcdHasContactProtection,
                                                                                        HasDirectContactProtectionSpecified = true,
                                                                                        HasProtectionAgainstFire =
                                                                                            netFuse.ElectricalComponent.RcdHasFireProtection,
                                                                                        HasProtectionAgainstFireSpecified = true
                                                                                    }
                                                                   };


                protectionElectricalComponent.Item = residualCurrentDeviceElectricalComponent;

                powerElectricalComponent.Item = protectionElectricalComponent;

                electricalComponent.SwitchComponent.Item = powerElectricalComponent;
                
                return electricalComponent;
            }
            catch (Exception ex)
            {
                Log4NetLogger.Info(typeof(ElectricalComponentConverter), ex);
                throw;
            }
        }

        /// <summary>
        /// Exports MV protection the same way as MV switchgear: an "MVSwitch" label, the rated
        /// current and an empty switch block.
        /// </summary>
        internal static ElectricalComponent CreateNetMvProtection(NetMVProtection netMvProtection)
        {

            try
            {
                var electricalComponent = new ElectricalComponent
                                              {
                                                  id = ReferenceIdGenerator.NextElectricalComponentID,
                                                  FunctionalName = netMvProtection.Name.Value,
                                                  SwitchComponent = new ElectricalComponent_Switching()
                                              };

                electricalComponent.SwitchComponent.Properties = new ElectricalComponent_SwitchingProperties {StandardTypeOf = "MVSwitch"};
                var powerElectricalComponent = new ElectricalComponent_Power
                                                   {
                                                       Properties = new ElectricalComponent_PowerProperties
                                                                    {
                                                                        RatedCurrent =
                                                                            netMvProtection.ElectricalComponent.Ir.Value.ToString(),
                                                                        SwitchedPoleDescriptionSpecified = false
                                                                    }
                                                   };
                var switchEc = new ElectricalComponent_Switch();
                switchEc.Properties = new ElectricalComponent_SwitchProperties();

                powerElectricalComponent.Item = switchEc;

                electricalComponent.SwitchComponent.Item = powerElectricalComponent;
                
                return electricalComponent;
            }
            catch (Exception ex)
            {
                Log4NetLogger.Info(typeof (ElectricalComponentConverter), ex);
                throw;
            }
        }
        #region Private

        /// <summary>
        /// Builds the record shared by every load kind: a new id, the name, and the common load
        /// ratings. Callers attach their own Item afterwards.
        /// </summary>
        private static ElectricalComponent CreateLoadBase(NetLoad netLoad)
        {
            try
            {
                var electricalComponent = new ElectricalComponent
                                              {
                                                  id = ReferenceIdGenerator.NextElectricalComponentID,
                                                  FunctionalName = netLoad.Name.Value,
                                                  LoadComponent = new ElectricalComponent_Load()
                                              };

                electricalComponent.LoadComponent.Properties = new ElectricalComponent_LoadProperties
                                                               {
                                                                   CoherenceMode = netLoad.ElectricalLoadItem.CoherenceMode.Value,
                                                                   DeltaUMax = netLoad.ElectricalLoadItem.DeltaUMax.Value,
                                                                   DeltaUMaxSpecified = true,
                                                                   Ir = netLoad.ElectricalLoadItem.Ir.Value,
                                                                   IrSpecified = true,
                                                                   Ku = netLoad.ElectricalLoadItem.Ku.Value,
                                                                   KuSpecified = true,
                                                                   PowerFactor = netLoad.ElectricalLoadItem.CosPhiRated.Value,
                                                                   PowerFactorSpecified = true,
                                                                   Pr = netLoad.ElectricalLoadItem.Pr.Value,
                                                                   PrSpecified = true,
                                                                   Sr = netLoad.ElectricalLoadItem.Sr.Value,
                                                                   SrSpecified = true,
                                                               };

                return electricalComponent;
            }
            catch (Exception ex)
            {
                Log4NetLogger.Info(typeof (ElectricalComponentConverter), ex);
                throw;
            }
        }

        /// <summary>
        /// Builds the passive-load layer used by sockets and lighting. It draws no id. The load
        /// item must be an AbstractPassiveLoad, otherwise the cast throws.
        /// </summary>
        private static ElectricalComponent_PassiveLoad CreatePassiveLoad(NetLoad netLoad)
        {
            try
            {
                return new ElectricalComponent_PassiveLoad()
                       {
                           Properties = new ElectricalComponent_PassiveLoadProperties
                                        {
                                            IsHarmonicDistorting = ((JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.AbstractPassiveLoad)netLoad.ElectricalLoadItem).IsHarmonicDistorting.Value,
                                            IsHarmonicDistortingSpecified = true,
                                            IsTerminal = ((JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.AbstractPassiveLoad)netLoad.ElectricalLoadItem).IsTerminal.Value,
                                            IsTerminalSpecified = true
                                        }
                       };

            }
            catch (Exception ex)
            {
                Log4NetLogger.Info(typeof (ElectricalComponentConverter), ex);
                throw;
            }
        }

        /// <summary>
        /// Fills the trunking fields shared by distribution and lighting trunking. It draws no id
        /// and leaves Item unset so the caller can attach a sub-block.
        /// </summary>
        private static ElectricalComponent_DistributionBusbarTrunkingSystem CreateBusbarTrunkingSystem(Bts netBts)
        {
            try
            {
                var busbarTrunkingSystem = new ElectricalComponent_DistributionBusbarTrunkingSystem();

                busbarTrunkingSystem.Properties = new ElectricalComponent_DistributionBusbarTrunkingSystemProperties();

                busbarTrunkingSystem.Properties.AmbientTemperatureAir = netBts.AmbientTemperatureAir.Value;
                busbarTrunkingSystem.Properties.AmbientTemperatureAirSpecified = true;
                // The trunking type comes from PETypeOf here, while the transmission trunking
                // record uses ApplicationTypeOf.
                busbarTrunkingSystem.Properties.BusbarTrunkingSystemType = netBts.PETypeOf.Value;
                busbarTrunkingSystem.Properties.CoordinationWithCircuitBreaker = netBts.CoordinationWithCircuitBreaker.Value;
                busbarTrunkingSystem.Properties.CoordinationWithCircuitBreakerSpecified = true;
                busbarTrunkingSystem.Properties.DeltaUMax = netBts.DeltaUMax.Value;
                busbarTrunkingSystem.Properties.DeltaUMaxSpecified = true;
                // The fixing distance and the power supply location carry no Specified flag and
                // are always copied.
                busbarTrunkingSystem.Properties.FixingDistance = netBts.FixingDistance.Value;
                busbarTrunkingSystem.Properties.PowerSupplyLocation = netBts.PowerSupplyLocation.Value;
                busbarTrunkingSystem.Properties.UserCorrectionFactor = netBts.KUser.Value;
                busbarTrunkingSystem.Properties.UserCorrectionFactorSpecified = true;
                // Each core that ConvertEnum cannot map is left out on its own, without stopping
                // the export.
                try
                {
                    busbarTrunkingSystem.Properties.NeutralConductorCore = ConvertEnum.ConvertConductorCore(netBts.NeutralConductorCore.Value);
                    busbarTrunkingSystem.Properties.NeutralConductorCoreSpecified = true;
                }
                catch (Exception)
                {
                    busbarTrunkingSystem.Properties.NeutralConductorCoreSpecified = false;
                }

                try
                {
                    busbarTrunkingSystem.Properties.PEConductorCore = ConvertEnum.ConvertConductorCore(netBts.PEConductorCore.Value);
                    busbarTrunkingSystem.Properties.PEConductorCoreSpecified = true;
                }
                catch (Exception)
                {
                    busbarTrunkingSystem.Properties.PEConductorCoreSpecified = false;
                }

                try
                {
                    busbarTrunkingSystem.Properties.PhaseConductorCore = ConvertEnum.ConvertConductorCore(netBts.PhaseConductorCore.Value);
                    busbarTrunkingSystem.Properties.PhaseConductorCoreSpecified = true;
                }
                catch (Exception)
                {
                    busbarTrunkingSystem.Properties.PhaseConductorCoreSpecified = false;
                }

                return busbarTrunkingSystem;
            }
            catch (Exception ex)
            {
                Log4NetLogger.Info(typeof (ElectricalComponentConverter), ex);
                throw;
            }
        }

        /// <summary>
        /// Exports a soft starter. The name comes from the breaker, and the current ratings come
        /// from the motor. It draws its own id, so the breaker can also appear as other records.
        /// </summary>
        internal static ElectricalComponent CreateSoftStarter(NetCircuitBreaker netCircuitBreaker, NetAsynchronousMotor netAsynchronousMotor)
        {
            try
            {
                var currentElectricalComponent = new ElectricalComponent()
                {
                    id = ReferenceIdGenerator.NextElectricalComponentID,
                    FunctionalName = netCircuitBreaker.Name.Value
                };

                // This is read through the NetLoad base and cast with "as". A load item that is
                // not an AsynchronousMotor gives null and fails at the first rating read.
                var currentAsynchronousMotor =
                    ((JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetLoad)netAsynchronousMotor)
                        .ElectricalLoadItem as JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.AsynchronousMotor;

                currentElectricalComponent.SwitchComponent = new ElectricalComponent_Switching();
                currentElectricalComponent.SwitchComponent.Properties = new ElectricalComponent_SwitchingProperties { StandardTypeOf = "Soft Starter" };

                var softStarter = new ElectricalComponent_SoftStarter();
 
                softStarter.Properties = new ElectricalComponent_SoftStarterProperties
               {
                   RatedCurrentForMotorSizing = currentAsynchronousMotor.Ir.Value,
                   RatedCurrentForMotorSizingSpecified = true,
                   StartingCurrentDividedByRatedCurrent = currentAsynchronousMotor.ILRDividedByIr.Value,
                   StartingCurrentDividedByRatedCurrentSpecified = true
               };
               currentElectricalComponent.SwitchComponent.Item = softStarter;
            
                return currentElectricalComponent;
            }
            catch (Exception ex)
            {
                Log4NetLogger.Info(typeof(ElectricalComponentConverter), ex);
                throw;
            }
        }
        #endregion Private
    }

    #endregion ElectricalComponentConverter class
}
