using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve
{
    /// <summary>
    /// This class represent one setting type (i.e. Ir, Tr, Isd...) and all its possible values
    /// </summary>
    public class DeviceSetting
    {
        /// <summary>
        /// Type of setting (i.e. Ir)
        /// </summary>
        public string SettingType { get; set; }
        /// <summary>
        /// Allow a device to be in thin mode, by saying which value is the minimum for this setting type
        /// </summary>
        public double MinimumThinSetting { get; set; }
        /// <summary>
        /// When in thin mode, a device should return this value instead of the one read in the server
        /// </summary>
        public double ThinSetting { get; set; }
        /// <summary>
        /// Describe the kind of values in the MSetting rack
        /// See CurveValueType for possibles values
        /// </summary>
        public CurveValueType SettingValueType { get; set; }
        /// <summary>
        /// A collection of double representing settings value for this settings type
        /// </summary>
        public List<double> Values { get { return valuesItem; } }
        /// <summary>
        /// Readonly backing list, so Values is never null and callers add to it directly.
        /// </summary>
        private readonly List<double> valuesItem = new List<double>();
    }
}
