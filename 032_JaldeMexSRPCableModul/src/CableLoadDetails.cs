using JaldeMex.Kernel.ElectricalEquipmentSizing;
using System.Collections.Generic;
using JaldeMex.Kernel.ElectricalDataApi;
using JaldeMex.Kernel.Mathematics;
using JaldeMex.Kernel.PhysicalResources;
using JaldeMex.ModulesAPI.ModulesElectricalProperty;
using JaldeMex.SRP.Modules.Schema;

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
