using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral
{
    /// <summary>
    /// Use this Interface to give the capability to the component to have an rcd
    /// </summary>
    public interface IRcdOwner
    {
        /// <summary>
        /// Returns true if an Rcd is requested
        /// </summary>
        bool RcdRequested { get; }
        
        /// <summary>
        /// Returns true if the rcd has to support fire protection
        /// </summary>
        bool RcdHasFireProtection { get; }
        
        /// <summary>
        /// Returns true if the rcd has to support contact protection
        /// </summary>
        bool RcdHasContactProtection { get; }
        
        /// <summary>
        /// Gets the rcd implementation
        /// </summary>
        RcdImplementation DesiredRcdImplementation { get; }
        
        /// <summary>
        /// Gets the rcd class
        /// </summary>
        RcdClass DesiredRcdClass { get; }
        
        /// <summary>
        /// Boolean electrical property used when an Rcd is requested.
        /// </summary>
        BooleanElectricalProperty HasRcd { get; }

        /// <summary>
        /// Obtains RCD information
        /// </summary>
        List<ElectricalProperty> ObtainRcdElectricalPropertiesList();
    }
}
