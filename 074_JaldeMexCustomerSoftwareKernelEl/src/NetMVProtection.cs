using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes;
using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// Network node for a medium-voltage protection device; voltage crosses it only in modes where
    /// its breaker state is closed.
    /// </summary>
    [Serializable]
    public class NetMVProtection : Interconnection, IInterconnection, IExploitationModeSwitchComponent, IIdentifiable, IHasSelectivity, ISizingResultManagedByController, IHasResult
    {
        SwitchCoordinator parentSwitchCoordinator;

		public NetMVProtection(MVProtection electricalComponentItem, FunctionalBlock block) :
            base(electricalComponentItem, block, ElectricalNetworkComponentTypeEnumeration.NetMVProtection)
		{}


		#region Properties

		public new MVProtection ElectricalComponent
		{
			get { return base.ElectricalComponent as MVProtection; }
			set { base.ElectricalComponent = value; }
		}

		#endregion

		#region Methods
		/// <summary>
		/// Each operating mode gets a circuit-breaker state, which is what gives this device an
		/// open/closed flag per mode.
		/// </summary>
		protected override ExploitationElectricalNetworkComponent CreateExploitationElectricalNetworkComponent(Guid exploitationModeId)
		{
			return new ExploitationNetCircuitBreaker(this, exploitationModeId);
		}

		protected override DisplayResult CreateDisplayResult()
		{
			MVProtectionDisplayResult displayResult = DisplayResultFactory.Instance.CreateMVProtectionDisplayResult();
			// The display manages a manual-or-alternate choice, but manual choice stays disabled,
			// so only the alternate choice can be offered.
			displayResult.IsManualOrAlternateChoiceManaged = true;
			displayResult.IsManualChoiceEnabled = false;

			return displayResult;
		}

        protected override List<Terminal> DoPropagateVoltageDefined(Guid theExploitationModeId, Terminal theTerminal)
        {
            // Propagate only if the switch is closed
            List<Terminal> terminalsToPropagateVoltageOn = new List<Terminal>();
            // The as-cast and the dictionary lookup assume every mode id has an
            // ExploitationNetCircuitBreaker entry with IsClosed set; a missing entry or a null
            // IsClosed throws instead of being treated as open.
            if ((ExploitationElectricalComponentDictionary[theExploitationModeId] as ExploitationNetCircuitBreaker).IsClosed.Value)
            {
                // When open, the empty list is returned, so no terminal beyond this device
                // receives voltage in that mode.
                terminalsToPropagateVoltageOn = base.DoPropagateVoltageDefined(theExploitationModeId, theTerminal);
            }

            // return the list of terminals where voltage has been propagated
            return terminalsToPropagateVoltageOn;
        }

		#endregion

        /// <summary>
        /// Rebuilds the wishes from scratch on every call; if the current solution is not an
        /// MVProtectionSolution, the existing SolutionWishes are left as they are.
        /// </summary>
        public override void UpdateSolutionWishes()
        {
            MVProtectionSolution mvProtectionSolution = CurrentSolution as MVProtectionSolution;
            if (mvProtectionSolution != null)
            {
                //Instantiate the MV protection solution wishes
                SolutionWishes = new MVProtectionSolutionWishes();
                // Cast this instance to a MVProtectionSolutionWishes, to shorten the line of code.
                MVProtectionSolutionWishes mvProtectionSolutionWish = SolutionWishes as MVProtectionSolutionWishes;

                // Affect all the property of the MVProtectionSolution in the corresponding property of the MVProtectionSolutionWishes.
                mvProtectionSolutionWish.AssignedVoltage = mvProtectionSolution.AssignedVoltage;
                mvProtectionSolutionWish.BddId = mvProtectionSolution.BddId;
                // The curve lock comes from the sizing result, not the solution, so a lock set by
                // the user survives resizing.
                mvProtectionSolutionWish.CurveLocked = SizingResult.CurveLocked;
                mvProtectionSolutionWish.DesignVoltage = mvProtectionSolution.DesignVoltage;
                mvProtectionSolutionWish.FuseType = mvProtectionSolution.FuseType;
                mvProtectionSolutionWish.ProtectedTransformerPower = mvProtectionSolution.ProtectedTransformerPower;
                mvProtectionSolutionWish.Range = mvProtectionSolution.Range;
                mvProtectionSolutionWish.Rating = mvProtectionSolution.Rating;
                mvProtectionSolutionWish.VIPRelayMaxRating = mvProtectionSolution.VIPRelayMaxRating;
                mvProtectionSolutionWish.VIPRelayMinRating = mvProtectionSolution.VIPRelayMinRating;
                // The ratings collection is assigned as is, with no copy made here.
                mvProtectionSolutionWish.VIPRelayRatings = mvProtectionSolution.VIPRelayRatings;

                //Check if the activated Relay curve exists, and if the MVRelayProtectionFunctionSetting is not null. Create the MVProtectionSettings in this case
                if (mvProtectionSolution.RelayCurve != null && mvProtectionSolution.RelayCurve.MVRelayProtectionFunctionSetting != null)
                {
                    // Settings stay null when there is no relay curve or no protection function
                    // setting, so readers must handle a wish without settings.
                    mvProtectionSolutionWish.MVProtectionSettings = new MVProtectionFunctionWishes();

                    mvProtectionSolutionWish.MVProtectionSettings.FragmentSettings = new List<SerializableFragmentSetting>();

                    // Order matters: the list holds the first through fourth fragments at indexes
                    // 0 to 3.
                    mvProtectionSolutionWish.MVProtectionSettings.FragmentSettings.Add(CreateFragmentSetting(mvProtectionSolution.RelayCurve.MVRelayProtectionFunctionSetting.FirstFragmentSettings));
                    mvProtectionSolutionWish.MVProtectionSettings.FragmentSettings.Add(CreateFragmentSetting(mvProtectionSolution.RelayCurve.MVRelayProtectionFunctionSetting.SecondFragmentSettings));
                    mvProtectionSolutionWish.MVProtectionSettings.FragmentSettings.Add(CreateFragmentSetting(mvProtectionSolution.RelayCurve.MVRelayProtectionFunctionSetting.ThirdFragmentSettings));
                    mvProtectionSolutionWish.MVProtectionSettings.FragmentSettings.Add(CreateFragmentSetting(mvProtectionSolution.RelayCurve.MVRelayProtectionFunctionSetting.FourthFragmentSettings));

                }
            }
        }

        public SwitchCoordinator ParentSwitchCoordinator
        {
            get { return parentSwitchCoordinator; }
            set { parentSwitchCoordinator = value; }
        }


        /// <summary>
        /// Always true: the sizing result of this device is handled by a controller.
        /// </summary>
        public bool ISizingResultManagedByController
        {
            get { return true; }
        }

        /// <summary>
        /// Yields null if the base sizing result is not an MVProtectionSizingResult;
        /// UpdateSolutionWishes reads CurveLocked from it without a check.
        /// </summary>
        public new MVProtectionSizingResult SizingResult
        {
            get{ return base.SizingResult as MVProtectionSizingResult; }
            set { base.SizingResult = value; }
        }

        /// <summary>
        /// Overrides the base factory so that SizingResult always casts to the MV protection type.
        /// </summary>
        public override ComponentSizingResult CreateNewSizingResult()
        {
            return new MVProtectionSizingResult();
        }

        protected override void ClearDisplayResult()
        {
            base.ClearDisplayResult();
        }

        /// <summary>
        /// Writes kept settings back on one fragment of the relay curve (the reverse of
        /// CreateFragmentSetting).
        /// </summary>
        public static void RestoreMVFragmentSetting(CurveSettings curveSettings, SerializableFragmentSetting fragmentSetting)
        {
            MVRelayCurveFragmentSettings fragmentSettings = (MVRelayCurveFragmentSettings)curveSettings;
            fragmentSettings.SelectedModuleIndex.Value = fragmentSetting.SelectedModuleIndex;
            fragmentSettings.IsInhibited.Value = fragmentSetting.IsInhibited;
            fragmentSettings.NewRating = fragmentSetting.NewRating;
            fragmentSettings.ILongThresholdInitialValue = fragmentSetting.ILongThresholdInitialValue;
            fragmentSettings.ILongThreshold.Value = fragmentSetting.ILongThreshold;
            fragmentSettings.TLongDelayInitialValue = fragmentSetting.TLongDelayInitialValue;
            fragmentSettings.TLongDelay.Value = fragmentSetting.TLongDelay;
        }

        /// <summary>
        /// Keeps the settings of one fragment of the relay curve in a serializable form.
        /// </summary>
        private static SerializableFragmentSetting CreateFragmentSetting(CurveSettings curveSettings)
        {
            MVRelayCurveFragmentSettings fragmentSettings = (MVRelayCurveFragmentSettings)curveSettings;
            return new SerializableFragmentSetting
            {
                ILongThreshold = fragmentSettings.ILongThreshold.Value,
                ILongThresholdInitialValue = fragmentSettings.ILongThresholdInitialValue,
                TLongDelay = fragmentSettings.TLongDelay.Value,
                TLongDelayInitialValue = fragmentSettings.TLongDelayInitialValue,
                NewRating = fragmentSettings.NewRating,
                IsInhibited = fragmentSettings.IsInhibited.Value,
                SelectedModuleIndex = fragmentSettings.SelectedModuleIndex.Value
            };
        }
    }
}
