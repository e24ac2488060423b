using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using System.ComponentModel;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
	/// <summary>
	/// Describes a MV Protection.
	/// </summary>
	[Serializable]
	public abstract class MVProtection : Switchgear, ISynchronizedElectricalComponent, IIdentifiable
	{
		#region Electrical properties declaration
		private DoubleElectricalProperty protectionMVTimeProperty;
		private StringCollectionElectricalProperty protectionMVTypeOfProperty;
		private StringCollectionElectricalProperty relayMVTypeProperty;
		private StringCollectionElectricalProperty relayVipRangeProperty;
		private StringElectricalProperty fuseStandardTypeProperty;
		private StringElectricalProperty fuseStandardTypeEquipment;

		#region Properties
		/// <summary>
		/// Gets the property containing the MV protection type: Generic, Relay, FuseCombinationUnit or Circuit breaker.
		/// </summary>
		[PastedProperty]
		public StringCollectionElectricalProperty ProtectionMVTypeOf
		{
			get
			{
				return protectionMVTypeOfProperty;
			}
		}

		/// <summary>
		/// Gets the property containing the protection MV Time.
		/// </summary>
		[PastedProperty]
		public DoubleElectricalProperty ProtectionMVTime
		{
			get
			{
				return protectionMVTimeProperty;
			}
		}

		/// <summary>
		/// Gets the property containing the Relay type: Generic, VIP.
		/// </summary>
		[PastedProperty]
		public StringCollectionElectricalProperty RelayMVType
		{
			get
			{
				return relayMVTypeProperty;
			}
		}

		/// <summary>
		/// Gets the property containing the RelayVipRange property.
		/// </summary>
		[PastedProperty]
		public StringCollectionElectricalProperty RelayVipRange
		{
			get
			{
				return relayVipRangeProperty;
			}
		}

		/// <summary>
		/// Gets the property containing the fuse standard type.
		/// </summary>
		[PastedProperty]
		public StringElectricalProperty FuseStandardType
		{
			get
			{
				return fuseStandardTypeProperty;
			}
		}

		/// <summary>
		/// Gets the fuse standard type equipment property.
		/// </summary>
		[PastedProperty]
		public StringElectricalProperty Typeofequipment
		{
            get
            {
                return fuseStandardTypeEquipment;
            }
		}
		#endregion
		#endregion

		private ISynchronizedElectricalComponentManager parentManager;
		private Dictionary<string, ElectricalProperty> synchronizedElectricalProperties;

		/// <summary>
		/// Constructor
		/// </summary>
		protected MVProtection()
		{
            // BuildProperties must run first, because BuildSynchronizableProperties reads the Key
            // of each property field and would fail on a null field.
            BuildProperties();
			BuildSynchronizableProperties();
		}

		/// <summary>
		/// Represents the list of synchronized electrical properties.
		/// </summary>
		/// <remarks>
		/// A synchronized electrical property is a property that must always be synchronized with other values when it is modified.
		/// </remarks>
		public void BuildSynchronizableProperties()
		{
			// The dictionary is keyed by each property's Key, so Add throws if two of these
			// properties share a key. The table is rebuilt from scratch on every call, so a second
			// call drops any entries added after the first.
			synchronizedElectricalProperties = new Dictionary<string, ElectricalProperty>();
			synchronizedElectricalProperties.Add(protectionMVTypeOfProperty.Key, protectionMVTypeOfProperty);
			synchronizedElectricalProperties.Add(protectionMVTimeProperty.Key, protectionMVTimeProperty);
			synchronizedElectricalProperties.Add(relayMVTypeProperty.Key, relayMVTypeProperty);
			synchronizedElectricalProperties.Add(fuseStandardTypeProperty.Key, fuseStandardTypeProperty);
			synchronizedElectricalProperties.Add(relayVipRangeProperty.Key, relayVipRangeProperty);
			// Any new synchronized property must be created in BuildProperties and also added
			// here, or the parent manager will not keep it in step.
			synchronizedElectricalProperties.Add(fuseStandardTypeEquipment.Key, fuseStandardTypeEquipment);
		}

		private void BuildProperties()
		{
			var assemblyResources = Utilities.ElectricalEquipmentResources.Instance;
			// Each property gets its resource key, the concrete runtime type and this instance as
			// owner, so resources resolve per subclass.
			protectionMVTypeOfProperty = new StringCollectionElectricalProperty(assemblyResources, "EC.MVPRO.ATT.ProtectionMVTypeOf", GetType(), this, "ProtectionMVTypeOf");
			protectionMVTimeProperty = new DoubleElectricalProperty(assemblyResources, "EC.MVPRO.ATT.ProtectionMVTime", GetType(), this, "ProtectionMVTime");
			relayMVTypeProperty = new StringCollectionElectricalProperty(assemblyResources, "EC.MVPRO.ATT.RelayMVType", GetType(), this, "RelayMVType");
			relayVipRangeProperty = new StringCollectionElectricalProperty(assemblyResources, "EC.MVPRO.ATT.RelayVipRange", GetType(), this, "RelayVipRange");
			fuseStandardTypeProperty = new StringCollectionElectricalProperty(assemblyResources, "EC.MVPRO.ATT.FuseStandardType", GetType(), this, "FuseStandardType");
			fuseStandardTypeEquipment = new StringCollectionElectricalProperty(assemblyResources, "EC.MVPRO.ATT.Typeofequipment", GetType(), this, "Typeofequipment");
            // Listeners are attached only after both watched properties exist; attaching them
            // earlier would dereference a null field.
            RegisterSwitchProtectionTypeListeners();
        }

        #region Switch type listener building
        /// <summary>
        /// Event handlers are not kept across deserialization, so this runs from both the
        /// constructor and OnDeserialization. Calling it twice on the same live instance would
        /// attach each handler twice.
        /// </summary>
        private void RegisterSwitchProtectionTypeListeners()
        {
            protectionMVTypeOfProperty.PropertyChanged += protectionMVTypeOfProperty_PropertyChanged;
            relayMVTypeProperty.PropertyChanged += relayMVTypeProperty_PropertyChanged;
        }

        /// <summary>
        /// Define the modified values
        /// </summary>
        /// <param name="sender">Electrical Property Sender</param>
        /// <param name="e">Event arguments.</param>
        void protectionMVTypeOfProperty_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of the value itself changes which settings apply. Other notifications,
            // such as applicability changes, are ignored so they do not set off a cascade.
            if (e.PropertyName == "Value")
            {
                {
                    // Each branch sets every dependent flag explicitly, so the outcome depends
                    // only on the new type and not on the previous one. Any value other than these
                    // three leaves all flags as they were.
                    switch (protectionMVTypeOfProperty.Value)
                    {
                        case "Generic":
                            relayMVTypeProperty.IsApplicable = false;
                            fuseStandardTypeProperty.IsApplicable = false;
                            relayVipRangeProperty.IsApplicable = false;
                            protectionMVTimeProperty.IsApplicable = true;
						    fuseStandardTypeEquipment.IsApplicable = false;
                            break;
                        case "FuseCombinationUnit":
                            relayMVTypeProperty.IsApplicable = false;
                            relayVipRangeProperty.IsApplicable = false;
                            fuseStandardTypeProperty.IsApplicable = true;
                            protectionMVTimeProperty.IsApplicable = false;
						    fuseStandardTypeEquipment.IsApplicable = true;
						    break;
                        case "Relay":
                            relayMVTypeProperty.IsApplicable = true;
                            protectionMVTimeProperty.IsApplicable = false;
                            fuseStandardTypeProperty.IsApplicable = false;
						    fuseStandardTypeEquipment.IsApplicable = false;
						    // The VIP range is shown only when the relay subtype is already Vip.
						    // Later subtype changes are handled by
						    // relayMVTypeProperty_PropertyChanged.
						    if (relayMVTypeProperty.Value == "Vip")
                            {
                                relayVipRangeProperty.IsApplicable = true;
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Define the modified values
        /// </summary>
        /// <param name="sender">Electrical Property Sender</param>
        /// <param name="e">Event arguments.</param>
        void relayMVTypeProperty_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A relay subtype change matters only while the protection type is Relay. For other
            // types, the type handler has already hidden the VIP range.
            if (e.PropertyName == "Value" && protectionMVTypeOfProperty.Value == "Relay")
            {
                {
                    switch (relayMVTypeProperty.Value)
                    {
                        case "Generic":
                            relayVipRangeProperty.IsApplicable = false;
                            break;
                        case "Vip":
                            relayVipRangeProperty.IsApplicable = true;
                            break;
                    }
                }
            }
        }
        #endregion
        #region ISynchronizedElectricalComponent Members
        #region Synchronized properties
        /// <summary>
        /// Gets a value indicating whether this instance is electrically synchronized.
        /// </summary>
        /// <value>
        ///	<c>true</c> if this instance is electrically synchronized; otherwise, <c>false</c>.
        /// It is always true.
        /// </value>
        public bool IsSynchronized
        {
            // Always true, so the parent manager always treats this component as synchronized.
            get { return true; }
        }

        /// <summary>
        /// Parent Synchronization Manager.
        /// </summary>
        public ISynchronizedElectricalComponentManager ParentManager
        {
            get
            {
                return parentManager;
            }
            set
            {
                parentManager = value;
            }
        }

        /// <summary>
        /// Gets the table containing electrical properties that are synchronized.
        /// </summary>
        public Dictionary<string, ElectricalProperty> SynchronizedElectricalProperties
        {
            get
            {
                return synchronizedElectricalProperties;
            }
        }

        /// <summary>
        /// No Non Electrical Property synchronized
        /// </summary>
        public System.Collections.ObjectModel.Collection<string> SynchronizedNonElectricalProperties
        {
            get
            {
                // Returns null rather than an empty collection, so callers must check for null
                // before enumerating.
                return null;
            }
        }
        #endregion
        #region Mode Synchronized Properties
        /// <summary>
        /// Empty
        /// </summary>
        public Guid ExploitationModeIdentifier
        {
            get
            {
                // Guid.Empty stands for no exploitation mode. The same value is passed when
                // registering with the parent manager during the compatibility upgrade.
                return Guid.Empty;
            }
        }
        #endregion
        #endregion

		#region ISerializable members
        /// <summary>
        /// Runs when the entire object graph has been deserialized.
        /// <param name="sender">The object that initiated the callback. The functionality for this parameter is not currently implemented.</param>
        /// </summary>
		public override void OnDeserialization(object sender)
		{
			base.OnDeserialization(sender);
			// Re-attaches the type-change listeners that serialization does not restore. Without
			// this, a loaded project would stop showing or hiding settings.
			RegisterSwitchProtectionTypeListeners();
		}
		#endregion

		#region ICompatibility members
        /// <summary>
        /// Modify the object in order to maintain project compatibility with new version.
        /// </summary>
        public virtual void ModifyForKernelProjectDevVersion0X33Compatibity()
        {
			var assemblyResources = Utilities.ElectricalEquipmentResources.Instance;
			// A null property marks an object saved before this property existed. The upgrade runs
			// only then, so it does nothing when called again on an upgraded object.
			if (Typeofequipment == null)
			{
				fuseStandardTypeEquipment = new StringCollectionElectricalProperty(assemblyResources, "EC.MVPRO.ATT.Typeofequipment", GetType(), this, "Typeofequipment"); 
				// Applies the same applicability rule as the type-change handler, because no
				// change event fires during the upgrade.
				if (protectionMVTypeOfProperty.Value == "FuseCombinationUnit")
				{
					fuseStandardTypeEquipment.IsApplicable = true;
				}
				else
				{
					fuseStandardTypeEquipment.IsApplicable = false;
				}
                // The new property must also enter the synchronized table, or it would not be
                // synchronized like the others. Add throws if the key is already present.
                synchronizedElectricalProperties.Add(fuseStandardTypeEquipment.Key, fuseStandardTypeEquipment); 
				// Re-registers this component so the manager picks up the newly added property.
				// ParentManager must be set before this upgrade runs.
				ParentManager.AddSynchronizedElectricalComponent(this, ExploitationModeIdentifier);
            }
        }
		#endregion
    }
}
