using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
    /// <summary>
    /// Basic MVSwitchgear component.
    /// </summary>
    [Serializable]
    public abstract class MVSwitchgear : Switchgear, ISynchronizedElectricalComponent, IIdentifiable, IBreakProtection
    {
        /// <summary>
        /// Timing for MV network protection if fault on Vpn 
        /// </summary>
        private DoubleElectricalProperty protectionMVTimeProperty;

        /// <summary>
        /// Type of protection
        /// </summary>
        private StringCollectionElectricalProperty protectionMVTypeOfProperty;

        /// <summary>
        /// Set by the manager that links synchronized components; it stays null until that
        /// assignment.
        /// </summary>
        private ISynchronizedElectricalComponentManager parentManager;

        private Dictionary<string, ElectricalProperty> synchronizedElectricalProperties;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MVSwitchgear"/> class.
        /// </summary>
        protected MVSwitchgear()
            : base()
        {
            // BuildSynchronizableProperties reads the Key of both protection properties, so it
            // must run after they are created.
            BuildProperties();
            BuildSynchronizableProperties();
        }
        #endregion

        #region IBreakProtection implementation

        /// <summary>
        /// Type of MV network protection if fault on Vpn.
        /// </summary>
        [PastedProperty]
        public StringCollectionElectricalProperty ProtectionMVTypeOf
        {
            get { return protectionMVTypeOfProperty; }
        }

        /// <summary>
        /// Timing for MV network protection if fault on Vpn.
        /// </summary>
        [PastedProperty]
        public DoubleElectricalProperty ProtectionMVTime
        {
            get { return protectionMVTimeProperty; }
        }

        /// <summary>
        /// Gets the type of the break protection.
        /// </summary>
        /// <value>The type of the break protection.</value>
        public IBreakProtectionTypeOf BreakProtectionTypeOf
        {
            // Always None_None, regardless of the ProtectionMVTypeOf value.
            get { return IBreakProtectionTypeOf.None_None; }
        }

        #endregion

        #region ISynchronizedElectricalComponent implementation

        /// <summary>
        /// Builds the synchronizable properties.
        /// </summary>
        public void BuildSynchronizableProperties()
        {
            // Both MV protection settings, type and time, are shared with linked components. A
            // duplicate Key would make Add throw.
            synchronizedElectricalProperties = new Dictionary<string, ElectricalProperty>();
            synchronizedElectricalProperties.Add(protectionMVTypeOfProperty.Key, protectionMVTypeOfProperty);
            synchronizedElectricalProperties.Add(protectionMVTimeProperty.Key, protectionMVTimeProperty);
        }

        #endregion

        private void BuildProperties()
        {
            AbstractAssemblyResources resources = ElectricalEquipmentResources.Instance;

            protectionMVTypeOfProperty = new StringCollectionElectricalProperty(resources, "EC.MVSWG.ATT.ProtectionMVTypeOf", GetType(), this, "ProtectionMVTypeOf");
            protectionMVTimeProperty = new DoubleElectricalProperty(resources, "EC.MVSWG.ATT.ProtectionMVTime", GetType(), this, "ProtectionMVTime");
        }

        #region ISynchronizedElectricalComponent Members

        /// <summary>
        /// Gets a value indicating whether this instance is synchronized.
        /// </summary>
        /// <value><c>true</c> if this instance is synchronized; otherwise, <c>false</c>.</value>
        public bool IsSynchronized
        {
            get { return true; }
        }

        /// <summary>
        /// Gets or sets the parent manager.
        /// </summary>
        /// <value>The parent manager.</value>
        public ISynchronizedElectricalComponentManager ParentManager
        {
            get { return parentManager; }
            set { parentManager = value; }
        }

        /// <summary>
        /// Gets the synchronized electrical properties.
        /// </summary>
        /// <value>The synchronized electrical properties.</value>
        public Dictionary<string, ElectricalProperty> SynchronizedElectricalProperties
        {
            get { return synchronizedElectricalProperties; }
        }

        /// <summary>
        /// Gets the synchronized non electrical properties.
        /// </summary>
        /// <value>The synchronized non electrical properties.</value>
        public System.Collections.ObjectModel.Collection<string> SynchronizedNonElectricalProperties
        {
            // No non-electrical property is synchronized; callers get null rather than an empty
            // collection.
            get { return null; }
        }

        /// <summary>
        /// Exploitation mode identifier for the exploitation mode of the installation that owners this synchronized element.
        /// </summary>
        public Guid ExploitationModeIdentifier
        {
            get
            {
                // Returns Guid.Empty for every instance, so the element is not tied to an
                // exploitation mode.
                return Guid.Empty;
            }
        }
        #endregion
    }
}
