using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.Kernel.ExportNeutralFile.Data;
using JaldeMex.Kernel.ExportNeutralFile.Utilities;

namespace JaldeMex.Kernel.ExportNeutralFile.Converters
{
    internal class ComercialEquipmentGenearator
    {
        /// <summary>
        /// Builds the commercial data of a distribution busway from its current solution, covering
        /// packs, frequency, rating, IP, IK and voltage range.
        /// </summary>
        internal static Equipment_Commercial CommercialCreateNetBtsDistribution(NetBtsDistribution netBtsDistribution, List<string> productPackId, double frequency)
        {
            // Duplicate product pack ids are removed, keeping the first occurrence of each.
            var commercial = new Equipment_Commercial { ProductPacks = productPackId.Distinct().ToArray() };

            // The *Specified flags follow the XmlSerializer convention: a value is written only
            // when its flag is true. BreakingCapacity is never specified here, and Range is never
            // specified for busways.
            var properties = new Equipment_CommercialProperties
            {
                BreakingCapacitySpecified = false,
                FrequencySpecified = frequency > 0,
                RatingSpecified = netBtsDistribution.BtsCurrentSolution.Rating > 0,
                RangeSpecified = false
            };

            // IP
            var ip = new IP();
            var ipContentSolid = IPSolid.X;
            var ipContentLiquid = IPLiquid.X;
            try
            {
                ipContentSolid = ConvertEnum.ConvertIPSolid(netBtsDistribution.BtsCurrentSolution.IpValue);
            }
            catch { }

            try
            {
                ipContentLiquid = ConvertEnum.ConvertIPLiquid(netBtsDistribution.BtsCurrentSolution.IpValue);
            }
            catch { }

            // IP is emitted only if at least one digit converted; when both stay X, properties.IP
            // is left unset.
            if (ipContentSolid != IPSolid.X || ipContentLiquid != IPLiquid.X)
                properties.IP = ip;
            if (ipContentSolid != IPSolid.X)
                ip.Solid = ipContentSolid;
            if (ipContentLiquid != IPLiquid.X)
                ip.Liquid = ipContentLiquid;

            // A frequency of zero or below leaves Frequency unset.
            if (properties.FrequencySpecified)
                properties.Frequency = frequency;

            // IK
            try
            {
                // Any exception from the IK conversion is caught and clears IKSpecified, so a
                // missing or unknown IK leaves the field out.
                properties.IK = ConvertEnum.ConvertIK(Convert.ToString(netBtsDistribution.BtsCurrentSolution.IkValue));
                properties.IKSpecified = true;
            }
            catch (Exception)
            {
                properties.IKSpecified = false;
            }

            // Rating is copied only when it is positive, matching RatingSpecified.
            if (properties.RatingSpecified)
                properties.Rating = Convert.ToDouble(netBtsDistribution.BtsCurrentSolution.Rating);

            // The voltage range is written only when the minimum is not negative and the maximum
            // is positive; otherwise VoltageRange stays unset.
            if (netBtsDistribution.BtsCurrentSolution.VoltageBounds.Min >= 0 &&
                netBtsDistribution.BtsCurrentSolution.VoltageBounds.Max > 0)
            {
                var voltageRange = new rangeOfDouble
                {
                    Minimum = new rangeOfDoubleMinimum
                    {
                        Value = Convert.ToDouble(netBtsDistribution.BtsCurrentSolution.VoltageBounds.Min),
                        IsInclusive = true
                    },
                    Maximum = new rangeOfDoubleMaximum
                    {
                        Value = Convert.ToDouble(netBtsDistribution.BtsCurrentSolution.VoltageBounds.Max),
                        IsInclusive = true
                    },
                };
                properties.VoltageRange = voltageRange;
            }

            commercial.Properties = properties;
            return commercial;
        }

