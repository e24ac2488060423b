using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// Modelisation of a switch.
    /// </summary>
    /// <remarks>For more informations see documentation of <see cref="NetInterconnectionSwitch"/>.</remarks>
    [Serializable]
    public class NetSwitch : NetInterconnectionSwitch, ISwitchCoordinated, ISizingResultManagedByController
    {

        /// <summary>
        /// Kept only so that older serialized projects can still be read; it is consumed by the
        /// compatibility method below.
        /// </summary>
        [Obsolete]
        private IBoxComponent boxComponentProperty;

        [Obsolete]
        private ISwitchCoordinator parentSwitchCoordinator;

        [Obsolete]
        private ISwitchCoordinator rootSwitchCoordinator;

        /// <summary>
        /// Passes the obsolete fields, which are still filled when an older project file is
        /// deserialized, to the base migration routine. These fields must keep their names and
        /// types for such files to load.
        /// </summary>
        public void ModifyForKernelProjectDevVersion0X2Compatibity()
        {
            ModifyForKernelProjectDevVersion0X1Compatibity(boxComponentProperty, isClosedProperty, parentSwitchCoordinator, rootSwitchCoordinator);
        }
		
		#region IsClosed property
        /// <summary>
        /// Ferme nt la liaison correspondant au composant ?
        /// </summary>
        [Obsolete]
        [SuppressMessage("Microsoft.Performance", "CA1805:DoNotInitializeUnnecessarily", Justification = "Needed for compatibility with existing Kernel.ProStudy.")]
        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "System.GC.SuppressFinalize", Justification = "Needed for compatibility with existing Kernel.ProStudy.")]
        private ExploitationModeComponentDictionary<bool> isClosedProperty = new ExploitationModeComponentDictionary<bool>();
        #endregion
        #region RcdWishes

        /// <summary>
        /// Starts with empty wishes so RcdWishes is not null before any RCD sizing has been
        /// applied.
        /// </summary>
        private RcdSolutionWishes _rcdWishes = new RcdSolutionWishes();

        #endregion RcdWishes
        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="NetSwitch"/> class.
        /// </summary>
        /// <param name="electricalComponentItem"/>
        /// <param name="block">The block containing the switch.</param>
        public NetSwitch(Switch electricalComponentItem, FunctionalBlock block)
            : base(electricalComponentItem, block, ElectricalNetworkComponentTypeEnumeration.NetSwitch)
        {
        }
        #endregion constructor

        #region linked electrical component

        /// <summary>
        /// Gets or sets the electrical network component.
        /// </summary>
        /// <exception cref="ArgumentNullException">In order to preserve referential association integrity, null parameter is prohibited for setting.</exception>
        public new Switch ElectricalComponent
        {
            // Yields null when the base component is not a Switch.
            get { return base.ElectricalComponent as Switch; }
            set { base.ElectricalComponent = value; }
        }
        #endregion


        /// <summary>
        /// A switch uses the circuit-breaker exploitation component for each exploitation mode.
        /// </summary>
        protected override ExploitationElectricalNetworkComponent CreateExploitationElectricalNetworkComponent(Guid exploitationModeId)
        {
            return new ExploitationNetCircuitBreaker(this, exploitationModeId);
        }
        
        /// <summary>
        /// Enables the manual choice on the display result, because the solution controller manages
        /// this switch's sizing result.
        /// </summary>
        protected override DisplayResult CreateDisplayResult()
        {
            var switchDisplayResult = DisplayResultFactory.Instance.CreateSwitchDisplayResult();

            switchDisplayResult.IsManualOrAlternateChoiceManaged = true;
            switchDisplayResult.IsManualChoiceEnabled = true;
            return switchDisplayResult;
        }
        #region ISizingResultManagedByController Members

        /// <summary>
        /// Is the sizing result managed by the solution controller ?
        /// </summary>
        public bool ISizingResultManagedByController
        {
            // Always true, so the solution controller is the one that supplies sizing results
            // through UpdateNetComponentSizingResult.
            get { return true; }
        }
        /// <summary>
        /// Updates the sizing result.
        /// </summary>
        /// <param name="theSizingResult">The sizing result.</param>
        public void UpdateNetComponentSizingResult(ComponentSizingResult theSizingResult)
        {
            // The result is stored before it is applied, so the component is updated from the same
            // solution that SizingResult now exposes. A null argument fails at the next line,
            // after the field is already overwritten.
            SizingResult = theSizingResult;
            SizingResult.CurrentSolution.UpdateComponentWithSolution(ElectricalComponent);

        }
        #endregion
        #region IHasRcdResult Members

        /// <summary>
        /// Gets or sets the RCD result.
        /// </summary>
        /// <value>The rcd result.</value>
        public override RcdSolutionWishes RcdWishes { get { return _rcdWishes; } set { _rcdWishes = value; } }

        #endregion IHasRcdResult Members
        /// <summary>
        /// Records the characteristics of the current residual-current device as wishes for
        /// re-sizing. Nothing changes when there is no RCD sizing result or it has no current
        /// solution, so earlier wishes stay in place.
        /// </summary>
        public override void UpdateRcdWishes()
        {
            // RCD Sizing result
            if ((RcdSizingResult != null) && (RcdSizingResult.CurrentSolution != null))
            {
                // Every wish is copied from this single solution, so the new wishes always
                // describe one consistent device.
                var currentRcdSolution = RcdSizingResult.CurrentSolution;
                RcdWishes = new RcdSolutionWishes
                                {
                                    Implementation = currentRcdSolution.Implementation.ToString(),
                                    Class = currentRcdSolution.Class.ToString(),
                                    Designation = currentRcdSolution.Designation,
                                    Rating = currentRcdSolution.Rating.ToString(CultureInfo.CurrentUICulture),
                                    PolesCount = currentRcdSolution.PolesCount.ToString(CultureInfo.CurrentUICulture),
                                    SensivityMode = currentRcdSolution.SensitivityMode.ToString(),
                                    Sensivities = currentRcdSolution.SensitivitiesAsString,
                                    TempoMode = currentRcdSolution.TempoMode.ToString(),
                                    Tempos = currentRcdSolution.Tempos
                                };
            }
        }
        /// <summary>
        /// Rebuilds the device wishes from the current switch solution so a later re-sizing can
        /// reselect the same device. When the current solution is absent or not a SwitchSolution,
        /// the previous wishes are kept unchanged. The wishes object is replaced, not edited, so no
        /// field from an earlier choice survives.
        /// </summary>
        public override void UpdateSolutionWishes()
        {
            // Device sizing result
            SwitchSolution switchSolution = CurrentSolution as SwitchSolution;
            if (switchSolution != null)
            {
                // Values are stored as strings formatted with the current UI culture, so a decimal
                // rating such as 2.5 is written "2,5" under a French culture. Code that parses
                // them back must use that same culture.
                SolutionWishes = new SwitchSolutionWishes();
                ((SwitchSolutionWishes)SolutionWishes).Range = switchSolution.Range;
                ((SwitchSolutionWishes)SolutionWishes).Designation = switchSolution.Designation;
                ((SwitchSolutionWishes)SolutionWishes).Rating = switchSolution.Rating.ToString(CultureInfo.CurrentUICulture);
                ((SwitchSolutionWishes)SolutionWishes).InterruptedPolesCount = switchSolution.InterruptedPoles.ToString(CultureInfo.CurrentUICulture);
                ((SwitchSolutionWishes)SolutionWishes).IsWithdrawable = switchSolution.IsWithdrawable.ToString(CultureInfo.CurrentUICulture);
                ((SwitchSolutionWishes)SolutionWishes).IsBreakingVisible = switchSolution.IsBreakingVisible.ToString(CultureInfo.CurrentUICulture);
                ((SwitchSolutionWishes)SolutionWishes).HasRemoteOpening = switchSolution.HasRemoteOpening.ToString(CultureInfo.CurrentUICulture);
                ((SwitchSolutionWishes)SolutionWishes).HasMotorMechanism = switchSolution.HasMotorMechanism.ToString(CultureInfo.CurrentUICulture);
                ((SwitchSolutionWishes)SolutionWishes).Icm = switchSolution.Icm.ToString(CultureInfo.CurrentUICulture);
                ((SwitchSolutionWishes)SolutionWishes).Icw = switchSolution.Icw.ToString(CultureInfo.CurrentUICulture);
                ((SwitchSolutionWishes)SolutionWishes).IcwBreakingTime = switchSolution.IcwBreakingTime.ToString(CultureInfo.CurrentUICulture);
            }
        }
    }
}
