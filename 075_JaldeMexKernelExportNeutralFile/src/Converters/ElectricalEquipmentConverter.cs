using System;
using SE = JaldeMex.CustomerSoftware.Kernel;

namespace JaldeMex.Kernel.ExportNeutralFile.Converters
{
    class ElectricalEquipmentConverter
    {
        /// <summary>
        /// Builds the exchange record for a busbar trunking distribution run. The range always
        /// comes from the current solution, while IP, earthing, rating, frequency and voltage are
        /// each written only when their value is usable.
        /// </summary>
        internal static Data.Equipment_Electrical CreateNetBtsDistribution(SE.ElectricalTopology.NetBtsDistribution netBtsDistribution, double frequency)
        {
            Data.Equipment_Electrical connec = new Data.Equipment_Electrical();
            Data.Equiment_BusbarTrunkingSystem bs = new Data.Equiment_BusbarTrunkingSystem
            {
                Properties = new Data.Equiment_BusbarTrunkingSystemProperties
                {
                    Range = Utilities.ConvertEnum.ConvertBtsRange(netBtsDistribution.BtsCurrentSolution.RangeDesignation),
                    RangeSpecified = true
                }
            };
            connec.Item = bs;

            // Each Specified flag is decided from the raw value before the value itself is copied,
            // so a zero or negative rating or frequency is left out of the file and not written as
            // 0.
            Data.Equipment_ElectricalProperties elecProps = new Data.Equipment_ElectricalProperties
            {
                BreakingCapacitySpecified = false,
                FrequencySpecified = (frequency > 0),
                RatingSpecified = (netBtsDistribution.BtsCurrentSolution.Rating > 0)
            };

            // build necessary IP
            Data.IP powerDistributionIp = new Data.IP();
            Data.IPSolid necessaryIpSolid = Data.IPSolid.X;
            Data.IPLiquid necessaryIpLiquid = Data.IPLiquid.X;
            // Each conversion is tried on its own, so a failure on the solid digit does not
            // prevent the liquid digit from being set. A failed conversion leaves the value at X,
            // which means "not specified" here.
            try
            {
                necessaryIpSolid = Utilities.ConvertEnum.ConvertIPSolid(netBtsDistribution.BtsCurrentSolution.IpValue);
            }
            catch
            {
            }
            try
            {
                necessaryIpLiquid = Utilities.ConvertEnum.ConvertIPLiquid(netBtsDistribution.BtsCurrentSolution.IpValue);
            }
            catch
            {
            }
            // The IP element is attached only when at least one digit converted to something other
            // than X. Because it is attached by reference, the Solid and Liquid assignments below
            // still reach it even though they run afterwards.
            if ((necessaryIpSolid != Data.IPSolid.X)
                || (necessaryIpLiquid != Data.IPLiquid.X))
            {
                elecProps.IP = powerDistributionIp;
            }
            if (necessaryIpSolid != Data.IPSolid.X)
            {
                powerDistributionIp.Solid = necessaryIpSolid;
            }
            if (necessaryIpLiquid != Data.IPLiquid.X)
            {
                powerDistributionIp.Liquid = necessaryIpLiquid;
            }

            // Build Earthing arrangement
            try
            {
                // The arrangement is nullable, so reading .Value on an unset arrangement throws.
                // The catch turns that throw, or any conversion failure, into an unspecified
                // earthing system and does not stop the export.
                elecProps.EarthingSystem = Utilities.ConvertEnum.ConvertSEA(netBtsDistribution.ElectricalComponent.SystemEarthingArrangement.Value);
                elecProps.EarthingSystemSpecified = true;
            }
            catch (Exception)
            {
                elecProps.EarthingSystemSpecified = false;
            }
            if (elecProps.RatingSpecified)
            {
                elecProps.Rating = Convert.ToDouble(netBtsDistribution.BtsCurrentSolution.Rating);
            }
            if (elecProps.FrequencySpecified)
            {
                elecProps.Frequency = frequency;
            }
            // A voltage range is written only when the minimum is non-negative and the maximum is
            // positive. A minimum of 0 is accepted, e.g. bounds 0..400 give an inclusive range [0,
            // 400]. The code does not check that the minimum is below the maximum.
            if ((netBtsDistribution.BtsCurrentSolution.VoltageBounds.Min >= 0) &&
                (netBtsDistribution.BtsCurrentSolution.VoltageBounds.Max > 0))
            {
                elecProps.VoltageRange = new Data.rangeOfDouble
                {
                    Minimum = new Data.rangeOfDoubleMinimum { Value = Convert.ToDouble(netBtsDistribution.BtsCurrentSolution.VoltageBounds.Min), IsInclusive = true },
                    Maximum = new Data.rangeOfDoubleMaximum { Value = Convert.ToDouble(netBtsDistribution.BtsCurrentSolution.VoltageBounds.Max), IsInclusive = true }
                };
            }
            connec.Properties = elecProps;

            return connec;
        }

