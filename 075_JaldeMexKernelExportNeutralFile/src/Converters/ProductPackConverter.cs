using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.Kernel.ExportNeutralFile.Data;
using JaldeMex.Kernel.ExportNeutralFile.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;

namespace JaldeMex.Kernel.ExportNeutralFile.Converters
{
    internal class ProductPackConverter
    {
        #region Transformer

        internal static CommercialProduct_Transformer ConvertNetPowerTransformer(
            ElectricalNetworkComponent netComponent)
	    {
            try
            {

                var transformerSolution = netComponent.CurrentSolution as TransformerSolution;

                if (transformerSolution != null)
                {
                    // A record is produced only for a TransformerSolution. Any other solution type
                    // gives null.
                    return new CommercialProduct_Transformer
                    {
                        Manufacturer = ProductManufacturer.JaldeMex,
                        Range = ConvertEnum.ConvertTransformerRange(string.Empty),
                        RangeDisplayName = transformerSolution.Range,
                        Designation = ConvertEnum.ConvertTransfomerDesignation(string.Empty),
                        DesignationDisplayName = transformerSolution.Range,

                        Insulation = ConvertEnum.ConvertTransformerInsulation(transformerSolution.Insulation),
                        InsulationSpecified = true,
                        LossesType = ConvertEnum.ConvertTransformerLosses(transformerSolution.LossesType),
                        LossesTypeSpecified = true,
                        Sr = transformerSolution.Sr,
                        SrSpecified = true,
                        InputVoltage = transformerSolution.VrInput,
                        InputVoltageSpecified = true,
                        OutputVoltageNoLoad = transformerSolution.UrOutputNoLoad,
                        OutputVoltageNoLoadSpecified = true,
                        UsageOutputVoltage = transformerSolution.Vr,
                        UsageOutputVoltageSpecified = true,
                        PrimaryConnection = ConvertEnum.ConvertTransformerPrimaryConnection(transformerSolution.ConnectionInputSolution),
                        PrimaryConnectionSpecified = true,
                        SecondaryConnection = ConvertEnum.ConvertTransformerSecondaryConnection(transformerSolution.ConnectionOutputSolution),
                        SecondaryConnectionSpecified = true
                    };
                }
            }
            catch (Exception ex)
            {
                Log(ex);
                throw;
            }

            return null;
        }

         internal static CommercialProduct_Transformer ConvertNetLVPowerTransformer(
            ElectricalNetworkComponent netComponent)
        {
            try
            {

                var lvlvtransformerSolution = netComponent.CurrentSolution as LVLVTransformerSolution;

                if (lvlvtransformerSolution != null)
                {
                    return new CommercialProduct_Transformer
                    {
                        Manufacturer = ProductManufacturer.JaldeMex,
                        Designation = ConvertEnum.ConvertTransfomerDesignation(string.Empty),
                        DesignationDisplayName = lvlvtransformerSolution.Insulation,

                        Insulation = ConvertEnum.ConvertTransformerInsulation(lvlvtransformerSolution.Insulation),
                        InsulationSpecified = true,
                        LossesType = ConvertEnum.ConvertTransformerLosses(lvlvtransformerSolution.LossesType),
                        LossesTypeSpecified = true,
                        Sr = lvlvtransformerSolution.Sr,
                        SrSpecified = true,
                        InputVoltage = lvlvtransformerSolution.VrInput,
                        InputVoltageSpecified = true,
                        OutputVoltageNoLoad = lvlvtransformerSolution.UrOutputNoLoad,
                        OutputVoltageNoLoadSpecified = true,
                        UsageOutputVoltage = lvlvtransformerSolution.Vr,
                        UsageOutputVoltageSpecified = true,
                        PrimaryConnection = ConvertEnum.ConvertTransformerPrimaryConnection(lvlvtransformerSolution.ConnectionInputSolution),
                        PrimaryConnectionSpecified = true,
                        SecondaryConnection = ConvertEnum.ConvertTransformerSecondaryConnection(lvlvtransformerSolution.ConnectionOutputSolution),
                        SecondaryConnectionSpecified = true,

                        Range = ConvertEnum.ConvertTransformerRange(lvlvtransformerSolution.Insulation), 
                        RangeDisplayName = lvlvtransformerSolution.Insulation,
                    };
                }
            }
            catch (Exception ex)
            {
                Log(ex);
                throw;
            }

            return null;
        }

        /// <summary>
        /// Converts the net BTS.
        /// </summary>
        /// <param name="netComponent">The net component.</param>
        internal static CommercialProduct_BTS ConvertNetBts(ElectricalNetworkComponent netComponent)
        {
            try
            {
                var btsSolution = netComponent.CurrentSolution as BtsSolution;

                if (btsSolution != null)
                {
                    return new CommercialProduct_BTS
                    {
                        //Common Features
                        Manufacturer = ProductManufacturer.JaldeMex,

                        BtsConstitution = btsSolution.ConstitutionString,
                        ConductorCore = ConvertEnum.ConvertBtsConductor(btsSolution.ConductorCore),
                        ConductorCoreSpecified = true,
                        Designation = ConvertEnum.ConvertBtsDesignation(string.Empty),
                        DesignationDisplayName = btsSolution.Designation,
                        Polarity = ConvertEnum.ConvertPolarity(netComponent.ElectricalComponent.Polarity.Value),
                        PolaritySpecified = true,
                        Range = ConvertEnum.ConvertBtsRange(string.Empty),
                        RangeDisplayName = btsSolution.RangeDesignation,
                        VoltageRange = new rangeOfDouble()
                        {
                            Minimum = new rangeOfDoubleMinimum
                            {
                                Value = Convert.ToDouble(btsSolution.VoltageBounds.Min),
                                IsInclusive = true
                            },
                            Maximum = new rangeOfDoubleMaximum
                            {
                                Value = Convert.ToDouble(btsSolution.VoltageBounds.Max),
                                IsInclusive = true
                            },
                        },

                    };
                }
            }
            catch (Exception ex)
            {
                Log(ex);
                throw;
            }

            return null;
        }
        #endregion

        #region Cable

        internal static CommercialProduct_Cable ConvertNetMVCable(ElectricalNetworkComponent component)
        {
            try
            {
                // The medium-voltage cable carries only a fixed 0 to 1000 voltage range, with no
                // manufacturer or designation.
                return new CommercialProduct_Cable
                {
                    //Cable specific
                    VoltageRange = new rangeOfDouble()
                    {
                        Minimum = new rangeOfDoubleMinimum
                        {
                            Value = 0,
                            IsInclusive = true
                        },
                        Maximum = new rangeOfDoubleMaximum
                        {
                            Value = 1000,
                            IsInclusive = true
                        },
                    },
                };
            }
            catch (Exception ex)
            {
                Log(ex);
                throw;
            }
        }

