using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks
{
    public partial class SubstationBlock
    {
        #region Properties

        /// <summary>
        ///  Gets or sets the second lowvoltage switchgear item. This item could be set as null.
        /// </summary>
        /// <value>The second lowvoltage switchgear item.</value>
        public Interconnection SecondLVSwitchgearItem
        {
            get
            {
                return this.innerThirdSwitchgear;
            }
            set
            {
                // The previous item is removed from the block before the field is overwritten;
                // without this an old switchgear would stay among the block's components.
                if (this.innerThirdSwitchgear != null)
                {
                    this.Remove(this.innerThirdSwitchgear);
                }
                this.innerThirdSwitchgear = value;
                // Setting null only detaches the current item and leaves the slot empty.
                if (value != null)
                {
                    this.Add(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the second lowvoltage wiring system item. This item could be set as null.
        /// </summary>
        /// <value>The second lowvoltage wiring system item.</value>
        public Interconnection SecondLVWiringSystemItem
        {
            get
            {
                return this.innerSecondWiringSystem;
            }
            set
            {
                // Same replace rule as the second switchgear: the old wiring system leaves the
                // block before the new one is stored and added.
                if (this.innerSecondWiringSystem != null)
                {
                    this.Remove(this.innerSecondWiringSystem);
                }
                this.innerSecondWiringSystem = value;
                if (value != null)
                {
                    this.Add(value);
                }
            }
        }

        #endregion Properties
    }
}
