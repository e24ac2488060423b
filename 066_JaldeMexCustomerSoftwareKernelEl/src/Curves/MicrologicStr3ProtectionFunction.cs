using System;
using Logger = JaldeMex.CustomerSoftware.Kernel.Logging.Logger;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Electronic trip unit with long-delay, short-delay and instantaneous modules.
    /// </summary>
    [Serializable]
    public abstract class MicrologicStr3ProtectionFunction : MicrologicStrProtectionFunction
    {
        protected MicrologicStr3ProtectionFunction()
        {
        }

        public override void Initialize()
        {
            Logger.Indent();
            UpdateAfterParameterChanging();
            Logger.Unindent();
        }

        /// <summary>
        /// Order matters: the second fragment depends on the first threshold. Warnings stay off
        /// until all three fragments are consistent.
        /// </summary>
        protected override void UpdateAfterParameterChanging()
        {
            Logger.Indent();
            var warnOnChanged = TrippingCurve.WarnOnChanged;
            TrippingCurve.WarnOnChanged = false;

            UpdateFirstFragmentAfterParameterChanging();
            UpdateSecondFragmentAfterParameterChanging();
            UpdateThrirdFragmentAfterParameterChanging();

            TrippingCurve.WarnOnChanged = warnOnChanged;
            TrippingCurve.Warn();
            Logger.Unindent();

            BuilCurveSettingsFromParameters();
        }

        /// <summary>
        /// Unlike the two-module class, this does not check for null fragments before use.
        /// </summary>
        protected override void BuilCurveSettingsFromParameters()
        {
            ElectronicFragment module1_Fragment = TrippingCurve.LongFragment;
            ElectronicFragment module2_Fragment = TrippingCurve.ShortFragment;
            ElectronicFragment module3_Fragment = TrippingCurve.InstantenousFragment;

            IrMicrologicRelToRating(TrippingCurve, module1_Fragment, Rating);
            TrAbsSimple(TrippingCurve, module1_Fragment);

            // The short threshold is derived from the long threshold, so the long fragment must be
            // processed first.
            ImMicrologicRelToI1(TrippingCurve, module2_Fragment, module1_Fragment.Threshold);
            TmAbsSimple(TrippingCurve, module2_Fragment);

            IiMicrologicRelToRating(TrippingCurve, module3_Fragment, Rating);
            TInstAbsSimple(TrippingCurve, module3_Fragment);

            BuilCurveSettingsFromFragments();
        }
    }
}