        internal static CommercialProduct_Cable ConvertNetCableTransformer(ElectricalNetworkComponent component)
        {
            try
            {
                var neutralSolution = component.CurrentSolution as CableSolution;
                var cableNetwork = component.ElectricalComponent as JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Cable;

                // A cable is produced only when both the solution and the equipment are of cable
                // type. Otherwise the result is null.
                if (neutralSolution != null && cableNetwork != null)
                {
                    var cableProduct = new CommercialProduct_Cable
                    {
                        //Common feature
                        Manufacturer = ProductManufacturer.JaldeMex,
                        Designation = ProductDesignation.Item,

                        PhaseCount = neutralSolution.PhaseCount.ToString(CultureInfo.InvariantCulture),
                        Range = ProductRange.Item, 
                        VoltageRange = new rangeOfDouble()
                        {
                            Minimum = new rangeOfDoubleMinimum
                            {
                                Value = 0,
                                IsInclusive = true
                            },
                            Maximum = new rangeOfDoubleMaximum
                            {
                                Value = 1000,
                                IsInclusive = true
                            },
                        },
                    };

                    try
                    {
                        // Insulation that cannot be converted, or a missing value, leaves it
                        // unspecified and the cable is still exported.
                        cableProduct.Insulation = ConvertEnum.ConvertCableInsulation(cableNetwork.Insulation.Value);
                        cableProduct.InsulationSpecified = true;
                    }
                    catch (Exception)
                    {
                        cableProduct.InsulationSpecified = false;
                    }

                    try
                    {
                        // The constitution is derived from the sized conductors and the conductor
                        // type strings. A failure leaves it unspecified.
                        cableProduct.Constitution = ConvertEnum.ConvertCableConstitution(neutralSolution.PhaseCount,
                            neutralSolution.IsNeutralSized, neutralSolution.IsPESized, neutralSolution.IsPENSized,
                            neutralSolution.HalfNeutral, cableNetwork.LiveConductorType.Value == "Multi_core",
                            cableNetwork.LiveConductorType.Value == "Insulated",
                            cableNetwork.PEConductorType.Value == "SeparatedPE");
                        cableProduct.ConstitutionSpecified = true;
                    }
                    catch (Exception)
                    {
                        cableProduct.ConstitutionSpecified = false;
                    }

                    // Each conductor block is written only when the solution has a result for that
                    // conductor.
                    if (neutralSolution.NeutralConductorResult != null)
                    {
                        cableProduct.Neutral = new CableConductor()
                        {
                            ConductorCore =
                                ConvertEnum.ConvertConductorCore(neutralSolution.NeutralConductorResult.ConductorCore),
                            ConductorCount = neutralSolution.NeutralConductorResult.NumberOfConductor.ToString(CultureInfo.InvariantCulture),
                            ConductorCrossSection = neutralSolution.NeutralConductorResult.ConductorCrossSection,
                        };
                    }

                    if (neutralSolution.PEConductorResult != null)
                    {
                        cableProduct.PE = new CableConductor()
                        {
                            ConductorCore =
                                ConvertEnum.ConvertConductorCore(neutralSolution.PEConductorResult.ConductorCore),
                            ConductorCount = neutralSolution.PEConductorResult.NumberOfConductor.ToString(CultureInfo.InvariantCulture),
                            ConductorCrossSection = neutralSolution.PEConductorResult.ConductorCrossSection,
                        };
                    }

                    if (neutralSolution.PENConductorResult != null)
                    {
                        cableProduct.PEN = new CableConductor()
                        {
                            ConductorCore =
                                ConvertEnum.ConvertConductorCore(neutralSolution.PENConductorResult.ConductorCore),
                            ConductorCount = neutralSolution.PENConductorResult.NumberOfConductor.ToString(CultureInfo.InvariantCulture),
                            ConductorCrossSection = neutralSolution.PENConductorResult.ConductorCrossSection,
                        };
                    }

                    if (neutralSolution.PhaseConductorResult != null)
                    {
                        cableProduct.Phase = new CableConductor()
                        {
                            ConductorCore =
                                ConvertEnum.ConvertConductorCore(neutralSolution.PhaseConductorResult.ConductorCore),
                            ConductorCount = neutralSolution.PhaseConductorResult.NumberOfConductor.ToString(CultureInfo.InvariantCulture),
                            ConductorCrossSection = neutralSolution.PhaseConductorResult.ConductorCrossSection,
                        };
                    }

                    return cableProduct;
                }
            }
            catch (Exception ex)
            {
                Log(ex);
                throw;
            }
            return null;
        }

        #endregion

        #region Fuse

        internal static CommercialProduct_Fuse ConvertNetFuse(ElectricalNetworkComponent component)
        {
            try
            {
                var fuseSolution = component.CurrentSolution as FuseCombinationUnitSolution;

                if (fuseSolution == null) return null;

                return new CommercialProduct_Fuse
                {
                    Designation = ProductDesignation.Item,
                    Manufacturer = ProductManufacturer.JaldeMex,
                    Range = ProductRange.Item,
                    Rating = fuseSolution.IProtectRating.Value,
                    RatingSpecified = true,
                    FuseSize = ConvertEnum.ConvertFuseSize(fuseSolution.FuseSize),
                    FuseSizeSpecified = true,
                    FuseTechnology = ConvertEnum.ConvertFuseTechnology(fuseSolution.FuseTechnology),
                    FuseTechnologySpecified = true,
                    FuseType = ConvertEnum.ConvertFuseType(fuseSolution.FuseType),
                    FuseTypeSpecified = true,
                    VoltageRange = new rangeOfDouble()
                    {
                        Minimum = new rangeOfDoubleMinimum
                        {
                            Value = fuseSolution.VoltageMin,
                            IsInclusive = true
                        },
                        Maximum = new rangeOfDoubleMaximum
                        {
                            Value = fuseSolution.VoltageMax,
                            IsInclusive = true
                        },
                    },
                };
            }
            catch (Exception ex)
            {
                Log(ex);
                throw;
            }
        }
        #endregion

