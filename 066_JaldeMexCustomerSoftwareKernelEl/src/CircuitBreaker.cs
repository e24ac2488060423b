using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
    /// <summary>
    /// Base class for a Circuit-brealer who inherits SwitchGear Class
    /// </summary>
    [Serializable]
    public abstract class CircuitBreaker : Switchgear, IBreak, ISynchronizedElectricalComponent, IIdentifiable, IBreakProtection
    {
        #region ELECTRICAL PROPERTIES

        #region IC

        private DoubleElectricalProperty icITProperty;
        private DoubleElectricalProperty icnProperty;
        private DoubleElectricalProperty icuProperty;
        private DoubleElectricalProperty onePoleIcuProperty;
        private DoubleElectricalProperty icuEnhancedProperty;
        #endregion

        #region Curve

        /// <summary>
        /// This is the breaker's protection curve list. It starts empty, and no owner is assigned
        /// to the items here, unlike the fuse's protection functions.
        /// </summary>
        private ObservableCollection<IProtect> iProtectCollectionItem;
        #endregion

        #region curveType

        #endregion
               /// <summary>
        /// It could be useful sometimes to know if the inner list has been filled in by the User (or by Dataprovider)
        /// </summary>
        private BooleanElectricalProperty isFiliationAsked;

        /// <summary>
        /// The distance from origin.
        /// </summary>
        private DoubleElectricalProperty distanceFromOrigin;

        /// <summary>
        /// Initializes a new instance of the <see cref="CircuitBreaker"/> class.
        /// </summary>
        protected CircuitBreaker()
        {
            // Every property is registered with the runtime type. A subclass therefore gets its
            // own resource lookup under the same key.
            AbstractAssemblyResources resources = ElectricalEquipmentResources.Instance;

            icnProperty = new DoubleElectricalProperty(resources, "EC.IBF.ATT.Icn", GetType(), this, "Icn");
            icuProperty = new DoubleElectricalProperty(resources, "EC.IBF.ATT.Icu", GetType(), this, "Icu");
            onePoleIcuProperty = new DoubleElectricalProperty(resources, "EC.IBF.ATT.OnePoleIcu", GetType(), this, "OnePoleIcu");
            icITProperty = new DoubleElectricalProperty(resources, "EC.IBF.ATT.IcIT", GetType(), this, "IcIT");
            isFiliationAsked = new BooleanElectricalProperty(resources, "EC.CBR.ATT.IsFiliationAsked", GetType(), this, "IsFiliationAsked");
            iProtectCollectionItem = new ObservableCollection<IProtect>();
            icuEnhancedProperty = new DoubleElectricalProperty(resources, "EC.IBF.ATT.IcuEnhanced", GetType(), this, "IcuEnhanced");
            distanceFromOrigin = new DoubleElectricalProperty(resources, "EC.CBR.ATT.DistanceFromOrigin", GetType(), this, "DistanceFromOrigin");
            // Distance from origin starts out not applicable. A subtype or caller has to switch it
            // on explicitly.
            DistanceFromOrigin.IsApplicable = false;

            // This must run after the base constructor, because the dictionary reads properties
            // that Switchgear creates. Adding the same key twice would throw, so each synchronized
            // property key must be distinct.
            BuildSynchronizableProperties();
        }

        #region Properties access

        /// <summary>
        /// The enhanced service rated current breaking capacity
        /// </summary>
        public DoubleElectricalProperty Icn { get { return icnProperty; } }

        /// <summary>
        /// The rated service rated current breaking capacity
        /// </summary>
        public DoubleElectricalProperty Icu { get { return icuProperty; } }

        /// <summary>
        /// Gets the one-pole Icu.
        /// </summary>
        /// <value>The one-pole Icu.</value>
        public DoubleElectricalProperty OnePoleIcu { get { return onePoleIcuProperty; } }

        /// <summary>
        /// The Enhanced IcIT.
        /// </summary>
        public DoubleElectricalProperty IcuEnhanced { get { return icuEnhancedProperty; } }

        /// <summary>
        /// Ic
        /// </summary>
        public DoubleElectricalProperty IcIT { get { return icITProperty; } }

        /// <summary>
        /// IsFiliationAsked
        /// </summary>
        [PastedProperty]
        public BooleanElectricalProperty IsFiliationAsked { get { return isFiliationAsked; } }

        /// <summary>
        /// Gets or sets the distance from origin.
        /// </summary>
        /// <value>The distance from origin.</value>
        [PastedProperty(CopiedInSwitchComponent = true)]
        public DoubleElectricalProperty DistanceFromOrigin { get { return distanceFromOrigin; } set { distanceFromOrigin = value; } }

        #endregion Properties access

        /// <summary>
        /// Curve
        /// </summary>
        public virtual ObservableCollection<IProtect> IProtectCollection { get { return iProtectCollectionItem; } }

        #endregion ELECTRICAL PROPERTIES

        #region IBreak implementation

        /// <summary>
        /// Gets the break protection type of.
        /// </summary>
        /// <value>The break protection type of.</value>
        public IBreakProtectionTypeOf BreakProtectionTypeOf { get { return IBreakProtectionTypeOf.AccordingToIBreak; } }

        #endregion IBreak implementation

        #region ISynchronizedElectricalComponent Members

        /// <summary>
        /// The synchronized electrical properties.
        /// </summary>
        private Dictionary<string, ElectricalProperty> synchronizedElectricalProperties;

        /// <summary>
        /// Builds the synchronizable properties.
        /// </summary>
        public void BuildSynchronizableProperties()
        {
            // create the list of synchronized electrical properties
            synchronizedElectricalProperties = new Dictionary<string, ElectricalProperty>();
            // These are the settings shared across synchronized components. The 0x487 upgrade
            // rewrites two of these entries, so their keys must stay stable.
            synchronizedElectricalProperties.Add(MotorMechanismRequired.Key, MotorMechanismRequired);
            synchronizedElectricalProperties.Add(IsWithdrawable.Key, IsWithdrawable);
            synchronizedElectricalProperties.Add(HasRcd.Key, HasRcd);
            synchronizedElectricalProperties.Add(EarthLeakageClass.Key, EarthLeakageClass);
            synchronizedElectricalProperties.Add(EarthLeakageImplementation.Key, EarthLeakageImplementation);
            synchronizedElectricalProperties.Add(HasDirectContactProtection.Key, HasDirectContactProtection);
            synchronizedElectricalProperties.Add(HasProtectionAgainstFire.Key, HasProtectionAgainstFire);
            synchronizedElectricalProperties.Add(NeedModularContactor.Key, NeedModularContactor);
        }

        /// <summary>
        /// This upgrades projects saved before data version 0x31. It gives the breaker a
        /// GlobalWantOverloadProtection property that older files do not contain.
        /// </summary>
        public void ModifyForKernelProjectDevVersion0X31Compatibity()
        {
            // The cast result is used without a null check. This method relies on the instance
            // being an InternationalIec.CircuitBreaker. The new property is created and marked not
            // applicable before any France-specific value is copied over it.
            InternationalIec.CircuitBreaker circuitBreaker = this as InternationalIec.CircuitBreaker;
            AbstractAssemblyResources resources = ElectricalEquipmentResources.Instance;

            circuitBreaker.GlobalWantOverloadProtection = new BooleanElectricalProperty(resources, "EC.IBF.ATT.GlobalWantOverloadProtection", GetType(), this, "GlobalWantOverloadProtection");
            circuitBreaker.GlobalWantOverloadProtection.IsApplicable = false;

            if (this is FranceNfc.CircuitBreaker)
            {
                // Only the FranceNfc subtype carries WantOverloadProtection. For it, the new
                // global flag takes over both its applicability and its value. Every other breaker
                // keeps the flag not applicable.
                FranceNfc.CircuitBreaker fbreaker = this as FranceNfc.CircuitBreaker;
                if (fbreaker != null && fbreaker.WantOverloadProtection != null)
                {
                    circuitBreaker.GlobalWantOverloadProtection.IsApplicable = fbreaker.WantOverloadProtection.IsApplicable;
                    circuitBreaker.GlobalWantOverloadProtection.Value = fbreaker.WantOverloadProtection.Value;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is synchronized.
        /// </summary>
        /// <value><c>true</c> if this instance is synchronized; otherwise, <c>false</c>.</value>
        public bool IsSynchronized
        {
            // A breaker always reports itself as synchronized. The manager may then rely on
            // SynchronizedElectricalProperties being non-null after construction or the 0x487
            // upgrade.
            get { return true; }
        }

        /// <summary>
        /// The Synchronized electrical component manager.
        /// </summary>
        private ISynchronizedElectricalComponentManager parentManager;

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
        /// <value>the synchronized non electrical properties.</value>
        public Collection<string> SynchronizedNonElectricalProperties
        {
            // No non-electrical properties are synchronized. Callers must treat null as an empty
            // set.
            get { return null; }
        }
        #endregion

        /// <summary>
        /// Gets a value indicating whether this instance is modular
        /// </summary>
        /// <value><c>true</c> if this instance is modular; otherwise, <c>false</c>.</value>
        public bool IsModular
        {
            // A breaker with a curve type text counts as modular; one with no curve type, either
            // null or empty, does not.
            get { return !string.IsNullOrEmpty(_curveType); }
        }
        /// <summary>
        /// The curve type
        /// </summary>
        private string _curveType;
        /// <summary>
        /// Gets or sets the type of the curve.
        /// </summary>
        /// <value>The type of the curve.</value>
        public string CurveType { get { return _curveType; } set { _curveType = value; } }

        /// <summary>
        /// Exploitation Mode identifier (TPS issue, should be deprecated)
        /// </summary>
        /// <value>GUID Empty ie 0000-00000-0000</value>
        public Guid ExploitationModeIdentifier
        {
            // This always returns Guid.Empty, whatever the breaker's state.
            get { return Guid.Empty; }
        }

        /// <summary>
        /// Modifies for kernel project developer version 0x33 compatibity.
        /// </summary>
        public virtual void ModifyForKernelProjectDevVersion0X33Compatibity()
        {
            AbstractAssemblyResources resources = ElectricalEquipmentResources.Instance;

            // Projects saved before 0x33 deserialize this field as null. Recreating it only when
            // missing keeps any value that was already stored.
            if (DistanceFromOrigin == null)
            {
                DistanceFromOrigin = new DoubleElectricalProperty(resources, "EC.CBR.ATT.DistanceFromOrigin", GetType(), this, "DistanceFromOrigin");
            }
        }

        /// <summary>
        /// Modifies for kernel project developer version 0x48 compatibity.
        /// </summary>
        public override void ModifyForKernelProjectDevVersion0X48Compatibity()
        {
            // The base upgrade runs first, so the cable sizing data is in place before the
            // breaker's own field is reset.
            base.ModifyForKernelProjectDevVersion0X48Compatibity();
            AbstractAssemblyResources resources = ElectricalEquipmentResources.Instance;

            // This is replaced unconditionally, so any IsFiliationAsked value loaded from the file
            // is discarded.
            isFiliationAsked = new BooleanElectricalProperty(resources, "EC.CBR.ATT.IsFiliationAsked", GetType(), this, "IsFiliationAsked");
        }

        /// <summary>
        ///  Modifies for kernel project dev version0 x487 compatibity.
        /// </summary>
        public override void ModifyForKernelProjectDevVersion0X487Compatibity()
        {
            // The base upgrade may have replaced EarthLeakageClass and EarthLeakageImplementation.
            // The indexer rebinds the dictionary to the current objects and adds them if they are
            // missing, without throwing on duplicates.
            base.ModifyForKernelProjectDevVersion0X487Compatibity();
            synchronizedElectricalProperties[EarthLeakageClass.Key] = EarthLeakageClass;
            synchronizedElectricalProperties[EarthLeakageImplementation.Key] = EarthLeakageImplementation;
        }

    }
}
