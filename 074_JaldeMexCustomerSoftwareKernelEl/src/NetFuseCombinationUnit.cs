using System;
using System.ComponentModel;
using System.Globalization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
	/// <summary>
	/// Fuse-switch unit in the network model. The sizing result is set by the controller rather
	/// than computed by this component.
	/// </summary>
	[Serializable]
	public class NetFuseCombinationUnit : NetInterconnectionSwitch, IExploitationModeSwitchComponent, ISizingResultManagedByController, IHasSelectivity
	{
		private RcdSolutionWishes rcdWishes = new RcdSolutionWishes();

		public NetFuseCombinationUnit(FuseCombinationUnit electricalComponentItem, FunctionalBlock block)
			: base(electricalComponentItem, block, ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit)
		{
			// Polarity is a user choice only inside an interconnection block; elsewhere it is not
			// applicable.
			UpdateCoherenceMode();
			electricalComponentItem.Ir.PropertyChanged += Ir_PropertyChanged;
		}

		private void UpdateCoherenceMode()
		{
			if (OwnerFunctionalBlock is InterconnectionBlock)
			{
				ElectricalComponent.Polarity.IsApplicable = true;
				ElectricalComponent.Polarity.InputMode = InputMode.UserChoice;
				ElectricalComponent.Polarity.IsAutomaticallyLockedBySetDisplayValue = true;
			}
			else
			{
				ElectricalComponent.Polarity.IsApplicable = false;
			}
		}

		/// <summary>
		/// Only a change of the Ir value recomputes power demand; other notifications from Ir, such
		/// as applicability or lock changes, are ignored. Each exploitation mode is updated and
		/// then propagated to its terminals, in that order, so the terminals receive the new
		/// demand.
		/// </summary>
		void Ir_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName != "Value")
				return;

			foreach (var pair in ExploitationElectricalComponentDictionary)
			{
				pair.Value.UpdatePowerDemand(true);
				PropagateComponentPowerToInputAndOutputTerminals(pair.Value.ExploitationModeId, pair.Value);
			}
		}

		public new FuseCombinationUnit ElectricalComponent
		{
			get { return base.ElectricalComponent as FuseCombinationUnit; }
			set { base.ElectricalComponent = value; }
		}

		/// <summary>
		/// Each exploitation mode gets a circuit-breaker exploitation component; the removal path
		/// relies on this type.
		/// </summary>
		protected override ExploitationElectricalNetworkComponent CreateExploitationElectricalNetworkComponent(Guid exploitationModeId)
		{
			return new ExploitationNetCircuitBreaker(this, exploitationModeId);
		}

		#region ISizingResultManagedByController Members

		public new FuseCombinationUnitSizingResult SizingResult
		{
			get { return base.SizingResult as FuseCombinationUnitSizingResult; }
			set { base.SizingResult = value; }
		}

		public override ComponentSizingResult CreateNewSizingResult()
		{
			return new FuseCombinationUnitSizingResult();
		}

		public bool ISizingResultManagedByController
		{
			get { return true; }
		}

		/// <summary>
		/// The controller supplies the result; the cast throws if it is not a
		/// FuseCombinationUnitSizingResult, and a null current solution would fail on the next
		/// line.
		/// </summary>
		public void UpdateNetComponentSizingResult(ComponentSizingResult theSizingResult)
		{
			SizingResult = (FuseCombinationUnitSizingResult)theSizingResult;
			SizingResult.CurrentSolution.UpdateComponentWithSolution(ElectricalComponent);
		}
		#endregion

		protected override DisplayResult CreateDisplayResult()
		{
			var toReturn = DisplayResultFactory.Instance.CreateFuseCombinationUnitDisplayResult();
			toReturn.IsManualChoiceEnabled = true;
			toReturn.IsManualOrAlternateChoiceManaged = true;

			// In a fuse surge-arrester block the manual choice is disabled while alternate choice
			// stays managed.
			if (OwnerFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.FuseSurgeArresterBlockType)
			{
				toReturn.IsManualChoiceEnabled = false;
				toReturn.IsManualOrAlternateChoiceManaged = true;
			}

			return toReturn;
		}

		/// <summary>
		/// Motor protection is allowed only when the owner block is a motor load block. The cast
		/// result is not checked, so a component that is not Switchgear would throw
		/// NullReferenceException.
		/// </summary>
		public void ModifyForKernelProjectDevVersion0X24Compatibity()
		{
			Switchgear switchgear = ElectricalComponent;
			if (OwnerFunctionalBlock is MotorLoadBlock)
			{
				switchgear.CanHaveMotorProtection = true;
			}
			else
			{
				switchgear.CanHaveMotorProtection = false;
			}
		}
		/// <summary>
		/// The phase sizing current follows the maximum phase current across exploitation modes
		/// unless the user has locked it.
		/// </summary>
		public override void UpdateExploitationModeReliantProperties()
		{
			if (!ElectricalComponent.ISizePhaseUser.IsLocked)
			{
				ElectricalComponent.ISizePhaseUser.Value = MaximumPhaseCurrent;
			}


		}

		#region UpdateSolutionWishes

		public override void UpdateSolutionWishes()
		{
			FuseCombinationUnitSolution curSolution = CurrentSolution as FuseCombinationUnitSolution;
			if (curSolution != null)
			{
				// Second result order list is tied to the presence of a fuse carrier, so both
				// flags always match.
				SolutionWishes = new FuseSolutionWishes
				{
					HasFuseCarrier = curSolution.HasFuseCarrier,
					HasNeutralFuse = curSolution.HasNeutralFuse,
					HasSecondResultOrderList = curSolution.HasFuseCarrier,
					FuseTechnology = curSolution.FuseTechnology.ToString(),
					FuseType = curSolution.FuseType.ToString(),
					FuseSize = curSolution.FuseSize,
					PhaseRating = curSolution.PhaseRating,
					NeutralRating = curSolution.NeutralRating,
					BreakingCapacity = curSolution.PhaseBreakingCapacity.ToString(CultureInfo.CurrentCulture),
				};

				if (curSolution.HasFuseCarrier)
				{
					(SolutionWishes as FuseSolutionWishes).FuseCarrierId = curSolution.FuseCarrierId;
					(SolutionWishes as FuseSolutionWishes).FuseCarrierRange = curSolution.FuseCarrierRange;
					(SolutionWishes as FuseSolutionWishes).FuseCarrierDesignation = curSolution.FuseCarrierDesignation;
					(SolutionWishes as FuseSolutionWishes).FuseCarrierPolarity = curSolution.FuseCarrierPolarity.ToString();
				}

				// Only the first tripping curve is copied, and only when the curve (none when the
				// fuses have no curve) and all three setting groups exist; otherwise the wishes
				// keep no protection settings.
				if (curSolution.SwitchProtectionCurve != null &&
					curSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting != null &&
					curSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings != null &&
					curSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings != null &&
					curSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings != null)
				{
					(SolutionWishes as FuseSolutionWishes).ProtectionSettings = new ProtectionFunctionWishes()
					{IsInhibitedPropertyThermal = curSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.IsInhibited.Value, SelectedModuleIndexPropertyThermal = curSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.SelectedModuleIndex.Value,ILongThresholdProperty = curSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.ILongThreshold.Value,ILongThresholdPropertyInitialValue = curSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.ILongThresholdInitialValue,TLongDelayProperty = curSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.TLongDelay.Value,TLongDelayPropertyInitialValue = curSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.TLongDelayInitialValue,IsInhibitedPropertyMagnetic = curSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.IsInhibited.Value,SelectedModuleIndexPropertyMagnetic = curSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.SelectedModuleIndex.Value,I2TProperty = curSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.I2T.Value,I2TPropertyInitialValue = curSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.I2TInitialValue,IShortThresholdProperty = curSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.IShortThreshold.Value,IShortThresholdPropertyInitialValue = curSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.IShortThresholdInitialValue,TShortDelayProperty = curSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.TShortDelay.Value,TShortDelayPropertyInitialValue = curSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.TShortDelayInitialValue,IsInhibitedPropertyInstant = curSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings.IsInhibited.Value,SelectedModuleIndexPropertyInstant = curSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings.SelectedModuleIndex.Value,IInstantaneousThresholdPropertyInitialValue = curSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings.IInstantaneousThresholdInitialValue,IInstantaneousThresholdProperty = curSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings.IInstantaneousThreshold.Value,TInstantaneousDelayProperty = curSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings.TInstantaneousDelay.Value,TInstantaneousDelayPropertyInitialValue = curSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings.TInstantaneousDelayInitialValue};
				}
			}
		}

		public override RcdSolutionWishes RcdWishes
		{
			get { return rcdWishes; }
			set { rcdWishes = value; }
		}

		/// <summary>
		/// Wishes are rebuilt only when an RCD result with a current solution exists; otherwise the
		/// previous wishes, possibly null after protection removal, are left as they are.
		/// </summary>
		public override void UpdateRcdWishes()
		{
			if (RcdSizingResult != null && RcdSizingResult.CurrentSolution != null)
			{
				RcdSolution currentSolution = RcdSizingResult.CurrentSolution;
				RcdWishes = new RcdSolutionWishes
											{
												Implementation = currentSolution.Implementation.ToString(),
												Class = currentSolution.Class.ToString(),
												Designation = currentSolution.Designation,
												Rating = currentSolution.Rating.ToString(CultureInfo.CurrentUICulture),
												PolesCount = currentSolution.PolesCount.ToString(CultureInfo.CurrentUICulture),
												SensivityMode = currentSolution.SensitivityMode.ToString(),
												Sensivities = currentSolution.SensitivitiesAsString,
												TempoMode = currentSolution.TempoMode.ToString(),
												Tempos = currentSolution.Tempos,
												CurveLocked = RcdSizingResult.CurveLocked,
												RcdFunctionSetting = currentSolution.RcdCurve.RcdFunctionSetting,
											};
			}
		}
		#endregion

		#region Migration
		/// <summary>
		/// Migration path for projects saved before this version: the constructor does not run on
		/// deserialization, so coherence mode and the Ir subscription are set up again here.
		/// </summary>
		public void ModifyForKernelProjectDevVersion0X32Compatibity()
		{
			UpdateCoherenceMode();
			// Calling this twice on the same instance would subscribe the handler twice and
			// recompute power demand twice per rating change.
			ElectricalComponent.Ir.PropertyChanged += Ir_PropertyChanged; 
		}

		/// <summary>
		/// Called when protection is removed: clears sizing and RCD results with their wishes,
		/// drops the current solution and marks protection-related properties as not applicable,
		/// including discrimination on every exploitation mode.
		/// </summary>
		public override void NoProtectionComponentPropertySet()
		{
			DisplayedResult.IsManualChoiceEnabled = false;
			if (SizingResult != null)
			{
				SizingResult.Clear();
			}

			SolutionWishes = null;
			if (RcdSizingResult != null)
			{
				RcdSizingResult.Clear();
			}

			RcdWishes = null;

			FuseCombinationUnitDisplayResult displayRes = DisplayedResult as FuseCombinationUnitDisplayResult;
			if (displayRes != null)
			{
				displayRes.FuseCarrierDesignation.IsApplicable = false;
				displayRes.FuseTypeTechnology.IsApplicable = false;
				displayRes.Polarity.IsApplicable = false;
				displayRes.PhaseRating.IsApplicable = false;
			}

			CurrentSolution = null;
			ElectricalComponent.Polarity.IsApplicable = false;
			// HasRcd is forced to false before being made not applicable, so no RCD stays selected
			// on a unit without protection.
			ElectricalComponent.HasRcd.Value = false;
			ElectricalComponent.HasRcd.IsApplicable = false;
			DisplayedResult.IsManualChoiceEnabled = false;
			ElectricalComponent.FuseTechnology.IsApplicable = false;
			ElectricalComponent.TypeOf.IsApplicable = false;
			ElectricalComponent.IsFuseSizedAlone.IsApplicable = false;

			Kernel.ElectricalEquipment.InternationalIec.FuseCombinationUnit FCU = ElectricalComponent as Kernel.ElectricalEquipment.InternationalIec.FuseCombinationUnit;
			if (FCU != null)
			{
				FCU.GlobalWantOverloadProtection.IsApplicable = false;
			}

			// The cast in the foreach assumes every exploitation entry is an
			// ExploitationNetCircuitBreaker, which holds while
			// CreateExploitationElectricalNetworkComponent is the only producer; any other type
			// would throw InvalidCastException here.
			foreach (ExploitationNetCircuitBreaker toUpdate in ExploitationElectricalComponentDictionary.Values)
			{
				toUpdate.Discrimination.IsApplicable = false;
				toUpdate.RcdDiscrimination.IsApplicable = false;
			}
		}

		/// <summary>
		/// Reverses NoProtectionComponentPropertySet for the flags only; the cleared sizing
		/// results, wishes and current solution are not restored here. IsWithdrawable is switched
		/// on here although the removal path never switches it off, and
		/// GlobalWantOverloadProtection stays not applicable in both paths.
		/// </summary>
		public override void NoProtectionComponentPropertyReSet()
		{
			DisplayedResult.IsManualChoiceEnabled = true;
			FuseCombinationUnitDisplayResult displayRes = DisplayedResult as FuseCombinationUnitDisplayResult;
			if (displayRes != null)
			{
				displayRes.FuseCarrierDesignation.IsApplicable = true;
				displayRes.FuseTypeTechnology.IsApplicable = true;
				displayRes.Polarity.IsApplicable = true;
				displayRes.PhaseRating.IsApplicable = true;
			}
			UpdateCoherenceMode();
			ElectricalComponent.HasRcd.IsApplicable = true;

			DisplayedResult.IsManualChoiceEnabled = true;
			ElectricalComponent.FuseTechnology.IsApplicable = true;
			ElectricalComponent.TypeOf.IsApplicable = true;
			ElectricalComponent.IsFuseSizedAlone.IsApplicable = true;
			ElectricalComponent.IsWithdrawable.IsApplicable = true;

			Kernel.ElectricalEquipment.InternationalIec.FuseCombinationUnit FCU = ElectricalComponent as Kernel.ElectricalEquipment.InternationalIec.FuseCombinationUnit;
			if (FCU != null)
			{
				FCU.GlobalWantOverloadProtection.IsApplicable = false;
			}
		}
		#endregion Migration
	}
}