        /// <summary>
        /// Builds the exchange record for a low-voltage switchboard. The earthing arrangement and
        /// voltage come from the main busbar's component, and the rating comes from the calculated
        /// offer rating.
        /// </summary>
        internal static Data.Equipment_Electrical CreateNetLVSwitchBoard(SE.ElectricalTopology.NetLVSwitchboard netLVSwitchboard, int frequency)
        {
            Data.Equipment_Electrical eqElec = new Data.Equipment_Electrical();
            Data.Equipment_Switchboard sw = new Data.Equipment_Switchboard
            {
                Properties = new Data.Equipment_SwitchboardProperties()
            };
            eqElec.Item = sw;

            Data.Equipment_ElectricalProperties elecProps = new Data.Equipment_ElectricalProperties
            {
                BreakingCapacitySpecified = false,
                FrequencySpecified = (frequency > 0),
                RatingSpecified = (netLVSwitchboard.CalculateOfferRating > 0)
            };

            // Build Earthing arrangement
            try
            {
                elecProps.EarthingSystem = Utilities.ConvertEnum.ConvertSEA(netLVSwitchboard.MainBusbar.ElectricalComponent.SystemEarthingArrangement.Value);
                elecProps.EarthingSystemSpecified = true;
            }
            catch (Exception)
            {
                elecProps.EarthingSystemSpecified = false;
            }
            if (elecProps.RatingSpecified)
            {
                elecProps.Rating = netLVSwitchboard.CalculateOfferRating;
            }
            if (elecProps.FrequencySpecified)
            {
                elecProps.Frequency = frequency;
            }
            if ((netLVSwitchboard.MainBusbar.ElectricalComponent.Vr.Minimum >= 0) &&
                (netLVSwitchboard.MainBusbar.ElectricalComponent.Vr.Maximum > 0))
            {
                elecProps.VoltageRange = new Data.rangeOfDouble
                {
                    Minimum = new Data.rangeOfDoubleMinimum { Value = Convert.ToDouble(netLVSwitchboard.MainBusbar.ElectricalComponent.Vr.Minimum), IsInclusive = true },
                    Maximum = new Data.rangeOfDoubleMaximum { Value = Convert.ToDouble(netLVSwitchboard.MainBusbar.ElectricalComponent.Vr.Maximum), IsInclusive = true }
                };
            }

            // build necessary IP
            if (netLVSwitchboard.IP.Value.StartsWith("IP"))
            {
                // Takes the two characters after the "IP" prefix as the numeric degree, e.g.
                // "IP54" gives 54. A value shorter than four characters makes Substring throw, and
                // non-digit characters make Convert.ToInt32 throw; neither is caught here.
                int necessaryIpValue = Convert.ToInt32(netLVSwitchboard.IP.Value.Substring(2, 2));
                Data.IP powerDistributionIp = new Data.IP();
                Data.IPSolid necessaryIpSolid = Data.IPSolid.X;
                Data.IPLiquid necessaryIpLiquid = Data.IPLiquid.X;
                try
                {
                    necessaryIpSolid = Utilities.ConvertEnum.ConvertIPSolid(necessaryIpValue);
                }
                catch
                {
                }
                try
                {
                    necessaryIpLiquid = Utilities.ConvertEnum.ConvertIPLiquid(necessaryIpValue);
                }
                catch
                {
                }
                if ((necessaryIpSolid != Data.IPSolid.X)
                    || (necessaryIpLiquid != Data.IPLiquid.X))
                {
                    elecProps.IP = powerDistributionIp;
                }
                if (necessaryIpSolid != Data.IPSolid.X)
                {
                    powerDistributionIp.Solid = necessaryIpSolid;
                }
                if (necessaryIpLiquid != Data.IPLiquid.X)
                {
                    powerDistributionIp.Liquid = necessaryIpLiquid;
                }
            }

            eqElec.Properties = elecProps;

            return eqElec;
        }

