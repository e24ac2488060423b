using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
	/// <summary>
	/// Curve protection function whose stage thresholds and delays are computed straight from the
	/// fragment parameters, and which then refreshes the settings shown to users.
	/// </summary>
	[Serializable]
	public class ArgosProtectionFunction : ProtectionFunction<ArgosFragment>
	{
		#region Constructor

		public ArgosProtectionFunction()
		{ }

		#endregion

		#region Properties

		protected ArgosTrippingCurve TrippingCurve
		{
			get { return (ArgosTrippingCurve)base.TrippingCurve; }
		}

		public override double I1Value
		{
			get
			{
				if (TrippingCurve.LongFragment != null)
				{
					return TrippingCurve.LongFragment.Threshold;
				}

				return Double.NaN;
			}
		}

		/// <summary>
		/// Lowest reachable long-delay threshold, from the first value of each multiplier. Example:
		/// rating 100, K0 first 0.4, K first 0.9 gives 36. K0 is optional; K must exist or this
		/// throws.
		/// </summary>
		public override double I1MinValue
		{
			get
			{
				if (TrippingCurve.LongFragment != null)
				{
					double value = Rating;

					Parameter k0Parameter = TrippingCurve.LongFragment.ParameterCollection[ParameterSymbol.K0];

					if (k0Parameter != null)
					{
						value *= k0Parameter.FirstValue;
					}

					Parameter kParameter = TrippingCurve.LongFragment.ParameterCollection[ParameterSymbol.K];
					value *= kParameter.FirstValue;

					return value;
				}

				return Double.NaN;
			}
		}

		/// <summary>
		/// Highest reachable long-delay threshold, from the last value of each multiplier. Example:
		/// rating 100, K0 last 1, K last 1 gives 100.
		/// </summary>
		public override double I1MaxValue
		{
			get
			{
				if (TrippingCurve.LongFragment != null)
				{
					double value = Rating;

					Parameter k0Parameter = TrippingCurve.LongFragment.ParameterCollection[ParameterSymbol.K0];

					if (k0Parameter != null)
					{
						value *= k0Parameter.LastValue;
					}

					Parameter kParameter = TrippingCurve.LongFragment.ParameterCollection[ParameterSymbol.K];
					value *= kParameter.LastValue;

					return value;
				}

				return Double.NaN;
			}
		}

		public override double I2Value
		{
			get
			{
				if (TrippingCurve.ShortFragment != null)
				{
					return TrippingCurve.ShortFragment.Threshold;
				}

				return Double.NaN;
			}
		}

		public override double I2MinValue
		{
			get { return Double.NaN; }
		}

		public override double I2MaxValue
		{
			get { return Double.NaN; }
		}

		public override double T1Value
		{
			get
			{
				if (TrippingCurve.LongFragment != null)
				{
					return TrippingCurve.LongFragment.Temporization;
				}

				return Double.NaN;
			}
		}

		public override double T2Value
		{
			get
			{
				if (TrippingCurve.ShortFragment != null)
				{
					return TrippingCurve.ShortFragment.Temporization;
				}

				return Double.NaN;
			}
		}

		public override double I3Value
		{
			get
			{
				if (TrippingCurve.InstantenousFragment != null)
				{
					return TrippingCurve.InstantenousFragment.Threshold;
				}

				return Double.NaN;
			}
		}

		public override double I3MinValue
		{
			get { return Double.NaN; }
		}

		public override double I3MaxValue
		{
			get { return Double.NaN; }
		}

		public override double T3Value
		{
			get
			{
				if (TrippingCurve.InstantenousFragment != null)
				{
					return TrippingCurve.InstantenousFragment.Temporization;
				}

				return Double.NaN;
			}
		}
		#endregion

		#region Methods

		public override void Initialize()
		{
			Logger.Indent();
			UpdateAfterParameterChanging();
			Logger.Unindent();
		}

		protected override void Subscribe(Parameter parameter)
		{
			parameter.Changed += UpdateAfterParameterChanging;
		}

		void UpdateAfterParameterChanging(object sender, ParameterEventArgs e)
		{
			UpdateAfterParameterChanging();
		}
		void fragment_I2tModeChanged(object sender, EventArgs e)
		{
			UpdateAfterParameterChanging();
		}
		/// <summary>
		/// Every curve and fragment parameter, including both I2t-mode collections, triggers a full
		/// recompute, so a parameter of either mode stays in sync when the mode flips.
		/// </summary>
		public override void Subscribe()
		{
			foreach (Parameter parameter in TrippingCurve.ParameterCollection)
			{
				Subscribe(parameter);
			}

			for (int i = 0; i < TrippingCurve.FragmentCollection.Count; i++)
			{
				ArgosFragment _fragment = (ArgosFragment)TrippingCurve.FragmentCollection[i];

				_fragment.I2tModeChanged += new EventHandler<EventArgs>(fragment_I2tModeChanged);

				foreach (Parameter parameter in _fragment.ParameterCollection)
				{
					Subscribe(parameter);
				}

				foreach (Parameter parameter2 in _fragment.I2tOnParameterCollection)
				{
					Subscribe(parameter2);
				}
				foreach (Parameter parameter2 in _fragment.I2tOffParameterCollection)
				{
					Subscribe(parameter2);
				}
			}
		}

		/// <summary>
		/// Fragments are computed in long, short, instantaneous order because each later threshold
		/// reads the threshold of the earlier one.
		/// </summary>
		protected void UpdateAfterParameterChanging()
		{
			Logger.Indent();

			bool warnOnChanged = TrippingCurve.WarnOnChanged;

			// Warnings are muted while several values change at once, then restored and raised a
			// single time after the last one.
			TrippingCurve.WarnOnChanged = false;

			double threshold;
			Parameter k0Parameter, kParameter, temporizationParameter;

			ArgosFragment fragment = null;
			ArgosFragment fragment2 = null;

			if (TrippingCurve.LongFragment != null)
			{
				fragment = TrippingCurve.LongFragment as ArgosFragment;
				k0Parameter = fragment.ParameterCollection[ParameterSymbol.K0];
				kParameter = fragment.ParameterCollection[ParameterSymbol.K];
				if (k0Parameter != null)
				{
					// The long threshold is the rating scaled by K0 and K, as in the min and max
					// values. Example: rating 100, K0 0.8 and K 0.9 give 72.
					threshold = Rating * k0Parameter.Value * kParameter.Value;
				}
				else
				{
					threshold = Rating * kParameter.Value;
				}
				fragment.VerticalAsymptote = threshold;
				fragment.HorizontalAsymptote = threshold;

				temporizationParameter = fragment.ParameterCollection[ParameterSymbol.T];
				fragment.Temporization = temporizationParameter.Value;

				fragment.Threshold = threshold;
			}

			if (TrippingCurve.ShortFragment != null)
			{
				fragment2 = TrippingCurve.ShortFragment as ArgosFragment;
				kParameter = fragment2.ParameterCollection[ParameterSymbol.K];

				if (fragment != null)
				{
					// The short threshold is relative to the long threshold when one exists,
					// otherwise to the rating. Example: long 72, K 10 gives 720.
					threshold = fragment.Threshold * kParameter.Value;
				}
				else
				{
					threshold = Rating * kParameter.Value;
				}

				fragment2.VerticalAsymptote = threshold;
				fragment2.HorizontalAsymptote = threshold;

				temporizationParameter = fragment2.ParameterCollection[ParameterSymbol.T];
				fragment2.Temporization = temporizationParameter.Value;

				fragment2.Threshold = threshold;
			}

			if (TrippingCurve.InstantenousFragment != null)
			{
				ArgosFragment fragment1 = TrippingCurve.InstantenousFragment as ArgosFragment;
				kParameter = fragment1.ParameterCollection[ParameterSymbol.K];
				
				// K is read as a multiple of the rating when it is below the short threshold;
				// otherwise it is taken as is. Example: K 5, short threshold 720 gives 5 times
				// Rating.
				if (fragment2 != null && kParameter.Value < fragment2.Threshold)
				{
					threshold = kParameter.Value * Rating;
				}
				else
				{
					threshold = kParameter.Value;
				}

				fragment1.VerticalAsymptote = threshold;
				fragment1.HorizontalAsymptote = threshold;

				temporizationParameter = fragment1.ParameterCollection[ParameterSymbol.T];
				fragment1.Temporization = temporizationParameter.Value;

				fragment1.Threshold = threshold;
			}

			TrippingCurve.WarnOnChanged = warnOnChanged;

			TrippingCurve.Warn();

			Logger.Unindent();

			// Settings are rebuilt after the logger is unindented and warnings are restored, so
			// they see the final fragment values.
			BuilCurveSettingsFromParameters();
		}
		protected void BuilCurveSettingsFromParameters()
		{
			ArgosFragment longFragment = TrippingCurve.LongFragment as ArgosFragment;

			if (longFragment != null)
			{
				IrArgosSimple(TrippingCurve, longFragment);
				TrAbsSimple(TrippingCurve, longFragment);
			}
			else
			{
				// A missing long stage clears the thermal settings; -1 is passed as the marker for
				// no value.
				TrippingCurve.ProtectionFunctionSetting.ThermalSettings.UpdateILongThreshold(null, -1);
				TrippingCurve.ProtectionFunctionSetting.ThermalSettings.UpdateTLongDelay(null, -1);
			}

			ArgosFragment shortFragment = TrippingCurve.ShortFragment as ArgosFragment;


			if (shortFragment != null)
			{
				ImArgosRelToRating(TrippingCurve, shortFragment, longFragment, Rating);
				TmAbsSimple(TrippingCurve, shortFragment);
			}
			else
			{
				TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateIShortThreshold(null, -1);
				TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateTShortDelay(null, -1);
			}

			ArgosFragment instantaneousFragment = TrippingCurve.InstantenousFragment as ArgosFragment;

			// With no instantaneous stage, its settings are left as they were, unlike the long and
			// short stages, which are cleared.
			if (instantaneousFragment != null)
			{
				IiArgosRelToRatingOrNot(TrippingCurve, instantaneousFragment, shortFragment, Rating);
				TInstAbsSimple(TrippingCurve, instantaneousFragment);
			}
		}

		#endregion
	}
}