        #region Fuse Carrier
        internal static CommercialProduct_FuseCarrier ConvertFuseCarrier(ElectricalNetworkComponent component)
        {
            try
            {
                var fuseCarrierSolution = component.CurrentSolution as FuseCombinationUnitSolution;

                // A carrier is produced only when the fuse combination unit reports one. Otherwise
                // the result is null.
                if (fuseCarrierSolution != null && fuseCarrierSolution.HasFuseCarrier)
                {
                    return new CommercialProduct_FuseCarrier
                    {
                        Designation = ConvertEnum.ConvertFuseCarrierDesignation(string.Empty),
                        DesignationDisplayName = fuseCarrierSolution.FuseCarrierDesignation,
                        Manufacturer = ProductManufacturer.JaldeMex,
                        Range = ConvertEnum.ConvertFuseCarrierRange(string.Empty),
                        RangeDisplayName = fuseCarrierSolution.FuseCarrierRangeDesignation,

                        BreakingCapacity = fuseCarrierSolution.PhaseBreakingCapacity,
                        BreakingCapacitySpecified = true,
                        MountingMode = fuseCarrierSolution.IsWithdrawable ? MountingMode.drawout : MountingMode.@fixed,
                        MountingModeSpecified = true,
                        Rating = fuseCarrierSolution.PhaseRating.ToString(CultureInfo.InvariantCulture),
                        SwitchedPoleCount = ConvertEnum.ConvertSwitchPole(fuseCarrierSolution.Poles.Substring(0, 2)),
                        SwitchedPoleCountSpecified = true,
                        VoltageRange = new rangeOfDouble()
                        {
                            Minimum = new rangeOfDoubleMinimum
                            {
                                Value = fuseCarrierSolution.VoltageMin,
                                IsInclusive = true
                            },
                            Maximum = new rangeOfDoubleMaximum
                            {
                                Value = fuseCarrierSolution.VoltageMax,
                                IsInclusive = true
                            },
                        },
                        ProtectedPoleCount = fuseCarrierSolution.Poles.Substring(2, 1)
                    };
                }
            }
            catch (Exception ex)
            {
                Log(ex);
                throw;
            }
            return null;
        }
        #endregion

        #region Capacitor

        internal static CommercialProduct_Capacitor ConvertNetCapacitor(ElectricalNetworkComponent component)
        {
            try
            {
                var capacitorSolution = component.CurrentSolution as CapacitorSolution;

                if (capacitorSolution != null)
                {
                    var capacitor = new CommercialProduct_Capacitor
                    {
                        Designation = ProductDesignation.Item,
                        Manufacturer = ProductManufacturer.JaldeMex,
                        CapacitorGradins = ConvertEnum.ConvertCapacitorGradins(capacitorSolution.ReactivePowerDecomposed),
                        CapacitorGradinsSpecified = true,
                        CapacitorNature = ConvertEnum.ConvertCapacitorNature(capacitorSolution.Nature),
                        CapacitorNatureSpecified = true,
                        Qr = capacitorSolution.ReactivePowerInstalled,
                        QrSpecified = true,
                        Range = ConvertEnum.ConvertCapacitorRange(string.Empty),
                        RangeDisplayName = capacitorSolution.RangeName,
                        VoltageRange = new rangeOfDouble()
                        {
                            Minimum = new rangeOfDoubleMinimum
                            {
                                Value = capacitorSolution.VoltageMin,
                                IsInclusive = true
                            },
                            Maximum = new rangeOfDoubleMaximum
                            {
                                Value = capacitorSolution.VoltageMax,
                                IsInclusive = true
                            },
                        }
                    };

                    try
                    {
                        // The type lookup goes through the enum's name. An unknown name leaves the
                        // type unspecified instead of failing.
                        capacitor.CapacitorType = ConvertEnum.FindCapcitorType(capacitorSolution.Type.ToString());
                        capacitor.CapacitorTypeSpecified = true;
                    }
                    catch (Exception)
                    {
                        capacitor.CapacitorTypeSpecified = false;
                    }

                    return capacitor;
                }
            }
            catch (Exception ex)
            {
                Log(ex);
                throw;
            }
            return null;
        }

        #endregion

        #region Switch

        internal static CommercialProduct_Switch ConvertNetSwitch(ElectricalNetworkComponent component)
        {
            try
            {
                var sizingResult = component.SizingResult as SwitchSizingResult;
                if (sizingResult != null)
                {
                    var solution = sizingResult.CurrentSolution;

                    var thisSwitch = new CommercialProduct_Switch
                    {
                        BreakVisible = solution.IsBreakingVisible,
                        BreakVisibleSpecified =  true,
                        Manufacturer = ProductManufacturer.JaldeMex,

                        Icm = solution.Icm,
                        IcmSpecified = true,
                        Icw = solution.Icw,
                        IcwSpecified = true,
                        Rating = solution.Rating,
                        RatingSpecified = true,

                        SwitchedPoleCountSpecified = true,
                        VoltageRange = new rangeOfDouble()
                        {
                            Minimum = new rangeOfDoubleMinimum
                            {
                                Value = solution.VoltageMin,
                                IsInclusive = true
                            },
                            Maximum = new rangeOfDoubleMaximum
                            {
                                Value = solution.VoltageMax,
                                IsInclusive = true
                            },
                        },
                        SwitchedPoleCount = AssignSwitchedPolesCount(solution, component),
                        ProtectedPoleSpecificNeutralSpecified = false
                    };

                    // The enum comes from a fixed range name. A failed lookup leaves Range at its
                    // default but keeps the display name.
                    try
                    {
                        thisSwitch.Range = ConvertEnum.ConvertSwitchRange("Acti 9 iID");
                        thisSwitch.RangeDisplayName = solution.Range;
                    }
                    catch (Exception)
                    {
                        thisSwitch.RangeDisplayName = solution.Range;
                    }

                    try
                    {
                        thisSwitch.Designation = ConvertEnum.ConvertSwitchDesignation("C1251NI");
                        thisSwitch.DesignationDisplayName = solution.Designation;
                    }
                    catch (Exception)
                    {
                        thisSwitch.DesignationDisplayName = solution.Designation;
                    }

                    // Control Type
                    if (solution.HasMotorMechanism)
                    {
                        thisSwitch.ControlType = ControlType.MotorMechanism;
                        thisSwitch.ControlTypeSpecified = true;
                    }
                    else
                    {
                        thisSwitch.ControlTypeSpecified = false;
                    }

                    // MountingType
                    if (solution.IsWithdrawable)
                    {
                        thisSwitch.MountingMode = MountingMode.drawout;
                        thisSwitch.MountingModeSpecified= true;
                    }

                    return thisSwitch;
                }
            }
            catch (Exception ex)
            {
                Log(ex);
                throw;
            }
            return null;
        }

