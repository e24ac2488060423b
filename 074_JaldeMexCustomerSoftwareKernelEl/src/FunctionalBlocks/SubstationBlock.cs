using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks
{
    /// <summary>
    /// A SubstationBlock contains a MV source, a MV protection device, a transformer, 
    /// a LV wiring system and a LV circuit breaker.
    /// </summary>
    [Serializable()]
    public partial class SubstationBlock : SourceBlock,
        IHasSecondLVWiringSystem,
        IHasSecondLVSwitchgear,
        ISynchronizedFunctionalBlock
    {
        #region Fields

        /// <summary>
        /// Named "Third" because the first switchgear slot is the MV protection and the second is
        /// the first LV switchgear; exposed as SecondLVSwitchgearItem.
        /// </summary>
        private Interconnection innerThirdSwitchgear;
        /// <summary>
        /// Holds the second LV wiring system; null when the block has none, and ConnectAll then
        /// stops the chain at the first LV switchgear.
        /// </summary>
        private Interconnection innerSecondWiringSystem;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets the cables of the substation block.
        /// </summary>
        /// <value>The cables.</value>
        public List<NetCable> Cables
        {
            get
            {
                // A new list is built on every read, so adding to or removing from it does not
                // change the block's components.
                List<NetCable> cableList = new List<NetCable>();

                // Walks every component of the block, so MV and LV cables both appear here, in
                // dictionary order.
                foreach (ElectricalNetworkComponent component in ElectricalComponents.Values)
                {
                    if (component is NetCable)
                    {
                        cableList.Add(component as NetCable);
                    }
                }

                return cableList;
            }
        }

        /// <summary>
        /// Gets the Btss of the substation block.
        /// </summary>
        /// <value>The Btss.</value>
        public List<NetBts> Btss
        {
            get
            {
                // Same filtering as Cables, for busbar trunking; an empty list means the block has
                // no busbar component.
                List<NetBts> btsList = new List<NetBts>();

                foreach (ElectricalNetworkComponent component in ElectricalComponents.Values)
                {
                    if (component is NetBts)
                    {
                        btsList.Add(component as NetBts);
                    }
                }

                return btsList;
            }
        }

        #endregion Properties

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="SubstationBlock"/> class.
        /// </summary>
        internal SubstationBlock(WiringSystemChoice wiringSystem)
            : base(wiringSystem)
        {
        }

        #endregion Construction
    }
}
