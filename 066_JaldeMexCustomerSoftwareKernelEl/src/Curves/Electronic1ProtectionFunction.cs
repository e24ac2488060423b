using System;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
	[Serializable]
	public class Electronic1ProtectionFunction : MicrologicStrProtectionFunction
	{
		#region Constructors

		public Electronic1ProtectionFunction()
		{ }
		#endregion


		#region Methods

		public override void Initialize()
		{
			Logger.Indent();
			UpdateAfterParameterChanging();
			Logger.Unindent();
		}

		/// <summary>
		/// Same order as the base: long, short, then instantaneous, with warnings muted until all
		/// three are updated.
		/// </summary>
		protected override void UpdateAfterParameterChanging()
		{
			Logger.Indent();

			bool warnOnChanged = TrippingCurve.WarnOnChanged;

			TrippingCurve.WarnOnChanged = false;

			// First Fragment
			if (TrippingCurve.LongFragment != null)
			{
				UpdateFirstFragmentAfterParameterChanging();
			}
			// Second Fragment

			if (TrippingCurve.ShortFragment != null)
			{
				UpdateSecondFragmentAfterParameterChanging();
			}

			// Third Fragment
			if (TrippingCurve.InstantenousFragment != null)
			{
				UpdateThrirdFragmentAfterParameterChanging();
			}

			TrippingCurve.WarnOnChanged = warnOnChanged;

			TrippingCurve.Warn();

			Logger.Unindent();

			// Runs last so the settings are built from the freshly computed thresholds.
			BuilCurveSettingsFromParameters();

		}

		#endregion
	}
}