        /// <summary>
        /// Maps the interrupted poles of the switch to a switched pole count.
        /// </summary>
        /// <param name="solution">
        /// The solution
        /// </param>
        /// <param name="component">
        /// The component
        /// </param>
        private static SwitchedPoleCount AssignSwitchedPolesCount(SwitchSolution solution, ElectricalNetworkComponent component)
        {
            // This maps 4 to 4P and 3 to 3P. A value of 2 gives 2P on a two-phase circuit and 1P
            // on a single-phase one. Every other count or polarity falls through to 1P.
            if (solution.InterruptedPoles == 4)
            {
                return SwitchedPoleCount.Item4P;
            }
            if (solution.InterruptedPoles == 3)
            {
                return SwitchedPoleCount.Item3P;
            }
            if (solution.InterruptedPoles == 2)
            {
                if (component.ElectricalComponent.Polarity.Value == "TwoPhases")
                {                    
                    return SwitchedPoleCount.Item2P;
                }
                if (component.ElectricalComponent.Polarity.Value == "OnePhase")
                {                    
                    return SwitchedPoleCount.Item1P;
                }
            }
            return SwitchedPoleCount.Item1P;
        }

        #endregion

        #region RCD
        internal static CommercialProduct_ResidualCurrentDevice ConvertRCD(ElectricalNetworkComponent component)
        {
            try
            {
                // The hard casts throw for any component that is not a NetInterconnectionSwitch,
                // before the null check on the RCD solution.
                var rcdSolution = ((JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetInterconnectionSwitch)component).RcdSizingResult.CurrentSolution;
                var circuitBreakerSolution = component.CurrentSolution as CircuitBreakerSolution;
                var rcdDisplayResult = ((JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetInterconnectionSwitch)component).RcdDisplayedResult;

                if (rcdSolution == null) return null;

                // A negative rating marks the RCD rating as absent. The value is still copied, but
                // it is flagged as unspecified.
                bool isPresent = true;
                if (rcdSolution.Rating < 0)
                    isPresent = false;

                var rcdProduct = new CommercialProduct_ResidualCurrentDevice
                {
                    Manufacturer = ProductManufacturer.JaldeMex,
                    Range = ProductRange.Item,
                    SensitivityRange = new rangeOfDouble()
                    {
                        Minimum = new rangeOfDoubleMinimum
                        {
                            Value = rcdSolution.SensivityBounds.Min,
                        },
                        Maximum = new rangeOfDoubleMaximum
                        {
                            Value = rcdSolution.SensivityBounds.Max,
                        },
                    },
                    Rating = rcdSolution.Rating,
                    RatingSpecified = isPresent,
                    TimeDelayRange = new rangeOfDouble(),
                    TimeDelayType = TimeDelayType.Delayed,
                    TimeDelayTypeSpecified = true,
                    VoltageRange = new rangeOfDouble()
                    {
                        Minimum = new rangeOfDoubleMinimum
                        {
                            Value = Convert.ToDouble(rcdSolution.VoltageBounds.Min),
                            IsInclusive = true
                        },
                        Maximum = new rangeOfDoubleMaximum
                        {
                            Value = Convert.ToDouble(rcdSolution.VoltageBounds.Max),
                            IsInclusive = true
                        },
                    },
                };

                try
                {
                    // The enum comes from a fixed designation string. If that throws, the display
                    // name is still taken from the RCD solution.
                    rcdProduct.Designation = ConvertEnum.ConvertRCDDesignation("C40a Vigi");
                    rcdProduct.DesignationDisplayName = rcdSolution.Designation;
                }
                catch (Exception)
                {
                    rcdProduct.DesignationDisplayName = rcdSolution.Designation;
                }

                // The pole count comes from the breaker solution. Without one, the switched pole
                // count stays unspecified.
                if (circuitBreakerSolution != null)
                {
                    rcdProduct.SwitchedPoleCount =
                        ConvertEnum.ConvertSwitchPole(circuitBreakerSolution.Poles.Substring(0, 2));
                    rcdProduct.SwitchedPoleCountSpecified = true;
                }

                try
                {
                    rcdProduct.Class = ConvertEnum.FindEarthleakageclass(rcdSolution.Class.ToString());
                    rcdProduct.ClassSpecified = true;
                }
                catch (Exception)
                {
                    rcdProduct.ClassSpecified = false;
                }

                var rcdSettings = new CommercialProduct_ResidualCurrentDeviceSettings();

                // A setting is exported only when the displayed result marks it applicable. An
                // empty settings object is still attached when there is no displayed result.
                if (rcdDisplayResult != null)
                {
                    if (rcdDisplayResult.Sensivity.IsApplicable)
                    {
                        rcdSettings.Se = rcdDisplayResult.Sensivity.Value;
                        rcdSettings.SeSpecified = true;
                    }

                    if (rcdDisplayResult.Tempo.IsApplicable)
                    {
                        rcdSettings.Tp = rcdDisplayResult.Tempo.Value;
                        rcdSettings.TpSpecified = true;
                    }
                }

                rcdProduct.Settings = rcdSettings;

                return rcdProduct;
            }
            catch (Exception ex)
            {
                Log(ex);
                throw;
            }
        }
        #endregion

        #region Circuit Breaker

