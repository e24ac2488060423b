namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.NetherlandsNen.Utilities
{
    using System;
    using System.Linq.Expressions;
    using System.Security.Permissions;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec.Utilities;

    [Serializable]
    public class ElectricalComponentFactory : EuropeCenelec.Utilities.ElectricalComponentFactory
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ElectricalComponentFactory"/> class.
        /// </summary>
        protected ElectricalComponentFactory() : base()
        {
        }
        #endregion

        #region Methods

        public override ElectricalEquipment.Cable CreateCable()
        {
            // Builds the Dutch cable subtype so that its overrides apply.
            NetherlandsNen.Cable retVal = new NetherlandsNen.Cable();
            InitializeElectricalComponent(retVal);
            // Each property is assigned its own current value, presumably so that the setter's
            // side effects run on the fresh cable. Removing these lines would skip those effects.
            retVal.Polarity.Value = retVal.Polarity.Value;
            retVal.R1.Value = retVal.R1.Value;
            retVal.LiveConductorType.Value = retVal.LiveConductorType.Value;

            return retVal;
        }
        #endregion
    }
}
