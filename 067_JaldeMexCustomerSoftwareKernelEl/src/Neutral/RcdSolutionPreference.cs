using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral
{
    /// <summary>
    /// Holds one residual-current device choice: the preferred technology, which starts as None,
    /// and the technologies allowed.
    /// </summary>
    public class RcdSolutionPreference
    {
        public string DeviceRange { get; set; }
        public string DeviceName { get; set; }
        public DeviceType DeviceType { get; set; }
        public RcdImplementation PreferedTechnology { get; set; }
        public List<RcdImplementation> PermissibleTechnologyList { get; set; }

        public RcdSolutionPreference()
        {
            PreferedTechnology = RcdImplementation.None;
            // Starts with an empty list, so a new instance allows no technology until entries are
            // added.
            PermissibleTechnologyList = new List<RcdImplementation>();
        }
    }
}