        internal static CommercialProduct_CircuitBreaker ConvertNetCircuitBreaker(ElectricalNetworkComponent component)
        {
            try
            {
                var cb = component as JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetCircuitBreaker;
                var circuitBreakerSolution  = component.CurrentSolution as CircuitBreakerSolution;
                var circuitBreakerDisplayedResult = component.DisplayedResult as CircuitBreakerDisplayResult;


                var circuitBreakerProduct = new CommercialProduct_CircuitBreaker(); 

                if (circuitBreakerSolution == null) return null;

                // Both operands test the same thing, so this is only a null check on Poles. When
                // Poles is null, the empty product created above is kept, and the range,
                // designation and settings below are still filled in on it.
                if (circuitBreakerSolution.Poles !=null && circuitBreakerSolution.Poles != null)
                {
                      circuitBreakerProduct = new CommercialProduct_CircuitBreaker
                    {
                        Manufacturer = ProductManufacturer.JaldeMex,
                        
                        MountingMode = cb.ElectricalComponent.IsWithdrawable.Value == "Yes" ? MountingMode.drawout : MountingMode.@fixed,
                        MountingModeSpecified = true,
                        ControlTypeSpecified = false,
                        Rating = circuitBreakerSolution.BreakerRating.Value,
                        RatingSpecified = true,
                        StandardTypeOf = circuitBreakerSolution.StandardTypeOf.ToString(),
                        SwitchedPoleCount = ConvertEnum.ConvertSwitchPole(circuitBreakerSolution.Poles.Substring(0, 2)),
                        SwitchedPoleCountSpecified = true,
                        VoltageRange = new rangeOfDouble()
                        {
                            Maximum = new rangeOfDoubleMaximum
                            {
                                Value = circuitBreakerSolution.IBreakDevice.VoltageMax,
                                IsInclusive = true
                            },
                            Minimum = new rangeOfDoubleMinimum
                            {
                                Value = circuitBreakerSolution.IBreakDevice.VoltageMin,
                                IsInclusive = true
                            }
                        },
                        ProtectedPoleCount = circuitBreakerSolution.Poles.Substring(2, 1)
                    };

                    // Map the neutral part of the poles
                    try
                    {
                        // A seven-character pole code carries a neutral suffix from index 4
                        // onward. Any other length means no specific neutral is exported.
                        if(circuitBreakerSolution.Poles.Length == 7)
                        {
                            circuitBreakerProduct.ProtectedPoleSpecificNeutral = ConvertEnum.ConvertSwitchPoleSpecificNeutral(circuitBreakerSolution.Poles.Substring(4));
                            circuitBreakerProduct.ProtectedPoleSpecificNeutralSpecified = true;
                        }
                        else
                        {
                            circuitBreakerProduct.ProtectedPoleSpecificNeutralSpecified = false;
                        }
                    }
                    catch (Exception)
                    {
                        circuitBreakerProduct.ProtectedPoleSpecificNeutralSpecified = false;
                    }

                }

                // Product Range
                try
                {
                    // The range enum is looked up from a fixed name. If that lookup throws, only
                    // the display name from the device is kept.
                    circuitBreakerProduct.Range = ConvertEnum.ConvertCircuitBreakerRange("Acti9 iC60");
                    circuitBreakerProduct.RangeDisplayName = circuitBreakerSolution.IBreakDevice.Range.Value;
                }
                catch (Exception)
                {
                    circuitBreakerProduct.RangeDisplayName = circuitBreakerSolution.IBreakDevice.Range.Value;
                }

                // Product Designation
                try
                {
                    // The designation enum comes from a fixed code. The display name always comes
                    // from the solution, whether or not the lookup succeeds.
                    circuitBreakerProduct.Designation = ConvertEnum.ConvertCircuitBreakerDesignation("C1001H");
                    circuitBreakerProduct.DesignationDisplayName = circuitBreakerSolution.IBreakDesignation.Value;
                }
                catch (Exception)
                {
                    circuitBreakerProduct.DesignationDisplayName = circuitBreakerSolution.IBreakDesignation.Value;
                }

                var circuitBreakerSettings = new CommercialProduct_CircuitBreakerSettings();

                // Ild and Isd come from the displayed result, not from the curve. Each one is
                // flagged as specified only when it is applicable.
                if (circuitBreakerDisplayedResult != null)
                {
                    if (circuitBreakerDisplayedResult.ILr.IsApplicable)
                    {
                        circuitBreakerSettings.Ild = circuitBreakerDisplayedResult.ILr.Value;
                        circuitBreakerSettings.IldSpecified = true;
                    }

                    if (circuitBreakerDisplayedResult.ICr.IsApplicable)
                    {
                        circuitBreakerSettings.Isd = circuitBreakerDisplayedResult.ICr.Value;
                        circuitBreakerSettings.IsdSpecified = true;
                    }
                }

                // Only the first tripping curve feeds the long-delay, short-delay and
                // instantaneous settings. Any further curves are ignored.
                if (circuitBreakerSolution.ANSI5051TrippingCurves != null)
                {
                    if (circuitBreakerSolution.ANSI5051TrippingCurves.Count > 0)
                    {
                        if (circuitBreakerSolution.ANSI5051TrippingCurves[0] != null)
                        {
                            ITrippingCurve trippingCurve
                                = circuitBreakerSolution.ANSI5051TrippingCurves[0];

                            if (trippingCurve.ProtectionFunctionSetting.ThermalSettings.TLongDelay.IsApplicable)
                            {
                                circuitBreakerSettings.Tld =
                                    trippingCurve.ProtectionFunctionSetting.ThermalSettings.TLongDelay.Value;
                                circuitBreakerSettings.TldSpecified = true;
                            }

                            if (trippingCurve.ProtectionFunctionSetting.ThermalSettings.IsInhibited.IsApplicable)
                            {
                                circuitBreakerSettings.Inhibited =
                                    trippingCurve.ProtectionFunctionSetting.ThermalSettings.IsInhibited.Value;
                                circuitBreakerSettings.InhibitedSpecified = true;
                            }
                            if (trippingCurve.ProtectionFunctionSetting.MagneticSettings.TShortDelay.IsApplicable)
                            {
                                circuitBreakerSettings.Tsd =
                                    trippingCurve.ProtectionFunctionSetting.MagneticSettings.TShortDelay.Value;
                                circuitBreakerSettings.TsdSpecified = true;
                            }

                            if (trippingCurve.ProtectionFunctionSetting.MagneticSettings.I2T.IsApplicable)
                            {
                                circuitBreakerSettings.I2t =
                                    trippingCurve.ProtectionFunctionSetting.MagneticSettings.I2T.Value;
                                circuitBreakerSettings.I2tSpecified = true;
                            }

                            if (trippingCurve.ProtectionFunctionSetting.InstantaneousSettings.IInstantaneousThreshold
                                .IsApplicable)
                            {
                                circuitBreakerSettings.Iid =
                                    trippingCurve.ProtectionFunctionSetting.InstantaneousSettings.IInstantaneousThreshold
                                        .Value;
                                circuitBreakerSettings.IidSpecified = true;
                            }

                            if (trippingCurve.ProtectionFunctionSetting.InstantaneousSettings.TInstantaneousDelay
                                .IsApplicable)
                            {
                                circuitBreakerSettings.Ti =
                                    trippingCurve.ProtectionFunctionSetting.InstantaneousSettings.TInstantaneousDelay
                                        .Value;
                                circuitBreakerSettings.TiSpecified = true;
                            }
                        }
                    }
                }

                circuitBreakerProduct.Settings = circuitBreakerSettings;

                // This is also reached when Poles was null, and it needs cb to be non-null too.
                if (cb.ElectricalComponent.MotorMechanismRequired.Value)
                {
                    circuitBreakerProduct.ControlType = ControlType.MotorMechanism;
                    circuitBreakerProduct.ControlTypeSpecified = true;
                }

                // IEC devices report Icu as the breaking capacity. Every other standard reports
                // Icn. Both are passed through the same rounding helper. 068's manual choice names
                // an IEC (industrial) breaker Industrial.
                if (circuitBreakerSolution.StandardTypeOf == JaldeMex.CustomerSoftware.Kernel.ElectricalResources.SwitchgearStandardTypeOf.IEC || circuitBreakerSolution.StandardTypeOf == JaldeMex.CustomerSoftware.Kernel.ElectricalResources.SwitchgearStandardTypeOf.Industrial)
                {
                    circuitBreakerProduct.BreakingCapacity = ConvertEnum.RoundingHelper(circuitBreakerSolution.IBreakDevice.CircuitBreakerComponent.Icu.Value);
                    circuitBreakerProduct.BreakingCapacitySpecified = true;
                }
                else
                {
                    circuitBreakerProduct.BreakingCapacity = ConvertEnum.RoundingHelper(circuitBreakerSolution.IBreakDevice.CircuitBreakerComponent.Icn.Value);
                    circuitBreakerProduct.BreakingCapacitySpecified = true;
                }

                return circuitBreakerProduct;
            }
            catch (Exception ex)
            {
                Log(ex);
                throw;
            }
        }
        #endregion

