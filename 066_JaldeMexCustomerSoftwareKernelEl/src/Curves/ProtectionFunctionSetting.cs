using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using System.Runtime.Serialization;
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    [Serializable]
    public class ProtectionFunctionSetting : IHasElectricalProperty, IDeserializationCallback
    {
        public ProtectionFunctionSetting(IHasCurves owner)
        {
            thermalSettings = new ThermalSettings(owner);
            magneticSettings = new MagneticSettings(owner);
            instantaneousSettings = new InstantaneousSettings(owner);
            isLockedItem = new BooleanElectricalProperty(ElectricalEquipmentResources.Instance, "CRV.PFS.ATT.IsLocked", GetType(), this, "IsLocked");
        }

        /// <summary>
        /// This only shares the component settings and leaves isLockedItem unset. The public
        /// combining constructor must create it.
        /// </summary>
        private ProtectionFunctionSetting(ThermalSettings thermalSettings, MagneticSettings magneticSettings, InstantaneousSettings instantaneousSettings)
        {
            this.thermalSettings = thermalSettings;
            this.magneticSettings = magneticSettings;
            this.instantaneousSettings = instantaneousSettings;
        }

        /// <summary>
        /// The combined setting shares the thermal part of the thermal-relay setting and the
        /// magnetic and instantaneous parts of the standard setting by reference. Changes made
        /// through either instance affect both.
        /// </summary>
        public ProtectionFunctionSetting(ProtectionFunctionSetting thermalRelayCurveProtectionFunctionSetting, ProtectionFunctionSetting standardCurveProtectionFunctionSetting)
            : this(thermalRelayCurveProtectionFunctionSetting.thermalSettings, standardCurveProtectionFunctionSetting.magneticSettings, standardCurveProtectionFunctionSetting.instantaneousSettings)
        {            
            this.thermalRelayCurveProtectionFunctionSetting = thermalRelayCurveProtectionFunctionSetting;
            this.standardCurveProtectionFunctionSetting = standardCurveProtectionFunctionSetting;
            isLockedItem = new BooleanElectricalProperty(ElectricalEquipmentResources.Instance, "CRV.PFS.ATT.IsLocked", GetType(), this, "IsLocked");
            // The initial lock is the OR of both sources, and later changes recompute it with OR.
            // The combined value therefore does not depend on whether a change has happened since
            // construction.
            isLockedItem.Value = thermalRelayCurveProtectionFunctionSetting.IsLocked.Value || standardCurveProtectionFunctionSetting.IsLocked.Value;
            // Both sources keep a reference to this instance through these subscriptions, and none
            // is removed here.
            thermalRelayCurveProtectionFunctionSetting.IsLocked.ValueChanged += new EventHandler(IsLockedIsLockedItemValueChanged);
            standardCurveProtectionFunctionSetting.IsLocked.ValueChanged += new EventHandler(IsLockedIsLockedItemValueChanged);
        }

        void IsLockedIsLockedItemValueChanged(object sender, EventArgs e)
        {
            isLockedItem.Value = thermalRelayCurveProtectionFunctionSetting.IsLocked.Value || standardCurveProtectionFunctionSetting.IsLocked.Value;
        }

        /// <summary>
        /// Gets the thermal settings that might be applied to this instance.
        /// </summary>
        /// <value>The thermal settings.</value>
        public virtual ThermalSettings ThermalSettings
        {
            get { return thermalSettings; }
        }

        /// <summary>
        /// Gets the magnetic settings that might be applied to this instance.
        /// </summary>
        /// <value>The magnetic settings.</value>
        public virtual MagneticSettings MagneticSettings
        {
            get
            {
                return magneticSettings;
            }
        }

        /// <summary>
        /// Gets the instantaneous settings that might be applied to this instance.
        /// </summary>
        /// <value>The instantaneous settings.</value>
        public virtual InstantaneousSettings InstantaneousSettings
        {
            get
            {
                return instantaneousSettings;
            }
        }

        /// <summary>
        /// Gets the Locked properties that might be applied to this instance.
        /// </summary>
        /// <value>The Locked settings.</value>
        public virtual BooleanElectricalProperty IsLocked
        {
            get
            {
                return isLockedItem;
            }
        }

        private ThermalSettings thermalSettings;

        private MagneticSettings magneticSettings;

        private InstantaneousSettings instantaneousSettings;

        private ProtectionFunctionSetting thermalRelayCurveProtectionFunctionSetting;
        private ProtectionFunctionSetting standardCurveProtectionFunctionSetting;


        /// <summary>
        /// Sets the initial settings values...
        /// </summary>
        public void SetInitialSettingValues()
        {
            thermalSettings.InitializeInitialValues();
            magneticSettings.InitializeInitialValues();
            instantaneousSettings.InitializeInitialValues();
        }

        /// <summary>
        /// This flag is not serialized, so it reads false after deserialization.
        /// </summary>
        [NonSerialized]
        private bool isTestValueMustBeDoneInEachPropertyDuringCoherenceCheck;

        /// <summary>
        /// Copies the current properties values of the instance into this one
        /// </summary>
        /// <param name="protectionFunctionSettingToCopyFrom">The protection function setting.</param>
        public void CopyFrom(ProtectionFunctionSetting protectionFunctionSettingToCopyFrom)
        {
            thermalSettings.CopyFrom(protectionFunctionSettingToCopyFrom.thermalSettings);
            magneticSettings.CopyFrom(protectionFunctionSettingToCopyFrom.magneticSettings);
            instantaneousSettings.CopyFrom(protectionFunctionSettingToCopyFrom.instantaneousSettings);

            // Nested sources are copied only when both are set. The source must then hold them as
            // well, otherwise the nested CopyFrom receives null.
            if (thermalRelayCurveProtectionFunctionSetting != null && standardCurveProtectionFunctionSetting != null)
            {
                thermalRelayCurveProtectionFunctionSetting.CopyFrom(protectionFunctionSettingToCopyFrom.thermalRelayCurveProtectionFunctionSetting);
                standardCurveProtectionFunctionSetting.CopyFrom(protectionFunctionSettingToCopyFrom.standardCurveProtectionFunctionSetting);
            }

            // The lock is copied last, after all the settings values.
            IsLocked.Value = protectionFunctionSettingToCopyFrom.IsLocked.Value;
        }

        /// <summary>
        /// Resets the settings values to their initial state...
        /// </summary>
        public void ResetValues()
        {
            thermalSettings.ResetValues();
            magneticSettings.ResetValues();
            instantaneousSettings.ResetValues();            
        }

        public bool HasElectricalProperty
        {
            get { return true; }
        }

        /// <summary>
        /// This flag is carried only on the instance and is not passed on to its component
        /// settings.
        /// </summary>
        public bool IsTestValueMustBeDoneInEachPropertyDuringCoherenceCheck
        {
            get { return isTestValueMustBeDoneInEachPropertyDuringCoherenceCheck; }
            set { isTestValueMustBeDoneInEachPropertyDuringCoherenceCheck = value; }
        }

        public void CleanAllEvents()
        {
            ElectricalPropertyHelper.CleanAllEvents(this);
        }

        #region Locked

        private BooleanElectricalProperty isLockedItem;
        #endregion

        /// <summary>
        /// Implements System.Runtime.Serialization.IDeserializationCallback.OnDeserialization
        /// </summary>
        public void OnDeserialization(object sender)
        {
            isLockedItem.AssemblyResources = ElectricalEquipmentResources.Instance;
        }
    }
}
