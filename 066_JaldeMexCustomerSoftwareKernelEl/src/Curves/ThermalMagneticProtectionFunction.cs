using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Properties;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Base for thermal-magnetic protection functions whose curve is a
    /// ThermalMagneticTrippingCurve; instantaneous settings are reported as NaN.
    /// </summary>
    [Serializable]
    public abstract class ThermalMagneticProtectionFunction : ProtectionFunction<ThermalMagneticFragment>, IDeserializationCallback
    {
        #region Constructors

        #region Protected constructors

        protected ThermalMagneticProtectionFunction()
            : base()
        {
        }

        #endregion

        #endregion

        #region Public properties

        /// <summary>
        /// The cast throws if the base curve is any other TrippingCurve type.
        /// </summary>
        protected ThermalMagneticTrippingCurve TrippingCurve
        {
            get
            {
                return (ThermalMagneticTrippingCurve)base.TrippingCurve;
            }
            set
            {
                base.TrippingCurve = value;
            }
        }
        public override double I1Value
        {
            get
            {
                if (TrippingCurve.LongFragment != null)
                {
                    return TrippingCurve.LongFragment.Threshold;
                }
                else
                {
                    return double.NaN;
                }
            }
        }

        public override double I3Value
        {
            get { return double.NaN; }
        }

        public override double I3MinValue
        {
            get { return double.NaN; }
        }

        public override double I3MaxValue
        {
            get { return double.NaN; }
        }

        /// <summary>
        /// Delay read at I1 scaled by KT on the averaged band.
        /// </summary>
        public override double T1Value
        {
            get
            {
                return this.TrippingCurve.GetTimeDelay(I1Value * KT);
            }
        }

        /// <summary>
        /// Throws if the curve has no short fragment.
        /// </summary>
        public override double T2Value
        {
            get
            {
                return TrippingCurve.ShortFragment.LowHorizontalAsymptote;
            }
        }

        public override double T3Value
        {
            get { return double.NaN; }
        }

        #region Build

        protected abstract void BuilCurveSettingsFromParameters();

        #endregion
        #endregion

        #region Subscribe/unsubscribe methods

        /// <summary>
        /// Subscribes to every parameter of every fragment; every fragment is assumed to be a
        /// ThermalMagneticFragment.
        /// </summary>
        public override void Subscribe()
        {
            for (int fragmentIndex = 0; fragmentIndex < TrippingCurve.FragmentCollection.Count; fragmentIndex++)
            {
                ThermalMagneticFragment fragment = (ThermalMagneticFragment)TrippingCurve.FragmentCollection[fragmentIndex];
                for (int parameterIndex = 0; parameterIndex < fragment.ParameterCollection.Count; parameterIndex++)
                {
                    Parameter parameter = fragment.ParameterCollection[parameterIndex];
                    Subscribe(parameter);
                }
            }
        }

        #endregion

        #region Serialization

        public override void OnDeserialization(object sender)
        {
            base.OnDeserialization(sender);
        }

        #endregion
    }
}