        #region Surge Arrester

        internal static CommercialProduct_SurgeArrester ConvertNetSurgeArrester(ElectricalNetworkComponent component, ElectricalDistribution electricalDistribution)
        {
            try
            {
                var sg = component as JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetSurgeArrester;

                // Any missing link in the chain from component to solution gives null, not an
                // exception.
                if (sg == null) return null;

                if (sg.SizingResult == null) return null;
                if (sg.SizingResult.CurrentSolution == null) return null;
                var solution = sg.SizingResult.CurrentSolution;
                var sgdisplayResult = component.DisplayedResult as CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.SurgeArresterDisplayResult;

                var surgeArrester = new CommercialProduct_SurgeArrester();

                if (solution == null) return null;


                surgeArrester.Manufacturer = ProductManufacturer.JaldeMex;
                surgeArrester.Range = ConvertEnum.ConvertSurgeArresterRange(string.Empty);
                surgeArrester.RangeDisplayName = solution.RangeName;

                surgeArrester.Designation = ConvertEnum.ConvertSurgeArresterDesignation(string.Empty);
                surgeArrester.DesignationDisplayName = solution.Designation;

                // An unknown SPD type leaves TypeOfSPD unspecified instead of failing the export.
                try
                {
                    surgeArrester.TypeOfSPD = ConvertEnum.ConvertSurgeArresterType(solution.TypeOrClass.ToString());
                    surgeArrester.TypeOfSPDSpecified = true;
                }
                catch
                {
                    surgeArrester.TypeOfSPDSpecified = false;
                }

                try
                {
                    surgeArrester.DisconnectorImplementation = ConvertEnum.ConvertDisconnectorImplementation(solution.DisconnectorType.ToString());
                    surgeArrester.DisconnectorImplementationSpecified = true;
                }
                catch
                {
                    surgeArrester.DisconnectorImplementationSpecified = false;
                }

                try
                {
                    // A risk category is exported only when lightning protection is disabled. A
                    // failed read or conversion leaves it unspecified instead of failing.
                    if (!electricalDistribution.LightingProtectionIsEnabled.Value)
                    {
                        surgeArrester.RiskCategory = ConvertEnum.ConvertOverVoltageRiskCategory(
                            electricalDistribution.OverVoltageRiskCategory.Value);
                        surgeArrester.RiskCategorySpecified = true;
                    }
                    else
                    {
                        surgeArrester.RiskCategorySpecified = false;
                    }
                }
                catch
                {
                    surgeArrester.RiskCategorySpecified = false;
                }


                surgeArrester.Polarity = solution.Polarity.ToString();

                // Un, Imax and Isc are exported only when a surge arrester display result exists.
                if (sgdisplayResult != null)
                {
                    surgeArrester.Un = sgdisplayResult.Un.Value;
                    surgeArrester.UnSpecified = true;
                    surgeArrester.Imax = sgdisplayResult.Imax.Value;
                    surgeArrester.ImaxSpecified = true;
                    surgeArrester.Isc = sgdisplayResult.Isc.Value;
                    surgeArrester.IscSpecified = true;
                }

                return surgeArrester;
            }
            catch (Exception ex)
            {
                Log(ex);
                throw;
            }
        }
        #endregion

        #region Contactor

        internal static CommercialProduct_Contactor ConvertContactor(ElectricalNetworkComponent component)
        {
            try
            {
                var nc = component as JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetInterconnectionSwitch;

                if (nc == null) return null;

                if (nc.ContactorSizingResult == null) return null;
                if (nc.ContactorSizingResult.CurrentSolution == null) return null;
                var solution = nc.ContactorSizingResult.CurrentSolution;
                // The pole count for this contactor comes from the associated breaker solution.
                // Without that solution, no contactor is exported.
                var circuitBreakerSolution = ((ElectricalNetworkComponent)nc).SizingResult.CurrentSolution as CircuitBreakerSolution;

                if (circuitBreakerSolution == null) return null;
                
                return new CommercialProduct_Contactor
                {
                    Designation = ConvertEnum.ConvertContactorDesignation(string.Empty),
                    DesignationDisplayName = solution.Designation,
                    Manufacturer = ProductManufacturer.JaldeMex,
                    Range = ProductRange.Item,
                    Rating = solution.Rating,
                    RatingSpecified = true,
                    SwitchedPoleCount = ConvertEnum.ConvertSwitchPole(circuitBreakerSolution.Poles.Substring(0, 2)),
                    SwitchedPoleCountSpecified = true,
                    UtilisationCategory = ConvertEnum.ConvertContactorCategory(solution.Category),
                    UtilisationCategorySpecified = true,
                    VoltageRange = new rangeOfDouble()
                    {
                        Minimum = new rangeOfDoubleMinimum
                        {
                            Value = solution.VoltageMin,
                            IsInclusive = true
                        },
                        Maximum = new rangeOfDoubleMaximum
                        {
                            Value = solution.VoltageMax,
                            IsInclusive = true
                        },
                    },
                };
            }
            catch (Exception ex)
            {
                Log(ex);
                throw;
            }
        }

        internal static CommercialProduct_Contactor ConvertModularContactor(ElectricalNetworkComponent component)
        {
            try
            {
                var nc = component as JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetInterconnectionSwitch;

                if (nc == null) return null;

                if (nc.ModularContactorSizingResult == null) return null;
                if (nc.ModularContactorSizingResult.CurrentSolution == null) return null;
                var solution = nc.ModularContactorSizingResult.CurrentSolution;

                if (solution != null)
                {
                    return new CommercialProduct_Contactor
                    {
                        Designation = ConvertEnum.ConvertContactorDesignation(string.Empty),
                        DesignationDisplayName = solution.ModularContactorDesignation.ToString(),
                        Manufacturer = ProductManufacturer.JaldeMex,
                        Range = ProductRange.Item,
                        Rating = int.Parse(solution.ModularContactorRating.ToString()),
                        RatingSpecified = true,
                        SwitchedPoleCount = ConvertEnum.ConvertSwitchPole(solution.ModularContactorInterruptedPoles.ToString()+"P"),
                        SwitchedPoleCountSpecified = true,
                    };
                }
            }
            catch (Exception ex)
            {
                Log(ex);
                throw;
            }
            return null;
        }

        #endregion

        #region SoftStarter

