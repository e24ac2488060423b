using System;
using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
	/// <summary>
	/// Base class for electronic trip units: thresholds come from the selected module of each
	/// fragment and are scaled by Rating.
	/// </summary>
	[Serializable]
	public abstract class ElectronicProtectionFunction : ProtectionFunction<ElectronicFragment>
	{
		#region Constructors

		protected ElectronicProtectionFunction()
		{ }

		#endregion

		#region Properties

		protected ElectronicTrippingCurve TrippingCurve
		{
			get { return (ElectronicTrippingCurve)base.TrippingCurve; }
			set { base.TrippingCurve = value; }
		}

		#endregion

		#region Methods

		protected override void Subscribe(Parameter parameter)
		{
			parameter.Changed += UpdateAfterParameterChanging;
		}

		void UpdateAfterParameterChanging(object sender, ParameterEventArgs e)
		{
			UpdateAfterParameterChanging();
		}

		public override void Subscribe()
		{
			foreach (Parameter parameter in TrippingCurve.ParameterCollection)
			{
				Subscribe(parameter);
			}

			// Only modules present now are subscribed; a module added later gets no handler.
			foreach (ElectronicFragment electronicFragment in TrippingCurve.FragmentCollection)
			{
				// A fragment change, such as a module switch, rebuilds the settings but does not
				// recompute thresholds.
				electronicFragment.Changed += new EventHandler<EventArgs>(fragment_Changed);

				for (int j = 0; j < electronicFragment.ModuleCollection.Count; j++)
				{
					FragmentModule module = electronicFragment.ModuleCollection[j];
					for (int i = 0; i < module.ParameterCollection.Count; i++)
					{
						Parameter parameter = module.ParameterCollection[i];
						Subscribe(parameter);
					}
				}
			}
		}

		void fragment_Changed(object sender, EventArgs e)
		{
			BuilCurveSettingsFromFragments();
		}

		protected virtual void BuilCurveSettingsFromFragments()
		{
			ElectronicFragment longFragment = TrippingCurve.LongFragment;

			if (longFragment != null && longFragment.ModuleCollection.Count >= 1)
			{
				// The setting shares the fragment's module collection itself, not a copy.
				TrippingCurve.ProtectionFunctionSetting.ThermalSettings.FragmentModuleCollection = longFragment.ModuleCollection;
				TrippingCurve.ProtectionFunctionSetting.ThermalSettings.SelectedModuleIndex.Value = longFragment.SelectedModuleIndexValue;
			}
			else
			{
				TrippingCurve.ProtectionFunctionSetting.ThermalSettings.FragmentModuleCollection = new ObservableCollection<FragmentModule>();
				// -1 marks no selected module when the stage is missing or has no modules.
				TrippingCurve.ProtectionFunctionSetting.ThermalSettings.SelectedModuleIndex.Value = -1;
			}

			DoubleCollectionElectricalProperty longThreshold = TrippingCurve.ProtectionFunctionSetting.ThermalSettings.ILongThreshold;
			int longThresholdValueCount = TrippingCurve.ProtectionFunctionSetting.ThermalSettings.ILongThresholdPropertyParameterValues.Count;
			DoubleCollectionElectricalProperty longDelay = TrippingCurve.ProtectionFunctionSetting.ThermalSettings.TLongDelay;
			int longDelayValueCount = TrippingCurve.ProtectionFunctionSetting.ThermalSettings.TLongDelayPropertyParameterValues.Count;
			BooleanElectricalProperty longFragmentIsInhibited = TrippingCurve.ProtectionFunctionSetting.ThermalSettings.IsInhibited;

			UpdateFragmentInhibitionSettings(longFragment, longFragmentIsInhibited, longThreshold, longDelay, longThresholdValueCount, longDelayValueCount);

			ElectronicFragment shortFragment = TrippingCurve.ShortFragment;

			if (shortFragment != null && shortFragment.ModuleCollection.Count >= 1)
			{
				TrippingCurve.ProtectionFunctionSetting.MagneticSettings.FragmentModuleCollection = shortFragment.ModuleCollection;
				TrippingCurve.ProtectionFunctionSetting.MagneticSettings.SelectedModuleIndex.Value = shortFragment.SelectedModuleIndexValue;
			}
			else
			{
				TrippingCurve.ProtectionFunctionSetting.MagneticSettings.FragmentModuleCollection = new ObservableCollection<FragmentModule>();
				TrippingCurve.ProtectionFunctionSetting.MagneticSettings.SelectedModuleIndex.Value = -1;
			}

			DoubleCollectionElectricalProperty shortThreshold = TrippingCurve.ProtectionFunctionSetting.MagneticSettings.IShortThreshold;
			int shortThresholdValueCount = TrippingCurve.ProtectionFunctionSetting.MagneticSettings.IShortThresholdPropertyParameterValues.Count;
			DoubleCollectionElectricalProperty shortDelay = TrippingCurve.ProtectionFunctionSetting.MagneticSettings.TShortDelay;
			int shortDelayValueCount = TrippingCurve.ProtectionFunctionSetting.MagneticSettings.TShortDelayPropertyParameterValues.Count;
			BooleanElectricalProperty shortFragmentIsInhibited = TrippingCurve.ProtectionFunctionSetting.MagneticSettings.IsInhibited;

			UpdateFragmentInhibitionSettings(shortFragment, shortFragmentIsInhibited, shortThreshold, shortDelay, shortThresholdValueCount, shortDelayValueCount);

			ElectronicFragment instantaneousFragment = TrippingCurve.InstantenousFragment;

			if (instantaneousFragment != null && instantaneousFragment.ModuleCollection.Count >= 1)
			{
				TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.FragmentModuleCollection = instantaneousFragment.ModuleCollection;
				TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.SelectedModuleIndex.Value = instantaneousFragment.SelectedModuleIndexValue;
			}
			else
			{
				TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.FragmentModuleCollection = new ObservableCollection<FragmentModule>();
				TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.SelectedModuleIndex.Value = -1;
			}

			DoubleCollectionElectricalProperty instantaneousThreshold = TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.IInstantaneousThreshold;
			int instantaneousThresholdValueCount = TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.IInstantaneousThresholdPropertyParameterValues.Count;
			DoubleCollectionElectricalProperty instantaneousDelay = TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.TInstantaneousDelay;
			int instantaneousDelayValueCount = TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.TInstantaneousDelayPropertyParameterValues.Count;
			BooleanElectricalProperty instantaneousFragmentIsInhibited = TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.IsInhibited;

			UpdateFragmentInhibitionSettings(instantaneousFragment, instantaneousFragmentIsInhibited, instantaneousThreshold, instantaneousDelay, instantaneousThresholdValueCount, instantaneousDelayValueCount);
		}

		protected virtual void UpdateFirstFragmentAfterParameterChanging()
		{
			if (TrippingCurve.LongFragment != null)
			{
				Parameter k0Parameter = TrippingCurve.LongFragment.Module.ParameterCollection[ParameterSymbol.K0];

				if (k0Parameter == null)
				{
					// A module-level K0 overrides the curve-level K0; with neither, the threshold
					// is K times Rating.
					k0Parameter = TrippingCurve.ParameterCollection[ParameterSymbol.K0];
				}

				Parameter kParameter = TrippingCurve.LongFragment.Module.ParameterCollection[ParameterSymbol.K];
				double value;

				if (k0Parameter != null)
				{
					// Example: K0 0.8, K 0.9, rating 100 gives a threshold of 72.
					value = k0Parameter.Value * kParameter.Value * Rating;

				}
				else
				{
					value = kParameter.Value * Rating;
				}

				TrippingCurve.LongFragment.VerticalAsymptote = value;

				Parameter kasvParameter = TrippingCurve.LongFragment.Module.ParameterCollection[ParameterSymbol.Kasv];

				if (kasvParameter != null)
				{
					// Kasv and Kash only widen or shrink the asymptotes; the threshold keeps the
					// unscaled value.
					TrippingCurve.LongFragment.VerticalAsymptote *= kasvParameter.Value;
				}

				TrippingCurve.LongFragment.HorizontalAsymptote = value;

				Parameter kashParameter = TrippingCurve.LongFragment.Module.ParameterCollection[ParameterSymbol.Kash];

				if (kashParameter != null)
				{
					TrippingCurve.LongFragment.HorizontalAsymptote *= kashParameter.Value;
				}

				Parameter temporizationParameter = TrippingCurve.LongFragment.Module.ParameterCollection[ParameterSymbol.T];

				TrippingCurve.LongFragment.Temporization = temporizationParameter.Value;

				TrippingCurve.LongFragment.Threshold = value;
			}
		}

		protected virtual void UpdateSecondFragmentAfterParameterChanging()
		{
			if (TrippingCurve.ShortFragment != null)
			{
				Parameter k0Parameter = TrippingCurve.ShortFragment.Module.ParameterCollection[ParameterSymbol.K0];

				if (k0Parameter == null)
				{
					k0Parameter = TrippingCurve.ParameterCollection[ParameterSymbol.K0];
				}

				Parameter temporizationParameter = TrippingCurve.ShortFragment.Module.ParameterCollection[ParameterSymbol.T];
				Parameter kasvParameter = TrippingCurve.ShortFragment.Module.ParameterCollection[ParameterSymbol.Kasv];
				Parameter kashParameter = TrippingCurve.ShortFragment.Module.ParameterCollection[ParameterSymbol.Kash];
				double threshold = Double.NaN;

				if (TrippingCurve.LongFragment != null)
				{
					// The short threshold is based on the long threshold when present, otherwise
					// on the rating.
					threshold = TrippingCurve.LongFragment.Threshold;
				}
				else
				{
					threshold = Rating;
				}

				// K multiplies the threshold only when there is no instantaneous stage; otherwise
				// the threshold is the base times K0.
				if (TrippingCurve.InstantenousFragment == null)
				{
					Parameter kParameter = TrippingCurve.ShortFragment.Module.ParameterCollection[ParameterSymbol.K];
					threshold *= kParameter.Value;
				}

				if (k0Parameter != null)
				{
					threshold *= k0Parameter.Value;
				}

				// Kasv and Kash are read without a null check, so the module must provide both.
				TrippingCurve.ShortFragment.VerticalAsymptote = kasvParameter.Value * threshold;
				TrippingCurve.ShortFragment.HorizontalAsymptote = kashParameter.Value * threshold;
				TrippingCurve.ShortFragment.Threshold = threshold;
				TrippingCurve.ShortFragment.Temporization = temporizationParameter.Value;
			}
		}

		protected virtual void UpdateThrirdFragmentAfterParameterChanging()
		{
			if (TrippingCurve.InstantenousFragment != null)
			{
				Parameter k0Parameter = TrippingCurve.InstantenousFragment.Module.ParameterCollection[ParameterSymbol.K0];

				if (k0Parameter == null)
				{
					k0Parameter = TrippingCurve.ParameterCollection[ParameterSymbol.K0];
				}

				Parameter kParameter = TrippingCurve.InstantenousFragment.Module.ParameterCollection[ParameterSymbol.K];
				Parameter temporizationParameter = TrippingCurve.InstantenousFragment.Module.ParameterCollection[ParameterSymbol.T];
				Parameter kasvParameter = TrippingCurve.InstantenousFragment.Module.ParameterCollection[ParameterSymbol.Kasv];
				double threshold = kParameter.Value * Rating;

				if (k0Parameter != null)
				{
					threshold *= k0Parameter.Value;
				}

				if (kasvParameter != null)
				{
					TrippingCurve.InstantenousFragment.VerticalAsymptote = kasvParameter.Value * threshold;
				}
				else
				{
					TrippingCurve.InstantenousFragment.VerticalAsymptote = threshold;
				}

				// The horizontal asymptote always equals the vertical one for this stage.
				TrippingCurve.InstantenousFragment.HorizontalAsymptote = TrippingCurve.InstantenousFragment.VerticalAsymptote;
				TrippingCurve.InstantenousFragment.Threshold = threshold;
				TrippingCurve.InstantenousFragment.Temporization = temporizationParameter.Value;
			}
		}

		protected abstract void UpdateAfterParameterChanging();
		protected abstract void BuilCurveSettingsFromParameters();

		/// <summary>
		/// Updates only the applicability of settings; a null fragment leaves everything untouched.
		/// </summary>
		static void UpdateFragmentInhibitionSettings(IFragment fragment, BooleanElectricalProperty fragmentIsInhibited, DoubleCollectionElectricalProperty iThreshold, DoubleCollectionElectricalProperty tDelay, int iThresholdValueCount, int tDelayValueCount)
		{
			if (fragment != null)
			{
				if (fragment.CanBeInhibited)
				{
					fragmentIsInhibited.IsApplicable = true;
					fragmentIsInhibited.Value = fragment.IsInhibited;

					if (fragment.IsInhibited)
					{
						// An inhibited stage hides its threshold and delay settings.
						iThreshold.IsApplicable = false;
						tDelay.IsApplicable = false;
					}
					else
					{
						// A setting is shown only when it has at least one selectable value.
						iThreshold.IsApplicable = iThresholdValueCount > 0;
						tDelay.IsApplicable = tDelayValueCount > 0;
					}
				}
				else
				{
					// When the stage cannot be inhibited, the threshold and delay applicability
					// are left unchanged.
					fragmentIsInhibited.IsApplicable = false;
					fragmentIsInhibited.Value = false;
				}
			}
		}

		#endregion
	}
}
