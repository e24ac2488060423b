using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.SaudiArabiaCenelec.Utilities
{
    using System;
    using Kernel.NCover;
    using Utilities;
    using SaudiArabiaCenelec;
    /// <summary>
    /// Represents a factory of <see cref="ElectricalComponentInstance"/> instances
    /// </summary>
    [Serializable]
    [CoverageExclude]
    public class ElectricalComponentFactory : EuropeCenelec.Utilities.ElectricalComponentFactory
    {
        #region ctor
        /// <summary>
        /// Initializes a new instance of <see cref="ElectricalComponentFactory"/>
        /// </summary>
        protected ElectricalComponentFactory()
        {
        }
        #endregion ctor
        #region Factory Functions

        /// <summary>
        /// Creates a new instance of <see cref="Cable"/>
        /// </summary>
        /// <returns> a <see cref="Cable"/> object </returns>
        public override JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Cable CreateCable()
        {
            // The regional Cable is built here, in place of the base cable, and returned through
            // the base Cable type.
            var cable = new Cable();
            // Initialisation must come before the self-assignments below, which read the current
            // values and depend on the component being set up.
            InitializeElectricalComponent(cable);
            // need to do this to create specific properties wich are created on first value assigment
            cable.Polarity.Value = cable.Polarity.Value;
            cable.R1.Value = cable.R1.Value;
            cable.LiveConductorType.Value = cable.LiveConductorType.Value;
            return cable;
        }
   #endregion
    }
}