        internal static CommercialProduct_SoftStarter ConvertSoftStarter(ElectricalNetworkComponent component)
        {
            try
            {
                var nc = component as JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetInterconnectionSwitch;

                if (nc == null) return null;

                if (nc.SoftStarterSizingResult == null) return null;
                if (nc.SoftStarterSizingResult.CurrentSolution == null) return null;
                var solution = nc.SoftStarterSizingResult.CurrentSolution;

                return new CommercialProduct_SoftStarter
                {
                    Designation = ConvertEnum.ConvertSoftStarterDesignation(solution.Designation),
                    DesignationDisplayName = (ConvertEnum.ConvertSoftStarterDesignation(solution.Designation)) == default(SoftStarterDesignation) ? solution.Designation : string.Empty,
                    Manufacturer = ProductManufacturer.JaldeMex,
                    Range = ProductRange.Item,
                };
            }
            catch (Exception ex)
            {
                Log(ex);
                throw;
            }
        }

        #endregion

        #region ThermalRelay

        internal static CommercialProduct_ThermalRelay ConvertThermalRelay(ElectricalNetworkComponent component)
        {
            try
            {
                var nc = component as JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetInterconnectionSwitch;

                if (nc == null) return null;

                if (nc.ThermalRelaySizingResult == null) return null;
                if (nc.ThermalRelaySizingResult.CurrentSolution == null) return null;
                var solution = nc.ThermalRelaySizingResult.CurrentSolution;
                var circuitBreakerSolution = component.CurrentSolution as CircuitBreakerSolution;

                // The voltage range is taken from the breaker device, so a thermal relay with no
                // breaker solution gives null.
                if (circuitBreakerSolution != null)
                {
                return new CommercialProduct_ThermalRelay
                {
                    Manufacturer = ProductManufacturer.JaldeMex,
                    Designation = ProductDesignation.Item,
                    Range = ProductRange.Item,
                    Rating = solution.RatedCurrent,
                    RatingSpecified = true,
                    VoltageRange = new rangeOfDouble()
                    {
                        Maximum = new rangeOfDoubleMaximum
                        {
                            Value = circuitBreakerSolution.IBreakDevice.VoltageMax,
                            IsInclusive = true
                        },
                        Minimum = new rangeOfDoubleMinimum
                        {
                            Value = circuitBreakerSolution.IBreakDevice.VoltageMin,
                            IsInclusive = true
                        }
                    }
                };
                }
            }
            catch (Exception ex)
            {
                Log(ex);
                throw;
            }
            return null;
        }

        #endregion

        #region Trip Unit
        internal static CommercialProduct_TripUnit ConvertTripUnit(ElectricalNetworkComponent component)
        {
            try
            {
                var circuitBreakerSolution = component.CurrentSolution as CircuitBreakerSolution;

                // The trip unit is exported only when the breaker has a protect device with a trip
                // unit component.
                if (circuitBreakerSolution != null &&
                    circuitBreakerSolution.IProtectDevice != null
                    && circuitBreakerSolution.IProtectDevice.TripUnitComponent != null)
                {
                    var tripUnitProduct = new CommercialProduct_TripUnit
                    {
                        Manufacturer = ProductManufacturer.JaldeMex,
                        Rating = circuitBreakerSolution.IProtectRating.Value,
                        Protection = circuitBreakerSolution.IBreakProtectionTypeOf.ToString(),
                        RatingSpecified = true,
                        VoltageRange = new rangeOfDouble()
                        {
                            Maximum = new rangeOfDoubleMaximum
                            {
                                Value = circuitBreakerSolution.IBreakDevice.VoltageMax,
                                IsInclusive = true
                            },
                            Minimum = new rangeOfDoubleMinimum
                            {
                                Value = circuitBreakerSolution.IBreakDevice.VoltageMin,
                                IsInclusive = true
                            }
                        },
                        ProtectedPoleCount = circuitBreakerSolution.Poles.Substring(2, 1),
                    };

                    // Designation
                    try
                    {
                        // The designation enum comes from a fixed code. On failure, only the
                        // display name from the protect device is set.
                        tripUnitProduct.Designation = ConvertEnum.ConvertTripUnitDesignation("B");
                        tripUnitProduct.DesignationDisplayName = circuitBreakerSolution.IProtectDesignation.Value;
                    }
                    catch (Exception)
                    {
                        tripUnitProduct.DesignationDisplayName = circuitBreakerSolution.IProtectDesignation.Value;
                    }
                    
                    // Range
                    try
                    {
                        tripUnitProduct.Range = ConvertEnum.ConvertCircuitBreakerRange("Acti9 iC60");
                        tripUnitProduct.RangeDisplayName = circuitBreakerSolution.IBreakDevice.Range.Value;
                    }
                    catch (Exception)
                    {
                        tripUnitProduct.RangeDisplayName = circuitBreakerSolution.IBreakDevice.Range.Value;
                    }
                    
                    return tripUnitProduct;
                }
                return null;
            }
            catch (Exception ex)
            {
                Log(ex);
                throw;
            }
        }
        #endregion

        #region Motor Mechanism

        /// <summary>
        /// Converts the motor mechanism.
        /// </summary>
        /// <param name="component">The component.</param>
        internal static CommercialProduct_MotorMechanism ConvertMotorMechanism(ElectricalNetworkComponent component)
        {
            try
            {
                var circuitBreakerSolution = component.CurrentSolution as CircuitBreakerSolution;

                // The mechanism shares the breaker's voltage range and is exported only when the
                // solution has one.
                if (circuitBreakerSolution != null && circuitBreakerSolution.HasMotorMechanism)
                {
                    return new CommercialProduct_MotorMechanism
                    {
                        Designation = ProductDesignation.Item,
                        Manufacturer = ProductManufacturer.JaldeMex,
                        Range = ProductRange.Item,
                        VoltageRange = new rangeOfDouble()
                        {
                            Maximum = new rangeOfDoubleMaximum
                            {
                                Value = circuitBreakerSolution.IBreakDevice.VoltageMax,
                                IsInclusive = true
                            },
                            Minimum = new rangeOfDoubleMinimum
                            {
                                Value = circuitBreakerSolution.IBreakDevice.VoltageMin,
                                IsInclusive = true
                            }
                        }
                    };
                }
                return null;
            }
            catch (Exception ex)
            {
                Log(ex);
                throw;
            }
        }
        #endregion

        #region Log
        /// <summary>
        /// Logs the specified ex.
        /// </summary>
        /// <param name="ex">The ex.</param>
        private static void Log(Exception ex)
        {
            // Every conversion failure is logged at Info level with the exception, then rethrown
            // by the caller.
            Log4NetLogger.Info(typeof(ProductPackConverter), ex);
        }
        #endregion


