using System;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using System.Runtime.Serialization;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    [Serializable]
    public class NetworkItem : IIdentifiable, IDeserializationCallback, IHasElectricalProperty
    {
        /// <summary>
        /// Id
        /// </summary>
        private Guid componentId;
        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkItem"/> class.
        /// </summary>

        public NetworkItem()
        {
            // A fresh Guid per instance; restored items keep the serialized value, and the Id
            // setter can replace it.
            this.componentId = Guid.NewGuid();

            AbstractAssemblyResources MyResourceAssembly = ElectricalTopologyResources.Instance;
            // The name property holds this item and the topology resource assembly; GetType()
            // passes the runtime subtype, not NetworkItem.
            this.Name = new NetworkItemNameElectricalProperty(MyResourceAssembly, "EC.CMP.ATT.ComponentName", this.GetType(), this, "ComponentName");
        }
        /// <summary>
        /// The component name electrical property.
        /// </summary>
        private NetworkItemNameElectricalProperty componentName;

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [PastedPropertyAttribute(PastedPropertyOperation = PastedPropertyOperations.All, CopiedInSwitchComponent = true)]
        public NetworkItemNameElectricalProperty Name
        {
            get { return this.componentName; }
            set { componentName = value; }
        }

        /// <summary>
        /// The owner electrical network item.
        /// </summary>
        private ElectricalNetwork ownerElectricalNetworkItem;

        /// <summary>
        /// Gets or sets the owner electrical network.
        /// </summary>
        /// <value>The owner electrical network.</value>
        public virtual ElectricalNetwork OwnerElectricalNetwork
        {
            get { return ownerElectricalNetworkItem; }
            set { ownerElectricalNetworkItem = value; }
        }

        #region IIdentifiable Members

        /// <summary>
        /// Gets Id
        /// </summary>
        public Guid Id
        {
            get { return this.componentId; }
            set { this.componentId = value; }
        }

        #endregion

        #region IDeserializationCallback Members

        /// <summary>
        /// Called when [deserialization].
        /// </summary>
        /// <param name="sender">The sender.</param>
        public virtual void OnDeserialization(object sender)
        {
            // OnDeserialization restores Name's links to this item and to the topology resources,
            // so Name must already be deserialized here; a null Name throws.
            Name.OwnerObject = this;
            Name.AssemblyResources = ElectricalTopologyResources.Instance;
        }

        #endregion

        #region IHasElectricalProperty Members

        /// <summary>
        /// Always true, since every item carries at least the Name property.
        /// </summary>
        public bool HasElectricalProperty
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Setter is empty, so assigned values are discarded and the getter always returns false
        /// unless a subclass overrides both.
        /// </summary>
        public virtual bool IsTestValueMustBeDoneInEachPropertyDuringCoherenceCheck
        {
            get { return false; }
            set { }
        }

        public virtual void CleanAllEvents()
        {
            // Delegates to the helper with this item, so overrides should call the base method to
            // keep that clearing.
            ElectricalPropertyHelper.CleanAllEvents(this);
        }

        #endregion
    }
}
