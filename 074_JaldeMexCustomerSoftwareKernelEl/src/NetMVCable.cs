using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
	/// <summary>
	/// Per-operating-mode state of a medium-voltage cable; it recalculates power demand at init and
	/// whenever the defined voltage changes.
	/// </summary>
	[Serializable]
    public class ExploitationNetMVCable : ExploitationElectricalNetworkComponent, ISynchronizedElectricalComponent, IIdentifiable
    {
        private ISynchronizedElectricalComponentManager parentManager;
        private Dictionary<string, ElectricalProperty> synchronizedElectricalProperties;

        public ExploitationNetMVCable(NetMVCable theOwnerObject, Guid theExploitationModeId)
			: base(theOwnerObject, theExploitationModeId)
        {
            BuildSynchronizableProperties();
        }

        /// <summary>
        /// Copy constructor for Clone; it leaves the synchronized property dictionary unbuilt, so
        /// the clone builds it afterwards.
        /// </summary>
        protected ExploitationNetMVCable(ExploitationNetMVCable source)
			: base(source)
        {}

        /// <summary>
        /// Clone the object
        /// </summary>
        public override object Clone(Guid exploitationModeIdentifier)
        {
            // The clone gets the new mode id and its own empty dictionary, so it shares no
            // synchronized-property map with the source.
            ExploitationNetMVCable returnValue = new ExploitationNetMVCable(this);
            returnValue.ExploitationModeId = exploitationModeIdentifier;
            returnValue.BuildSynchronizableProperties();

            return returnValue;
        }

        /// <summary>
        /// Manage the voltage value change
        /// Recalculate the power demand
        /// </summary>
        protected override void VoltageDefinedValueChanged(Object sender)
        {
			// Calculate power demand
            CalculatePowerDemand();
        }

        /// <summary>
        /// Subscribe to electrical component events
        /// </summary>
        public override void SubscribeToElectricalComponentEvent()
        {
            base.SubscribeToElectricalComponentEvent();
        }


        /// <summary>
        /// Unsubscribe from electrical component events
        /// </summary>
        public override void UnsubscribeToElectricalComponentEvent()
        {
            base.UnsubscribeToElectricalComponentEvent();
        }


		/// <summary>
		/// Init component
		/// </summary>
		public override void InitComponent()
		{
			base.InitComponent();

            // Calculate Power demand
            CalculatePowerDemand();
		}

        #region ISynchronizedElectricalComponent Members

        /// <summary>
        /// Gets if Synchronized
        /// </summary>
        public bool IsSynchronized
        {
            // Always reports itself as synchronized, even though it lists no synchronized
            // properties.
            get { return true; }
        }

        /// <summary>
        /// Gets or sets ParentManager
        /// </summary>
        public ISynchronizedElectricalComponentManager ParentManager
        {
            get { return this.parentManager; }
            set { this.parentManager = value; }
        }

        /// <summary>
        /// Gets Dictionnary between propertyName and corresponding electrical property
        /// </summary>
        public Dictionary<string, ElectricalProperty> SynchronizedElectricalProperties
        {
            get { return this.synchronizedElectricalProperties; }
        }

        /// <summary>
        /// Gets the collection of non electrical property names that must
        /// be monitored by the manager
        /// </summary>
        public System.Collections.ObjectModel.Collection<string> SynchronizedNonElectricalProperties
        {
            // Null rather than an empty collection: the manager must accept null to mean no
            // non-electrical properties are watched.
            get { return null; }
        }

        /// <summary>
        /// Builds the dictionary of electrical properties that can be synchronized
        /// between instances of the same ISynchronizableElectricalComponent concrete class.
        /// No property is synchronized for this component.
        /// </summary>
        public void BuildSynchronizableProperties()
        {
            // Always empty, so the manager has nothing to copy between instances of this cable
            // state.
            this.synchronizedElectricalProperties = new Dictionary<string, ElectricalProperty>();
        }

        #endregion

        #region IIdentifiable Members

        /// <summary>
        /// Always Guid.Empty, so every cable state shares the same Id; use
        /// ExploitationModeIdentifier to tell them apart.
        /// </summary>
        public Guid Id
        {
            get { return Guid.Empty; }
        }

        #endregion

        /// <summary>
        /// Gets ExploitationMode Id
        /// </summary>
        public Guid ExploitationModeIdentifier
        {
            get { return this.ExploitationModeId; }
        }
    }
}