        /// <summary>
        /// Builds the exchange record for a lighting busbar trunking run, in the same way as the
        /// distribution run. The difference is that the voltage range comes from the electrical
        /// component and not from the current solution's voltage bounds.
        /// </summary>
        internal static Data.Equipment_Electrical CreateNetBtsLighting(SE.ElectricalTopology.NetBtsLighting netBtsLighting, double frequency)
        {
            Data.Equipment_Electrical connec = new Data.Equipment_Electrical();
            Data.Equiment_BusbarTrunkingSystem bs = new Data.Equiment_BusbarTrunkingSystem
            {
                Properties = new Data.Equiment_BusbarTrunkingSystemProperties()
                {
                    Range = Utilities.ConvertEnum.ConvertBtsRange(netBtsLighting.BtsCurrentSolution.RangeDesignation),
                    RangeSpecified = true
                }
            };
            connec.Item = bs;

            Data.Equipment_ElectricalProperties elecProps = new Data.Equipment_ElectricalProperties
            {
                BreakingCapacitySpecified = false,
                FrequencySpecified = (frequency > 0),
                RatingSpecified = (netBtsLighting.BtsCurrentSolution.Rating > 0)
            };

            // build necessary IP
            Data.IP powerDistributionIp = new Data.IP();
            Data.IPSolid necessaryIpSolid = Data.IPSolid.X;
            Data.IPLiquid necessaryIpLiquid = Data.IPLiquid.X;
            try
            {
                necessaryIpSolid = Utilities.ConvertEnum.ConvertIPSolid(netBtsLighting.BtsCurrentSolution.IpValue);
            }
            catch
            {
            }
            try
            {
                necessaryIpLiquid = Utilities.ConvertEnum.ConvertIPLiquid(netBtsLighting.BtsCurrentSolution.IpValue);
            }
            catch
            {
            }
            if ((necessaryIpSolid != Data.IPSolid.X)
                || (necessaryIpLiquid != Data.IPLiquid.X))
            {
                elecProps.IP = powerDistributionIp;
            }
            if (necessaryIpSolid != Data.IPSolid.X)
            {
                powerDistributionIp.Solid = necessaryIpSolid;
            }
            if (necessaryIpLiquid != Data.IPLiquid.X)
            {
                powerDistributionIp.Liquid = necessaryIpLiquid;
            }
            // The voltage range follows the same rule as the other builders: minimum >= 0 and
            // maximum > 0, with both ends inclusive.
            if ((netBtsLighting.ElectricalComponent.Vr.Minimum >= 0) &&
                (netBtsLighting.ElectricalComponent.Vr.Maximum > 0))
            {
                elecProps.VoltageRange = new Data.rangeOfDouble
                {
                    Minimum = new Data.rangeOfDoubleMinimum { Value = Convert.ToDouble(netBtsLighting.ElectricalComponent.Vr.Minimum), IsInclusive = true },
                    Maximum = new Data.rangeOfDoubleMaximum { Value = Convert.ToDouble(netBtsLighting.ElectricalComponent.Vr.Maximum), IsInclusive = true }
                };
            }
            if (elecProps.RatingSpecified)
            {
                elecProps.Rating = Convert.ToDouble(netBtsLighting.BtsCurrentSolution.Rating);
            }
            if (elecProps.FrequencySpecified)
            {
                elecProps.Frequency = frequency;
            }

            // Build Earthing arrangement
            try
            {
                elecProps.EarthingSystem = Utilities.ConvertEnum.ConvertSEA(netBtsLighting.ElectricalComponent.SystemEarthingArrangement.Value);
                elecProps.EarthingSystemSpecified = true;
            }
            catch (Exception)
            {
                elecProps.EarthingSystemSpecified = false;
            }
            connec.Properties = elecProps;

            return connec;
        }
    }
}
