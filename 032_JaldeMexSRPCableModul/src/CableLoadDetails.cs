using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.SRP.Modules.Schema;

namespace JaldeMex.SRP.CableModul
{
    /// <summary>
    /// Holds the load property set keyed by name; the dictionary starts empty and cannot be
    /// replaced from outside.
    /// </summary>
    public class CableLoadDetails : ICableLoadDetails
    {
        public CableLoadDetails()
        {
            CableLoadDetailsProperties = new Dictionary<string, IModuleElectricalProperty>();
        }

        public Dictionary<string, IModuleElectricalProperty> CableLoadDetailsProperties { get; private set; }

        /// <summary>
        /// Key names for the load property set, kept as constants so writers and readers of the
        /// dictionary use the same strings.
        /// </summary>
        public const string LoadDetailEnumKey = "LoadDetailEnumKey";
        public const string LoadPowerKey = "LoadPowerKey";
        public const string LoadVoltageKey = "LoadVoltageKey";
    }
}
