using System;
using Logger = JaldeMex.CustomerSoftware.Kernel.Logging.Logger;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Exceptions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Electronic trip unit with a long-delay and a short-delay module.
    /// </summary>
    [Serializable]
    public abstract class MicrologicStr2ProtectionFunction : MicrologicStrProtectionFunction
    {
        protected MicrologicStr2ProtectionFunction()
        {
        }

        /// <summary>
        /// Initial build uses the same path as a parameter change.
        /// </summary>
        public override void Initialize()
        {
            Logger.Indent();
            UpdateAfterParameterChanging();
            Logger.Unindent();
        }

        protected override void UpdateAfterParameterChanging()
        {
            Logger.Indent();
            // Saves the caller's warning flag so both fragments are updated without intermediate
            // warnings, then restores it and warns once.
            var warnOnChanged = TrippingCurve.WarnOnChanged;
            TrippingCurve.WarnOnChanged = false;

            UpdateFirstFragmentAfterParameterChanging();
            UpdateSecondFragmentAfterParameterChanging();

            TrippingCurve.WarnOnChanged = warnOnChanged;
            TrippingCurve.Warn();
            Logger.Unindent();

            BuilCurveSettingsFromParameters();
        }

        /// <summary>
        /// Both fragments are required; a missing one raises CurveDataNotFoundException naming the
        /// curve.
        /// </summary>
        protected override void BuilCurveSettingsFromParameters()
        {
            ElectronicFragment module1_Fragment = TrippingCurve.LongFragment;
            ElectronicFragment module2_Fragment = TrippingCurve.ShortFragment;

            if (module1_Fragment == null  || module2_Fragment ==null)
            {
                throw new CurveDataNotFoundException(TrippingCurve.ToString());
            }

            IrMicrologicRelToRating(TrippingCurve, module1_Fragment, Rating);
            TrAbsSimple(TrippingCurve, module1_Fragment);

            // I2 is relative to I1, so the long threshold must be set first.
            ImMicrologicRelToI1(TrippingCurve, module2_Fragment, module1_Fragment.Threshold);
            TmAbsSimple(TrippingCurve, module2_Fragment);

            TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.UpdateIInstantaneousThreshold(null, -1);
            TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.UpdateTInstantaneousDelay(null, -1);
        }
    }
}
