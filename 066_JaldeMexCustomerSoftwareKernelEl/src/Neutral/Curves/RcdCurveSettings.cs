using System;
using System.Runtime.Serialization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.Curves
{
    /// <summary>
    /// Base for one group of settings. It tracks whether initial values have been recorded and
    /// keeps the owner curve.
    /// </summary>
    [Serializable]
    public abstract class RcdCurveSettings : IHasElectricalProperty, IDeserializationCallback
    {
        /// <summary>
        /// Once true, this is never reset to false by InitializeInitialValues. Only CopyFrom can
        /// clear it.
        /// </summary>
        private bool isDefaultValueSet;
        private IHasRcdCurves ownerCurve;
        private bool isTestValueMustBeDoneInEachPropertyDuringCoherenceCheck;

        /// <summary>
        /// Initializes a new instance of the <see cref="RcdCurveSettings"/> class.
        /// </summary>
        protected RcdCurveSettings(IHasRcdCurves ownerCurve)
        {
            this.ownerCurve = ownerCurve;
        }

        public bool IsDefaultValueSet
        {
            get { return isDefaultValueSet; }
        }

        /// <summary>
        /// Return the specific protection Curves IHasElectricalProperty.HasElectricalProperty
        /// </summary>
        public bool HasElectricalProperty
        {
            get { return true; }
        }


        /// <summary>
        /// Return true if the tests must be repaeated in each ElectricalProperty.<br />
        /// It is meaningful in a Check() to detect if a test is obsolete.
        /// Use it in a IHasElectricalProperty.Check()
        /// </summary>
        public bool IsTestValueMustBeDoneInEachPropertyDuringCoherenceCheck
        {
            get { return isTestValueMustBeDoneInEachPropertyDuringCoherenceCheck; }
            set { isTestValueMustBeDoneInEachPropertyDuringCoherenceCheck = value; }
        }

        public IHasRcdCurves OwnerCurve
        {
            get { return ownerCurve; }
        }

        public void CleanAllEvents()
        {
            ElectricalPropertyHelper.CleanAllEvents(this);
        }

        /// <summary>
        /// Apply the Assembly resources lost during deserialization
        /// </summary>
        /// <param name="sender">The sender.</param>
        public virtual void OnDeserialization(object sender)
        {
        }

        /// <summary>
        /// Derived classes store their initial values before calling this, and only while the flag
        /// is still false.
        /// </summary>
        public virtual void InitializeInitialValues()
        {
            if (!this.isDefaultValueSet)
            {
                this.isDefaultValueSet = true;
            }
        }

        /// <summary>
        /// Only the flag is copied here. Derived classes copy their own properties.
        /// </summary>
        public virtual void CopyFrom(RcdCurveSettings rcdCurveSettings)
        {
            this.isDefaultValueSet = rcdCurveSettings.isDefaultValueSet;
        }
    }
}
