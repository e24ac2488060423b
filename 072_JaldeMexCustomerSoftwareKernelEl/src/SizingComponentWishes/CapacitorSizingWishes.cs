/*
 * Carries the inputs for sizing a capacitor: the capacitor itself, network voltage and frequency,
 * nature, type, installation type, reactive and active powers and a pollution value. They are set
 * either one by one after the empty constructor or all at once through the full constructor. The
 * caching-key override turns a subset of them into text appended after the base key.
 */
using System;
using System.Linq;
using System.Text;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes
{
    public class CapacitorSizingWishes : SizingWishes
    {
        public Capacitor CapacitorItem { get; set; }
        
        public double VoltageFilter { get; set; }

        public int NetworkFrequencyFilter { get; set; }

        public CapacitorNature CalculatedNatureFilter { get; set; }

        public double TotalReactivePowerToCompensateFilter { get; set; }

        public CapacitorInstallationType InstallationTypeFilter { get; set; }

        public double DownstreamReactivePower { get; set; }

        public double UpstreamReactivePower { get; set; }

        public double ActivePower { get; set; }

        public Guid TheSizedComponentId { get; set; }

        public CapacitorType Type { get; set; }

        public double PollutionFilter { get; set; }

        public CapacitorSizingWishes()
        {
        }

        /// <summary>
        /// QAval, QAmont and Prac land in DownstreamReactivePower, UpstreamReactivePower and
        /// ActivePower; the chained this() adds nothing beyond field defaults.
        /// </summary>
        public CapacitorSizingWishes(Capacitor capacitor, Guid theSizedComponentId, double voltage, int networkFreq, CapacitorNature calculatedNature, CapacitorType type, double totalReactivePower, CapacitorInstallationType installationType, double QAval, double QAmont, double Prac, double PollutionFilter)
            : this()
        {
            CapacitorItem = capacitor;
            TheSizedComponentId = theSizedComponentId;
            VoltageFilter = voltage;
            NetworkFrequencyFilter = networkFreq;
            CalculatedNatureFilter = calculatedNature;
            Type = type;
            TotalReactivePowerToCompensateFilter = totalReactivePower;
            InstallationTypeFilter = installationType;
            DownstreamReactivePower = QAval;
            UpstreamReactivePower = QAmont;
            ActivePower = Prac;
            // The parameter has the same name as the property, so this. is what makes the value
            // reach the property instead of being assigned back to the parameter.
            this.PollutionFilter = PollutionFilter;
        }

        /// <summary>
        /// Starts from the base GenerateKey text and appends comma-led Name=value pairs in a fixed
        /// order, e.g. ",Voltage=400,NetworkFrequency=50,...". CapacitorItem, TheSizedComponentId
        /// and PollutionFilter are not appended here. The doubles use parameterless ToString, so
        /// their text follows the current culture.
        /// </summary>
        public override string GenerateKeyAsStringForSolutionsCaching()
        {
            var cachingKey = new StringBuilder();

            cachingKey.Append(GenerateKey());

            cachingKey.Append(",Voltage=" + VoltageFilter.ToString());
            cachingKey.Append(",NetworkFrequency=" + NetworkFrequencyFilter.ToString());
            cachingKey.Append(",Type=" + Type.ToString());
            cachingKey.Append(",CalculatedNature=" + CalculatedNatureFilter.ToString());
            cachingKey.Append(",ReactivePower=" + TotalReactivePowerToCompensateFilter.ToString());
            cachingKey.Append(",InstallationType=" + InstallationTypeFilter.ToString());
            cachingKey.Append(",DownstreamReactivePower=" + DownstreamReactivePower.ToString());
            cachingKey.Append(",UpstreamReactivePower=" + UpstreamReactivePower.ToString());
            cachingKey.Append(",ActivePower=" + ActivePower.ToString());

            return cachingKey.ToString();
        }
    }
}
