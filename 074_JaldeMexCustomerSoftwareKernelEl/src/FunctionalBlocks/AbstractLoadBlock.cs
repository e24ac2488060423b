namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Schema;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;

    /// <summary>
    /// Pure abstract for load block
    /// </summary>
    [Serializable]
    public abstract class AbstractLoadBlock : FunctionalBlock, INetLoad, IHasFirstLVWiringSystem, IHasFirstLVSwitchgear
    {
        /// <summary>
        /// Inner load value
        /// </summary>
        private NetLoad innerLoad;

        /// <summary>
        /// Inner switchgear element
        /// </summary>
        private Interconnection innerSwitchgearItem;

        /// <summary>
        /// Inner wiring system
        /// </summary>
        private Interconnection innerWiringSystem;

        /// <summary>
        /// Value of the input
        /// </summary>
        private Terminal inputTerminal;

        /// <summary>
        /// Initializes a new instance of the AbstractLoadBlock
        /// </summary>
        /// <param name="wiringSystem">Wiring system</param>
        protected internal AbstractLoadBlock(WiringSystemChoice wiringSystem)
            : base(wiringSystem)
        {
        }

        /// <summary>
        /// Gets the switchgear item
        /// </summary>
        public Interconnection SwitchgearItem
        {
            get { return this.innerSwitchgearItem; }
        }

        /// <summary>
        /// Gets or sets the switchgear item
        /// </summary>
        public Interconnection FirstLVSwitchgearItem
        {
            get
            {
                return this.innerSwitchgearItem;
            }

            // Swaps the item in the block's component set; terminals are not reconnected here.
            set
            {
                if (this.innerSwitchgearItem != null)
                {
                    this.Remove(this.innerSwitchgearItem);
                }

                this.innerSwitchgearItem = value;

                if (value != null)
                {
                    this.Add(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the wiring system
        /// </summary>
        public Interconnection FirstLVWiringSystemItem
        {
            get
            {
                return this.innerWiringSystem;
            }

            set
            {
                if (this.innerWiringSystem != null)
                {
                    this.Remove(this.innerWiringSystem);
                }

                this.innerWiringSystem = value;

                if (value != null)
                {
                    this.Add(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the load item
        /// </summary>
        public NetLoad LoadItem
        {
            get { return this.innerLoad; }
            // Unlike the switchgear and wiring system, setting the load does not add it to the
            // block's components or remove the old one.
            set { this.innerLoad = value; }
        }

        /// <summary>
        /// Gets or sets the first input terminal
        /// </summary>
        public Terminal Input
        {
            get { return this.inputTerminal; }
            // Only subclasses set the input terminal; it stays null until they do.
            protected set { this.inputTerminal = value; }
        }

        /// <summary>
        /// Gets the switchgear
        /// </summary>
        public Interconnection InnerSwitchgearItem
        {
            get { return this.innerSwitchgearItem; }
        }

        /// <summary>
        /// Gets the wiring system
        /// </summary>
        public Interconnection InnerWiringSystem
        {
            get { return this.innerWiringSystem; }
        }

        /// <summary>
        /// Gets a value indicating whether the block is a load block
        /// </summary>
        /// <returns>Is load block or not</returns>
        public override bool IsLoadBlock()
        {
            return true;
        }
    }
}