        /// <summary>
        /// Builds the commercial data of a low-voltage switchboard. Besides the busway fields, it
        /// also records range, the fire-prevention wish and connectivity.
        /// </summary>
        internal static Equipment_Commercial CommercialCreateNetLVSwitchBoard(JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetLVSwitchboard netLVSwitchboard, List<String> productPackIds, int frequency)
        {
            // Duplicate product pack ids are removed before export.
            var commercial = new Equipment_Commercial { ProductPacks = productPackIds.Distinct().ToArray() };

            var properties = new Equipment_CommercialProperties
            {
                RangeSpecified = !String.IsNullOrEmpty(netLVSwitchboard.Range.Value),
                BreakingCapacitySpecified = false,
                FrequencySpecified = frequency > 0,
                RatingSpecified = netLVSwitchboard.CalculateOfferRating > 0,
            };

            try
            {
                // The switchboard IK goes through GetIKValue, while the busways use ConvertIK.
                // Failures are handled the same way: IKSpecified becomes false.
                properties.IK = ConvertEnum.GetIKValue(Convert.ToString(netLVSwitchboard.IK.Value));
                properties.IKSpecified = true;
            }
            catch (Exception)
            {
                properties.IKSpecified = false;
            }
            if (properties.FrequencySpecified)
                properties.Frequency = frequency;
            if (properties.RangeSpecified)
                properties.Range = ConvertEnum.ConvertRangeBTS(netLVSwitchboard.Range.Value);
            // Uses the same offer rating that set RatingSpecified, so only a positive rating is
            // written.
            if (properties.RatingSpecified)
                properties.Rating = netLVSwitchboard.CalculateOfferRating;
            // A minimum of 0 is accepted, but the maximum must be positive. Both bounds are
            // written as inclusive, so 230 to 400 means [230, 400].
            if (netLVSwitchboard.MainBusbar.ElectricalComponent.Vr.Minimum >= 0 && netLVSwitchboard.MainBusbar.ElectricalComponent.Vr.Maximum > 0)
            {
                var voltageRange = new rangeOfDouble
                {
                    Minimum = new rangeOfDoubleMinimum
                    {
                        Value = Convert.ToDouble(netLVSwitchboard.MainBusbar.ElectricalComponent.Vr.Minimum),
                        IsInclusive = true,
                    },
                    Maximum = new rangeOfDoubleMaximum
                    {
                        Value = Convert.ToDouble(netLVSwitchboard.MainBusbar.ElectricalComponent.Vr.Maximum),
                        IsInclusive = true
                    },
                };

                properties.VoltageRange = voltageRange;
            }

            if (netLVSwitchboard.IP.Value.StartsWith("IP"))
            {
                // Reads the two characters after the "IP" prefix as one number, so "IP54" gives
                // 54. The solid and liquid converters below each take that whole code.
                var ipCode = Convert.ToInt32(netLVSwitchboard.IP.Value.Substring(2, 2));
                var ip = new IP();
                var ipContentSolid = IPSolid.X;
                var ipContentLiquid = IPLiquid.X;
                // IPSolid.X and IPLiquid.X mean "no value". Each digit is converted in its own try
                // block, so if one side fails, the other can still be exported on its own.
                try
                {
                    ipContentSolid = ConvertEnum.ConvertIPSolid(ipCode);
                }
                catch { }

                try
                {
                    ipContentLiquid = ConvertEnum.ConvertIPLiquid(ipCode);
                }
                catch { }

                // The IP object is attached before its fields are set. That works because
                // properties.IP holds a reference to the same object, so the assignments below
                // still show up in the output.
                if (ipContentSolid != IPSolid.X || ipContentLiquid != IPLiquid.X)
                    properties.IP = ip;
                if (ipContentSolid != IPSolid.X)
                    ip.Solid = ipContentSolid;
                if (ipContentLiquid != IPLiquid.X)
                    ip.Liquid = ipContentLiquid;
            }

            // The fire-prevention wish is recorded only when the heat tag differs from its
            // default. Only in that case is connectivity taken from the display result.
            if ((netLVSwitchboard.DisplayedResult as JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.LVSwitchBoardDisplayResult).HeatTag.Value !=
                (netLVSwitchboard.DisplayedResult as JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.LVSwitchBoardDisplayResult).HeatTag.DefaultValue)
            {
                properties.FirePreventionWish = true;
                // Enum.Parse needs Supervisory to be a ConnectivityType member name; any other
                // string throws out of this method.
                properties.Connectivity = (ConnectivityType)Enum.Parse(typeof(ConnectivityType), (netLVSwitchboard.DisplayedResult as JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.LVSwitchBoardDisplayResult).Supervisory);
            }
            else
            {
                properties.FirePreventionWish = false;
                // With no fire-prevention wish, connectivity is always written as None.
                properties.Connectivity = ConnectivityType.None;
            }

            commercial.Properties = properties;
            return commercial;
        }

        /// <summary>
        /// Builds the commercial data of a lighting busway. It carries the same fields as the
        /// distribution busway but has a single product pack.
        /// </summary>
        internal static Equipment_Commercial CommercialCreateNetBtsLighting(NetBtsLighting netBtsLighting, string productPackId, double frequency)
        {
            // The lighting busway has a single product pack, so no de-duplication is needed.
            var commercial = new Equipment_Commercial { ProductPacks = new[] { productPackId } };

            var properties = new Equipment_CommercialProperties
            {
                BreakingCapacitySpecified = false,
                FrequencySpecified = frequency > 0,
                RatingSpecified = netBtsLighting.BtsCurrentSolution.Rating > 0,
                RangeSpecified = false
            };

            // IK
            try
            {
                properties.IK = ConvertEnum.ConvertIK(Convert.ToString(netBtsLighting.BtsCurrentSolution.IkValue));
                properties.IKSpecified = true;
            }
            catch (Exception)
            {
                properties.IKSpecified = false;
            }

            if (properties.FrequencySpecified)
                properties.Frequency = frequency;

            if (properties.RatingSpecified)
                properties.Rating = Convert.ToDouble(netBtsLighting.BtsCurrentSolution.Rating);

            if (netBtsLighting.BtsCurrentSolution.VoltageBounds.Min >= 0 &&
                netBtsLighting.BtsCurrentSolution.VoltageBounds.Max > 0)
                properties.VoltageRange = new rangeOfDouble
                {
                    Minimum = new rangeOfDoubleMinimum
                    {
                        Value = Convert.ToDouble(netBtsLighting.BtsCurrentSolution.VoltageBounds.Min),
                        IsInclusive = true,
                    },
                    Maximum = new rangeOfDoubleMaximum
                    {
                        Value = Convert.ToDouble(netBtsLighting.BtsCurrentSolution.VoltageBounds.Max),
                        IsInclusive = true,
                    },
                };

            var ip = new IP();
            var ipContentSolid = IPSolid.X;
            var ipContentLiquid = IPLiquid.X;
            try
            {
                ipContentSolid = ConvertEnum.ConvertIPSolid(netBtsLighting.BtsCurrentSolution.IpValue);
            }
            catch { }

            try
            {
                ipContentLiquid = ConvertEnum.ConvertIPLiquid(netBtsLighting.BtsCurrentSolution.IpValue);
            }
            catch { }

            if (ipContentSolid != IPSolid.X || ipContentLiquid != IPLiquid.X)
                properties.IP = ip;
            if (ipContentSolid != IPSolid.X)
                ip.Solid = ipContentSolid;
            if (ipContentLiquid != IPLiquid.X)
                ip.Liquid = ipContentLiquid;

            commercial.Properties = properties;
            return commercial;
        }
    }
}
