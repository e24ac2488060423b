using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.Curves
{
    /// <summary>
    /// Time-delay and break-time settings of the function, each with the value recorded as its
    /// initial value.
    /// </summary>
    [Serializable]
    public class TempoSettings : RcdCurveSettings
    {
        private double tempoPropertyInitialValue;
        private double breakTimePropertyInitialValue;

        private DoubleCollectionElectricalProperty tempoSettingProperty;
        private DoubleCollectionElectricalProperty breakTimeSettingProperty;

        public TempoSettings(
            IHasRcdCurves ownerCurve)
            : base(ownerCurve)
        {
            this.BuildProperties();
        }

        private void BuildProperties()
        {
            AbstractAssemblyResources resources = ElectricalEquipmentResources.Instance;
            this.breakTimeSettingProperty = new DoubleCollectionElectricalProperty(resources, "CRV.RCD.ATT.BreakTimeSetting", this.GetType(), this, "BreakTimeSetting");
            this.tempoSettingProperty = new DoubleCollectionElectricalProperty(resources, "CRV.RCD.ATT.TempoSetting", this.GetType(), this, "TempoSetting");
        }

        public override void OnDeserialization(object sender)
        {
            this.breakTimeSettingProperty.AssemblyResources = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities.ElectricalEquipmentResources.Instance;
            this.tempoSettingProperty.AssemblyResources = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities.ElectricalEquipmentResources.Instance;
        }

        public DoubleCollectionElectricalProperty BreakTimeSetting
        {
            get
            {
                return this.breakTimeSettingProperty;
            }
        }
        public DoubleCollectionElectricalProperty TempoSetting
        {
            get
            {
                return this.tempoSettingProperty;
            }
        }

        public double TempoInitialValue
        {
            get
            {
                return this.tempoPropertyInitialValue;
            }
            set
            {
                this.tempoPropertyInitialValue = value;
            }
        }
        /// <summary>
        /// This has no setter, unlike TempoInitialValue. It is set only by InitializeInitialValues.
        /// </summary>
        public double BreakTimeInitialValue
        {
            get
            {
                return this.breakTimePropertyInitialValue;
            }
        }


        /// <summary>
        /// The argument must be a non-null TempoSettings, or the cast gives null and the field
        /// access throws. Both property instances are shared with the source and not cloned. The
        /// initial values are not copied, although the flag is copied from the source.
        /// </summary>
        public override void CopyFrom(RcdCurveSettings rcdCurveSettings)
        {
            base.CopyFrom(rcdCurveSettings);

            TempoSettings tempoSettings = rcdCurveSettings as TempoSettings;
            this.breakTimeSettingProperty = tempoSettings.breakTimeSettingProperty;
            this.tempoSettingProperty = tempoSettings.tempoSettingProperty;


        }

        /// <summary>
        /// Both values are captured together, only on the first call.
        /// </summary>
        public override void InitializeInitialValues()
        {
            if (!this.IsDefaultValueSet)
            {
                this.tempoPropertyInitialValue = this.tempoSettingProperty.Value;
                this.breakTimePropertyInitialValue = this.breakTimeSettingProperty.Value;
                base.InitializeInitialValues();
            }
        }

        /// <summary>
        /// Does nothing until initial values have been recorded. The tempo value is restored before
        /// the break-time value.
        /// </summary>
        public void ResetValues()
        {
            if (IsDefaultValueSet)
            {
                this.TempoSetting.Value = this.TempoInitialValue;
                this.BreakTimeSetting.Value = this.BreakTimeInitialValue;

            }
        }


    }
}
