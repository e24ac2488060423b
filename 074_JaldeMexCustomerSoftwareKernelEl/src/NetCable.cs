using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.VoltageDrop;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// LV cable implementation of NetComponent.
    /// </summary>
    [Serializable]
    public class NetCable : Interconnection, ICauseVoltageDrop, ISizingResultManagedByController, IHasResult, IIsInCoupling
    {

        #region ICoupling implementation
        /// <summary>
        /// Parents coupling.
        /// </summary>
        private ICoupling parentCoupling = null;
        #endregion ICoupling implementation

        #region ctor
        /// <summary>
        /// Constructor for NetCable.
        /// </summary>
        /// <param name="electricalComponentItem">Cable object.</param>
        /// <param name="block">Functional block that contains this component.</param>
        public NetCable(ElectricalEquipment.Cable electricalComponentItem, FunctionalBlock block)
            : base(electricalComponentItem, block, ElectricalNetworkComponentTypeEnumeration.NetCable)
        {}
        #endregion ctor

        #region CurrentSector
        /// <summary>
        /// Gets or sets the current solution.
        /// </summary>
        /// <value>The current solution.</value>
        public new CableSolution CurrentSolution
        {
            // This is a direct cast, so a non-cable solution in the base property throws. A null
            // solution passes through as null.
            get { return (CableSolution)base.CurrentSolution; }
            set { base.CurrentSolution = value; }
        }
        #endregion CurrentSector

        #region ElectricalComponent
        /// <summary>
        /// Gets or sets the electrical component.
        /// </summary>
        /// <value>The electrical component.</value>
        public new Cable ElectricalComponent
        {
            // Returns null when the base component is not a Cable. Many members here dereference
            // it without a check.
            get { return base.ElectricalComponent as Cable; }
            set { base.ElectricalComponent = value; }
        }
        #endregion ElectricalComponent

        #region CreateDisplayResult
        /// <summary>
        /// Creates the display result.
        /// </summary>
        protected override DisplayResult CreateDisplayResult()
        {
            DisplayResult result = DisplayResultFactory.Instance.CreateCableDisplayResult();

            // In a direct link the cable keeps alternate choice handling but disables manual
            // choice. It also marks the names and the Iz values as not applicable.
            if (IsDirectLink)
            {
                result.IsManualOrAlternateChoiceManaged = true;
                result.IsManualChoiceEnabled = false;
                CableDisplayResult res = result as CableDisplayResult;
                if (res != null)
                {
                    res.IncomeName.IsApplicable = false;
                    res.OutcomeName.IsApplicable = false;
                    res.Iz.IsApplicable = false;
                    res.PhaseRealIz.IsApplicable = false;
                }
            }
            else
            {
                result.IsManualOrAlternateChoiceManaged = true;
                result.IsManualChoiceEnabled = true;
            }

            return result;
        }

        /// <summary>
        /// Returns a boolean indicating if this cable is on a Direct Link type.
        /// </summary>
        public bool IsDirectLink
        {
            get
            {
                // The choice is stored as a string, so it is compared with the enum name. A choice
                // of any other value, including empty, means the cable is not a direct link.
                if (ElectricalComponent.ComponentChangeChoice.Value == WiringSystemChoice.DirectLink.ToString() || ElectricalComponent.ComponentChangeChoice.Value == WiringSystemChoice.None.ToString())
                    return true;
                else
                    return false;
            }
        }
        #endregion CreateDisplayResult

        #region AddPE

        public void AddPE()
        {
            // No-op when there is no cable component.
            if (ElectricalComponent != null)
                ElectricalComponent.AddPE();
        }

        #endregion AddPE

        #region Remove PE
        public void RemovePE()
        {
            if (ElectricalComponent != null)
                ElectricalComponent.RemovePE();
        }
        #endregion Remove PE

        #region Clone
        /// <summary>
        /// Creates an exploitation component from this work or normal component.
        /// </summary>
        protected override ExploitationElectricalNetworkComponent CreateExploitationElectricalNetworkComponent(Guid exploitationModeId)
        {
            return new ExploitationNetCable(this, exploitationModeId);
        }
        #endregion Clone

        #region DoPropagateSEA

        /// <param name="theTerminal">The terminal where we start propagation.</param>
        /// <returns>The list of terminals where propagation has been done.</returns>
        /// <remarks>This method doesn't propagate SEA to its children, this shall be done in each component getting the SEA. Only the source component propagates to its children.</remarks>
        protected override List<Terminal> DoPropagateSEA(Terminal theTerminal)
        {
            // The arrangement is read before the base propagation because that call can overwrite
            // it. The before and after values together decide which way the conductor type lists
            // are swapped.
            string initialSystemEarthingArrangement = ElectricalComponent.SystemEarthingArrangement.Value;

            List<Terminal> propagatedTerminals = base.DoPropagateSEA(theTerminal);

            string newSystemEarthingArrangement = ElectricalComponent.SystemEarthingArrangement.Value;

            // Undoes the TNC swap when the arrangement moves away from TNC to a defined value on
            // an Opposite-polarity cable. A move to "Undefined" leaves the lists as they are, so a
            // later return to TNC does not swap a second time.
            if (initialSystemEarthingArrangement == "TNC" 
                && newSystemEarthingArrangement != "Undefined" 
                && newSystemEarthingArrangement != "TNC"
                && ElectricalComponent.PolarityAsEnum == PolarityEnumeration.Opposite)
            {
                this.ElectricalComponent.LiveConductorType.SwapLiveConductorTypeList(false);
                this.ElectricalComponent.PEConductorType.SwapPeConductorTypeList(false);
            }
            else if (newSystemEarthingArrangement == "TNC" && ElectricalComponent.PolarityAsEnum == PolarityEnumeration.Opposite)
            {
                this.ElectricalComponent.LiveConductorType.SwapLiveConductorTypeList(true);
                this.ElectricalComponent.PEConductorType.SwapPeConductorTypeList(true);
            }

            return propagatedTerminals;
        }
        #endregion DoPropagateSEA

        #region DoPropagatePolarity

        /// <param name="theTerminal">The terminal where we start propagation.</param>
        /// <returns>The list of terminals where propagation has been done.</returns>
        /// <remarks>This method does not propagate polarity to its children, this shall be done in each component getting the polarity. Only the source component propagates to its children.</remarks>
        protected override List<Terminal> DoPropagatePolarity(Terminal theTerminal)
        {
            // The polarity is read before the base propagation because that call can change it.
            // The swap decision compares the old and new values.
            PolarityEnumeration oldPolarity = this.ElectricalComponent.PolarityAsEnum;

            List<Terminal> propagatedTerminals = base.DoPropagatePolarity(theTerminal);

            PolarityEnumeration newPolarity = this.ElectricalComponent.PolarityAsEnum;

            // The forward swap is checked first and returns at once, so a cable that is Opposite
            // before and after under TNC is swapped with true and never reaches the reverse swap
            // below.
            if (newPolarity == PolarityEnumeration.Opposite
                && this.ElectricalComponent.SystemEarthingArrangement.Value == "TNC")
            {
                this.ElectricalComponent.LiveConductorType.SwapLiveConductorTypeList(true);
                this.ElectricalComponent.PEConductorType.SwapPeConductorTypeList(true);
                return propagatedTerminals;
            }

            // Reverse swap for a cable leaving Opposite polarity while staying TNC. A new polarity
            // of Undefined is skipped, like "Undefined" in the earthing propagation.
            if (oldPolarity == PolarityEnumeration.Opposite
                && newPolarity != PolarityEnumeration.Undefined
                && this.ElectricalComponent.SystemEarthingArrangement.Value == "TNC")
            {
                this.ElectricalComponent.LiveConductorType.SwapLiveConductorTypeList(false);
                this.ElectricalComponent.PEConductorType.SwapPeConductorTypeList(false);
            }

            return propagatedTerminals;
        }
        #endregion DoPropagatePolarity

        /// <summary>
        /// Gets or sets the sizing result.
        /// </summary>
        /// <value>The sizing result.</value>
        public new CableSizingResult SizingResult
        {
            get
            {
                return base.SizingResult as CableSizingResult;
            }
            set
            {
                base.SizingResult = value;
            }
        }

        /// <summary>
        /// Creates a new sizing result, 
        /// </summary>
        /// <returns>A new Sizing result. the real type of the sizing result is specifid by each type of net component.</returns>
        public override ComponentSizingResult CreateNewSizingResult()
        {
            return new CableSizingResult();
        }

        #region Release
        /// <remarks>The inherited Clear method should be called in Clear override.</remarks>
        protected override void ClearDisplayResult()
        {
            base.ClearDisplayResult();

            // Runs after the base clear so the component is also reset to its empty-solution
            // state.
            CableSolution.ClearComponentWithNullSolution(ElectricalComponent);
        }
        #endregion Release

        #region ISizingResultManagedByController implementation
        /// <summary>
        /// Indicates that this sizing result can be modified by the controller class.
        /// </summary>
        public bool ISizingResultManagedByController
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Initialize the net component sizing result.
        /// </summary>
        public void UpdateNetComponentSizingResult(ComponentSizingResult theSizingResult)
        {
            //net component sizing result reference l'extended equipment sizing resulr
            SizingResult = (CableSizingResult)theSizingResult;

            SizingResult.CurrentSolution.UpdateComponentWithSolution(ElectricalComponent);
            UpdateComponentPropertiesContainingSizingResult();
        }

        #endregion ISizingResultManagedByController implementation

        #region ICauseVoltageDrop implementation

        public VoltageDropValues CalculateVoltageDrop(Guid exploitationModeId, ImpedanceSet impedanceSet, params object[] voltageDropParameter)
        {
            // The impedance set must be a CableImpedanceSet, or the cast throws.
            CableImpedanceSet cableImpedanceSet = (CableImpedanceSet)impedanceSet;

            NetCableVoltageDropCalculator netCableVoltageDrop = new NetCableVoltageDropCalculator();
            // A new calculator is made per call, so no state is shared between exploitation modes.
            netCableVoltageDrop.Initialize(this, exploitationModeId, cableImpedanceSet.PhaseImpedance, cableImpedanceSet.NeutralImpedance);

            return netCableVoltageDrop.CalculateAllVoltageDrop();
        }

        #endregion ICauseVoltageDrop implementation

        #region ICoupling implementation

        /// <summary>
        /// An attribute that indicate that the net component is in coupling or not.
        /// </summary>
        public bool IsInCoupling
        {
            // Membership is derived only from ParentCoupling. Setting it directly always throws,
            // so callers must assign ParentCoupling instead.
            get { return (ParentCoupling != null); }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// The parent coupling of the NetCable.
        /// </summary>
        public ICoupling ParentCoupling
        {
            get
            {
                return parentCoupling;
            }
            set
            {
                parentCoupling = value;
            }
        }

        #endregion ICoupling implementation


        #region ModifyForKernelProjectDevVersion0x27Compatibity

        public void ModifyForKernelProjectDevVersion0X27Compatibity()
        {
            //Change the default polarity as SO for cable
            this.ElectricalComponent.DefaultConductorsPolarity = PolarityEnumeration.Normal;

            //Note : Specifc for KernelProjectDev version 0x27, for LVNetworkFeeder Change the cable's polarity as IO if the feeder is of Ternary
            //if the cable is connected to the LVNetworkFeeder of Ternary.
            SourceBlock sourceBlock = this.OwnerFunctionalBlock as SourceBlock;

            if (sourceBlock != null)
            {
                NetLvNetworkFeeder netLvNetworkFeeder = sourceBlock.SourceItem as NetLvNetworkFeeder;

                if (netLvNetworkFeeder != null)
                {
                    // This assumes the feeder's component is an LVNetworkFeeder. Any other type
                    // gives a null dereference here.
                    if ((netLvNetworkFeeder.ElectricalComponent as LVNetworkFeeder).TypeOf.Value == LvFeederTypeofSourceEnumeration.Ternary.ToString())
                    {
                        this.ElectricalComponent.DefaultConductorsPolarity = PolarityEnumeration.Inverse;
                    }
                }
            }
        }

        #endregion ModifyForKernelProjectDevVersion0x27Compatibity

        #region UpdateSolutionWishes

        /// <summary>
        /// Updates the solution wishes by using the current solution.
        /// </summary>
        /// <remarks>
        /// As the solution wishes is calculated when user take some actions, rather than when entering into the activity, 
        /// it's must be necessary to update the solution wished by using the current solution.
        /// This method is mainly called when the current solution is calculated completely, and then all the rest solution 
        /// wishes should be updated by this way.
        /// </remarks>
        public override void UpdateSolutionWishes()
        {
            CableSolution theCurrentSolution = CurrentSolution;
            if (theCurrentSolution != null)
            {
                // The wishes are rebuilt from scratch rather than patched, so values from older
                // wishes never survive. When there is no current solution, the existing wishes are
                // left untouched.
                this.SolutionWishes = new CableSolutionWishes();
                (this.SolutionWishes as CableSolutionWishes).HalfNeutral = theCurrentSolution.HalfNeutral;

                // A requested half neutral ratio forces HalfNeutral to true even when the current
                // solution has it false. A requested ratio never clears it.
                if (this.ElectricalComponent.NeutralPhaseCsaRequested != null)
                {
                    if (this.ElectricalComponent.NeutralPhaseCsaRequested.Value == NeutralPhaseRatioEnum.Half.ToString())
                        (this.SolutionWishes as CableSolutionWishes).HalfNeutral = true;
                }
                (this.SolutionWishes as CableSolutionWishes).NeutralConductorNumber = theCurrentSolution.NeutralConductorNumber;
                (this.SolutionWishes as CableSolutionWishes).NeutralConductorResult = theCurrentSolution.NeutralConductorResult;
                (this.SolutionWishes as CableSolutionWishes).PEConductorNumber = theCurrentSolution.PEConductorNumber;
                (this.SolutionWishes as CableSolutionWishes).PEConductorResult = theCurrentSolution.PEConductorResult;
                (this.SolutionWishes as CableSolutionWishes).PENConductorNumber = theCurrentSolution.PENConductorNumber;
                (this.SolutionWishes as CableSolutionWishes).PENConductorResult = theCurrentSolution.PENConductorResult;
                (this.SolutionWishes as CableSolutionWishes).PhaseConductorNumber = theCurrentSolution.PhaseConductorNumber;
                (this.SolutionWishes as CableSolutionWishes).PhaseConductorResult = theCurrentSolution.PhaseConductorResult;
                (this.SolutionWishes as CableSolutionWishes).PhaseCount = theCurrentSolution.PhaseCount;
            }
        }
        #endregion


        #region DirectLink implementations

        /// <summary>
        /// Set all parameters for direct link
        /// </summary>
        public override void DirectLinkComponentPropertySet()
        {
            // The display, sizing result, wishes and current solution are all reset. This way no
            // sized data from before the switch stays visible once the cable becomes a direct
            // link.
            this.DisplayedResult.IsManualChoiceEnabled = false;
            if (this.SizingResult != null)
                this.SizingResult.Clear();

            this.SolutionWishes = null;
            CableDisplayResult cableDisplayResult = this.DisplayedResult as CableDisplayResult;
            if (cableDisplayResult != null)
                cableDisplayResult.ShowDisplayedResultPropertyForDirectLink(false);

            this.CurrentSolution = null;

            //cable's electrical properties visibility
            this.ShowElectricalPropertyForDirectLink(false);
        }

        /// <summary>
        /// set all parameters re-set from direct link
        /// </summary>
        public override void DirectLinkComponentPropertyReSet()
        {
            // This is the mirror of DirectLinkComponentPropertySet with the flags inverted. Sizing
            // data is cleared again so the cable starts from an empty solution.
            this.DisplayedResult.IsManualChoiceEnabled = true;
            if (this.SizingResult != null)
                this.SizingResult.Clear();

            this.SolutionWishes = null;
            CableDisplayResult cableDisplayResult = this.DisplayedResult as CableDisplayResult;
            if (cableDisplayResult != null)
                cableDisplayResult.ShowDisplayedResultPropertyForDirectLink(true);

            this.CurrentSolution = null;

            //cable's electrical properties visibility
            this.ShowElectricalPropertyForDirectLink(true);
        }

        /// <summary>
        /// Set the visibility status of electrical properies when the cable is transit to or from direct link.
        /// </summary>
        /// <param name="show"></param>
        private void ShowElectricalPropertyForDirectLink(bool show)
        {
            //principal fields
            this.ElectricalComponent.SizingCurrentChoice.IsApplicable = show;
            // SizingCurrentChoice is first set from show. It is then hidden again if any output
            // terminal connects to a fuse combination unit. This hiding happens only while
            // showing, because when hiding it is already false.
            if (show)
            {
                foreach (Terminal terminal in this.AllTerminals.Values)
                {
                    if (terminal.Type == TerminalType.Output
                        && terminal.ConnectedConnection != null && terminal.ConnectedConnection.NetworkComponentOutput is NetFuseCombinationUnit)
                        this.ElectricalComponent.SizingCurrentChoice.IsApplicable = !show;
                }
            }
            this.ElectricalComponent.Length.IsApplicable = show;
            this.ElectricalComponent.PhaseConductorCore.IsApplicable = show;
            this.ElectricalComponent.PEConductorCore.IsApplicable = show;
            this.ElectricalComponent.Insulation.IsApplicable = show;
            this.ElectricalComponent.LiveConductorType.IsApplicable = show;
            this.ElectricalComponent.PEConductorType.IsApplicable = show;
            // MethodOfInstallation may be null, unlike the other properties here, which are
            // assumed present.
            if (this.ElectricalComponent.MethodOfInstallation != null)
                this.ElectricalComponent.MethodOfInstallation.IsApplicable = show;
            this.ElectricalComponent.CsaMaxRequested.IsApplicable = show;
            this.ElectricalComponent.Thdi3.IsApplicable = show;

            this.ElectricalComponent.DeltaUMax.IsApplicable = show;

            this.ElectricalComponent.KUser.IsApplicable = show;

        }
        #endregion
    }
}
