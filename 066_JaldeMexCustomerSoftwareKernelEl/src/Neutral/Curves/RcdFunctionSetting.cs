using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.Curves
{

    /// <summary>
    /// Groups the sensitivity, time-delay and break-time settings with the lock flag. The
    /// sensitivity and tempo groups share the owner passed to the constructor, and CopyFrom asks
    /// that owner to update its parameter.
    /// </summary>
    [Serializable]
    public class RcdFunctionSetting : IHasElectricalProperty, IDeserializationCallback
    {
        private BooleanElectricalProperty isLockedItem;
        private SensitivitySettings sensitivitySettings;
        private TempoSettings tempoSettings;

        public RcdFunctionSetting(Kernel.ElectricalEquipment.Curves.IHasRcdCurves owner)
        {
            tempoSettings = new TempoSettings(owner);
            sensitivitySettings = new SensitivitySettings(owner);
            // locked device
            isLockedItem = new BooleanElectricalProperty(ElectricalEquipment.Utilities.ElectricalEquipmentResources.Instance, "CRV.RFS.ATT.IsLocked", GetType(), this, "IsLocked");
        }

        /// <summary>
        /// Gets the sensitivity setting.
        /// </summary>
        /// <value>
        /// The sensitivity setting.
        /// </value>
        public SensitivitySettings SensitivitySettings
        {
            get
            {
                return sensitivitySettings;
            }
        }

        /// <summary>
        /// Gets the tempo setting.
        /// </summary>
        /// <value>
        /// The tempo setting.
        /// </value>
        public TempoSettings TempoSettings
        {
            get
            {
                return tempoSettings;
            }
        }
        /// <summary>
        /// Gets whether the function is locked or not.
        /// </summary>
        /// <value>
        /// The IsLocked property, whether the function is locked: true or not: false.
        /// </value>
        public BooleanElectricalProperty IsLocked
        {
            get
            {
                return isLockedItem;
            }
        }

        public bool HasElectricalProperty
        {
            get
            {
                return true;
            }
        }

        public bool IsTestValueMustBeDoneInEachPropertyDuringCoherenceCheck { get; set; }

        public void CleanAllEvents()
        {
            JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities.ElectricalPropertyHelper.CleanAllEvents(this);
        }

        public void OnDeserialization(object sender)
        {
            isLockedItem.AssemblyResources = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities.ElectricalEquipmentResources.Instance;
        }

        /// <summary>
        /// Each list that is null or empty leaves its setting untouched, and the matching value
        /// argument is then ignored. The sensitivity list is applied first, then the break-time
        /// list, then the tempo list.
        /// </summary>
        public void UpdateSetting(double sensivity, List<double> _sensitivitiesInsideBound, double tempo, List<double> _tempoSettingsInsideBounds, double breaktime, List<double> _breaktimesInsideBounds)
        {

            if (_sensitivitiesInsideBound != null && _sensitivitiesInsideBound.Count > 0)
            {
                // The caller's list is copied before sorting so that its order is kept. Element 0
                // of the unsorted list, not the smallest value, is passed as the second argument.
                // For example, with {30, 10, 300}, 30 is passed along with the sorted list {10,
                // 30, 300}.
                List<double> sensitivitiesinsideBoundsSorted = new List<double>(_sensitivitiesInsideBound);
                sensitivitiesinsideBoundsSorted.Sort();
                this.sensitivitySettings.SensitivitySetting.UpdateAuthorizedValues(sensitivitiesinsideBoundsSorted, _sensitivitiesInsideBound[0]);
                // The new value is assigned only after the authorized values are updated, so it is
                // set against the new list.
                this.sensitivitySettings.SensitivitySetting.Value = sensivity;
            }
            if (_breaktimesInsideBounds != null && _breaktimesInsideBounds.Count > 0)
            {
                List<double> breakTimesinsideBoundsSorted = new List<double>(_breaktimesInsideBounds);
                breakTimesinsideBoundsSorted.Sort();
                this.tempoSettings.BreakTimeSetting.UpdateAuthorizedValues(breakTimesinsideBoundsSorted, _breaktimesInsideBounds[0]);
                this.tempoSettings.BreakTimeSetting.Value = breaktime;
            }
            if (_tempoSettingsInsideBounds != null && _tempoSettingsInsideBounds.Count > 0)
            {
                List<double> tempoDurationinsideBoundsSorted = new List<double>(_tempoSettingsInsideBounds);
                tempoDurationinsideBoundsSorted.Sort();
                this.tempoSettings.TempoSetting.UpdateAuthorizedValues(tempoDurationinsideBoundsSorted, _tempoSettingsInsideBounds[0]);
                this.tempoSettings.TempoSetting.Value = tempo;
            }
        }

        /// <summary>
        /// This has an effect only if SetInitialSettingValues has run before. Otherwise each
        /// group's IsDefaultValueSet is false and nothing changes.
        /// </summary>
        public void ResetValues()
        {
            this.SensitivitySettings.ResetValues();
            this.TempoSettings.ResetValues();
        }

        /// <summary>
        /// Only the first call records the values. Later calls leave the stored initial values as
        /// they are.
        /// </summary>
        public void SetInitialSettingValues()
        {
            this.SensitivitySettings.InitializeInitialValues();
            this.TempoSettings.InitializeInitialValues();
        }

        /// <summary>
        /// The argument must not be null. The sensitivity and tempo groups take over the other
        /// device's property objects rather than copies of their values. The owner curve is updated
        /// after both groups are copied.
        /// </summary>
        public void CopyFrom(RcdFunctionSetting rcdFunctionSettingToCopyFrom)
        {
            this.SensitivitySettings.CopyFrom(rcdFunctionSettingToCopyFrom.SensitivitySettings);
            this.TempoSettings.CopyFrom(rcdFunctionSettingToCopyFrom.TempoSettings);
            this.SensitivitySettings.OwnerCurve.UpdateParameter();
        }
    }
}