        public static CommercialProduct_VariableSpeedDrive ConvertVariableSpeedDrive(
           ElectricalNetworkComponent component)
        {
            try
            {
                var vsdSolution = component.CurrentSolution as VariableSpeedDriveSolution;

                if (vsdSolution == null) return null;

                var vsd = new CommercialProduct_VariableSpeedDrive
                {
                    Designation = ConvertEnum.ConvertVariableSpeedDriveDesignation(vsdSolution.Designation),
                    DesignationDisplayName = (ConvertEnum.ConvertVariableSpeedDriveDesignation(vsdSolution.Designation)) == default(VariableSpeedDriveDesignation) ? vsdSolution.Designation : string.Empty,
                    Manufacturer = ProductManufacturer.JaldeMex,
                    Range = ProductRange.Item,
                    Polarity = ConvertEnum.ConvertPolarity(component.ElectricalComponent.Polarity.Value),

                    IscMax = vsdSolution.IscMax,
                    IscMaxWithInductor = vsdSolution.IscMaxWithInductor,
                    MotorPower = vsdSolution.MotorPower,
                    ITransientMAx = vsdSolution.ITransientMax,
                    PermissibleTransientOvertorque = ConvertEnum.ConvertPermissibleTransientOvertorque(vsdSolution.PermissibleTransient0vertorque),
                    TransientOvertoque = vsdSolution.Transient0vertorque
                };

                // Takes the two characters after the first two of the IP code as the number, so
                // "IP54" gives 54. A code shorter than four characters throws, and so does a
                // non-numeric pair; either fails the whole conversion, unlike the solid and liquid
                // lookups below.
                int ip = Convert.ToInt32(vsdSolution.IP.Substring(2, 2));

                var ipSystem = new IP();

                IPSolid solid = IPSolid.X;
                IPLiquid liquid = IPLiquid.X;

                // A failed solid or liquid lookup leaves that part at X, which means "not given",
                // instead of aborting the drive export.
                try
                {
                    solid = ConvertEnum.ConvertIPSolid(ip);
                }
                catch
                {

                }
                try
                {
                    liquid = ConvertEnum.ConvertIPLiquid(ip);

                }
                catch
                {
                }

                // The IP block is attached only when at least one digit converted to something
                // other than X. The object is attached before its fields are set, but it is the
                // same instance, so the assignments below still reach the exported record.
                if(solid != IPSolid.X || liquid != IPLiquid.X)
                { 
                    vsd.IP = ipSystem;
                }
                
                if(solid != IPSolid.X)
                { 
                    ipSystem.Solid = solid;
                }
                
                if(liquid != IPLiquid.X)
                { 
                    ipSystem.Liquid = liquid;
                }

                return vsd;
            }
            catch (Exception ex)
            {
                Log(ex);
                throw;
            }
        }

        public static CommercialProduct_UPS ConvertUPS(ElectricalNetworkComponent currentComponent)
        {
            try
            {
                var upsEqpt = currentComponent as JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetUps;
                var upsSolution = currentComponent.CurrentSolution as UpsSolution;
                var upsDisplayResult = currentComponent.DisplayedResult as UpsDisplayResult;

                // Both the solution and the display result are required, because short-circuit
                // currents, losses and Sr come from the display result.
                if (upsSolution == null || upsDisplayResult == null) return null;

                var ups = new CommercialProduct_UPS
                {
                    Range = ConvertEnum.ConvertUPSRange(string.Empty),
                    RangeDisplayName = upsSolution.Range,

                    Designation = ConvertEnum.ConvertUPSDesignation(upsSolution.Designation),
                    DesignationDisplayName = (ConvertEnum.ConvertUPSDesignation(upsSolution.Designation)) == default(UpsDesignation) ? upsSolution.Designation : string.Empty,

                    Manufacturer = ProductManufacturer.JaldeMex,
                    HasInternalTransfo = upsSolution.HasInternalTransfo,
                    HasInternalTransfoSpecified = true,
                    Ik1 = upsDisplayResult.Ik1.Value,
                    Ik1Specified = true,
                    Ik2 = upsDisplayResult.Ik2.Value,
                    Ik2Specified = true,
                    Ik3 = upsDisplayResult.Ik3.Value,
                    Ik3Specified = true,
                    Losses = upsDisplayResult.Plosses.Value,
                    LossesSpecified = true,
                    nbR1 = upsSolution.NbR1.ToString(CultureInfo.InvariantCulture),
                    nbR2 = upsSolution.NbR2.ToString(CultureInfo.InvariantCulture),
                    OverloadLimit = upsSolution.OverloadLimit,
                    OverloadLimitSpecified = true,
                    OverloadLimitTime = upsSolution.OverloadLimitTime,
                    OverloadLimitTimeSpecified = true,
                    R1R2Mutualized = upsEqpt != null && Equals(upsEqpt.ElectricalComponent.R1R2Connection.Value, JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations.UpsR1R2Connection.Mutualized.ToString()),
                    R1R2MutualizedSpecified = true,

                    Sr = upsDisplayResult.Sr.Value,
                    SrSpecified = true,
                    Type = upsSolution.Type,
                    VoltageRange = new rangeOfDouble()
                    {
                        Minimum = new rangeOfDoubleMinimum
                        {
                            Value = upsSolution.VoltageMin,
                            IsInclusive = true
                        },
                        Maximum = new rangeOfDoubleMaximum
                        {
                            Value = upsSolution.VoltageMax,
                            IsInclusive = true
                        },
                    }
                };

                double batBackupMinValue;
                double batBackupMaxValue;
                // The backup time is either a single number or "min to max" split on single
                // spaces, so "5 to 10" gives 5 and 10, and "8" gives 8 for both bounds. The parse
                // uses the current culture, so a decimal separator that does not match it throws
                // and fails the UPS export.
                if (upsSolution.BatteryBackupTime.Contains("to"))
                {
                    var vals = upsSolution.BatteryBackupTime.Split(' ');
                    batBackupMinValue = double.Parse(vals[0]);
                    batBackupMaxValue = double.Parse(vals[2]);
                }
                else
                {
                    batBackupMinValue = double.Parse(upsSolution.BatteryBackupTime);
                    batBackupMaxValue = double.Parse(upsSolution.BatteryBackupTime);
                }

                ups.BatteryBackupTime = new rangeOfDouble
                {
                    Minimum = new rangeOfDoubleMinimum
                    {
                        Value = batBackupMinValue,
                        IsInclusive = true,
                    },
                    Maximum = new rangeOfDoubleMaximum
                    {
                        Value = batBackupMaxValue,
                        IsInclusive = true,
                    }
                };

                return ups;
            }
            catch (Exception ex)
            {
                Log(ex);
                throw;
            }
        }
    }
}
