using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.Curves
{
    /// <summary>
    /// Sensitivity setting of the function, together with the value recorded as its initial value.
    /// </summary>
    [Serializable]
    public class SensitivitySettings : RcdCurveSettings
    {
        private double sensitivityPropertyInitialValue;
        private DoubleCollectionElectricalProperty sensitivitySettingProperty;

        public SensitivitySettings(
            IHasRcdCurves ownerCurve)
            : base(ownerCurve)
        {
            this.BuildProperties();
        }

        private void BuildProperties()
        {
            AbstractAssemblyResources resources = ElectricalEquipmentResources.Instance;
            this.sensitivitySettingProperty = new DoubleCollectionElectricalProperty(resources, "CRV.RCD.ATT.SensitivitySetting", this.GetType(), this, "SensitivitySetting");
        }

        public override void OnDeserialization(object sender)
        {
            this.sensitivitySettingProperty.AssemblyResources = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities.ElectricalEquipmentResources.Instance;
        }

        public DoubleCollectionElectricalProperty SensitivitySetting
        {
            get
            {
                return this.sensitivitySettingProperty;
            }
        }

        public double SensitivityInitialValue
        {
            get
            {
                return this.sensitivityPropertyInitialValue;
            }
            set
            {
                this.sensitivityPropertyInitialValue = value;
            }
        }

        /// <summary>
        /// The current property value is captured only on the first call, so a later call does not
        /// overwrite the value that ResetValues restores.
        /// </summary>
        public override void InitializeInitialValues()
        {
            if (!this.IsDefaultValueSet)
            {
                this.sensitivityPropertyInitialValue = this.sensitivitySettingProperty.Value;
                base.InitializeInitialValues();
            }
        }

        /// <summary>
        /// Does nothing until initial values have been recorded, so the zero default of the stored
        /// value is never applied.
        /// </summary>
        public void ResetValues()
        {
            if (IsDefaultValueSet)
            {
                this.SensitivitySetting.Value = SensitivityInitialValue;
            }
        }

        /// <summary>
        /// The argument must be a non-null SensitivitySettings, or the cast gives null and the
        /// field access throws. After this, both objects hold the same property instance, so a
        /// change through one shows in the other.
        /// </summary>
        public override void CopyFrom(RcdCurveSettings rcdCurveSettings)
        {
            base.CopyFrom(rcdCurveSettings);

            SensitivitySettings sensitivitySettings = rcdCurveSettings as SensitivitySettings;
            this.sensitivitySettingProperty = sensitivitySettings.sensitivitySettingProperty;
        }
    }
}
