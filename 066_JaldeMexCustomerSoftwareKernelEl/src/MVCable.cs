using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
    /// <summary>
    /// Defines an MV Cable
    /// </summary>
    [Serializable]
    public abstract class MVCable : DistributedConstant, ISynchronizedElectricalComponent
    {
        /// <summary>
        /// Gets/sets the parent manager
        /// </summary>
        private ISynchronizedElectricalComponentManager parentManager;


        /// <summary>
        /// Gets the synchronized electrical properties
        /// </summary>
        private Dictionary<string, ElectricalProperty> synchronizedElectricalProperties;

        /// <summary>
        /// Gets the Live Conductor Type
        /// </summary>
        private StringCollectionElectricalProperty liveConductorTypeProperty;



        /// <summary>
        /// Initializes a new instance of the <see cref="MVCable" /> class.
        /// </summary>
        protected internal MVCable()
            : base()
        {
            // Set before the properties are built, so it is already true when the synchronized set
            // is registered.
            this.ImpedanceNeeded = true;
            this.BuildProperties();
            // Must follow BuildProperties: LiveConductorType is read here and would be null before
            // it.
            this.BuildSynchronizableProperties();
        }

        private void BuildProperties()
        {
            AbstractAssemblyResources a = ElectricalEquipmentResources.Instance;
            liveConductorTypeProperty = new StringCollectionElectricalProperty(a, "EC.MVCBL.ATT.LiveConductorType", this.GetType(), this,"LiveConductorType");
        }

        /// <summary>
        /// Builds the synchronizable properties
        /// </summary>
        public void BuildSynchronizableProperties()
        {
            // Rebuilds the whole map on each call, so calling this again drops prior entries
            // rather than adding duplicates.
            synchronizedElectricalProperties = new Dictionary<string, ElectricalProperty>();
            // Dictionary.Add throws on a repeated key, so Length, PhaseConductorCore and
            // LiveConductorType must each carry a distinct Key, and none may be null.
            this.synchronizedElectricalProperties.Add(this.Length.Key, this.Length);
            this.synchronizedElectricalProperties.Add(this.PhaseConductorCore.Key, this.PhaseConductorCore);
            this.synchronizedElectricalProperties.Add(this.LiveConductorType.Key, this.LiveConductorType);
        }

        /// <summary>
        /// Gets if the component is synchronized
        /// </summary>
        public bool IsSynchronized
        {
            // Always true: every MV cable takes part in synchronization with linked equipment.
            get { return true; }
        }

        /// <summary>
        /// Gets/sets the parent manager
        /// </summary>
        public ISynchronizedElectricalComponentManager ParentManager
        {
            get { return this.parentManager; }
            set { this.parentManager = value; }
        }

        /// <summary>
        /// Gets the synchronized electrical properties
        /// </summary>
        public Dictionary<string, ElectricalProperty> SynchronizedElectricalProperties
        {
            get { return synchronizedElectricalProperties; }
        }

        /// <summary>
        /// Gets the synchronized noelectrical properties
        /// </summary>
        public Collection<string> SynchronizedNonElectricalProperties
        {
            // Always null, not an empty collection; callers must check for null before
            // enumerating.
            get { return null; }
        }

        /// <summary>
        /// Gets the identifier of the reference exploitation
        /// </summary>
        public Guid ExploitationModeIdentifier
        {
            // Always Guid.Empty.
            get { return Guid.Empty; }
        }

        /// <summary>
        /// Gets the Live Conductor Type
        /// </summary>
        public StringCollectionElectricalProperty LiveConductorType
        {
            get { return liveConductorTypeProperty; }
        }
    }
}
