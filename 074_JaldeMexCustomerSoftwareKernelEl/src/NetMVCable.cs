namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    using System;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes;
    using JaldeMex.CustomerSoftware.Kernel.Logging;

    /// <summary>
    /// The NetMVCable class definition.
    /// </summary>
    [Serializable]
    public class NetMVCable : Interconnection, ISizingResultManagedByController, IHasResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NetMVCable" /> class.
        /// </summary>
        /// <param name="electricalComponentItem">The electrical mv cable component item.</param>
        /// <param name="block">The block.</param>
        public NetMVCable(MVCable electricalComponentItem, FunctionalBlock block) : base(electricalComponentItem, block, ElectricalNetworkComponentTypeEnumeration.NetMVCable)
        {
        }

        /// <summary>
        /// Gets or sets the current solution.
        /// </summary>
        /// <value>The current solution.</value>
        public MVCableSolution CurrentSolution
        {
            get
            {
                return (MVCableSolution)base.CurrentSolution;
            }

            set
            {
                base.CurrentSolution = value;
            }
        }

        /// <summary>
        /// Gets or sets the electrical mv cable component.
        /// </summary>
        /// <value>The MVCable electrical component.</value>
        public MVCable ElectricalComponent
        {
            get
            {
                return base.ElectricalComponent as MVCable;
            }

            set
            {
                base.ElectricalComponent = value;
            }
        }

        /// <summary>
        /// Create a display result.
        /// </summary>
        /// <returns>DisplayResult of the component</returns>
        protected override DisplayResult CreateDisplayResult()
        {
            MVCableDisplayResult result = DisplayResultFactory.Instance.CreateMVCableDisplayResult();
            // MV cable results allow manual or alternate choice, with manual choice switched on.
            result.IsManualOrAlternateChoiceManaged = true;
            result.IsManualChoiceEnabled = true;
            return result;
        }

        /// <summary>
        /// Create and the correct type exploitation non electrical component associated.
        /// </summary>
        /// <param name="exploitationModeId"><see cref="Guid"/> of the exploitation mode related to the new component.</param>
        /// <returns>Exploitation non electrical component</returns>
        protected override ExploitationElectricalNetworkComponent CreateExploitationElectricalNetworkComponent(Guid exploitationModeId)
        {
            return new ExploitationNetMVCable(this, exploitationModeId);
        }

        /// <summary>
        /// Gets or sets the sizing result.
        /// </summary>
        /// <value>The Component Sizing Result.</value>
        public new CableSizingResult SizingResult
        {
            get
            {
                // Yields null when the stored result is not a CableSizingResult.
                return base.SizingResult as CableSizingResult;
            }

            set
            {
                base.SizingResult = value;
            }
        }

        /// <summary>
        /// Create a sizingResult.
        /// </summary>
        /// <returns>Net component sizing result</returns>
        public override ComponentSizingResult CreateNewSizingResult()
        {
            return new CableSizingResult();
        }

        /// <summary>
        /// Clear the displayResults.
        /// Display results should be update for all the allowed exploitation modes
        /// </summary>
        protected override void ClearDisplayResult()
        {
            base.ClearDisplayResult();
        }

        #region ISizingResultManagedByController Members

        /// <summary>
        /// Gets a value indicating whether [I sizing result managed by controller].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [I sizing result managed by controller]; otherwise, <c>false</c>.
        /// </value>
        public bool ISizingResultManagedByController
        {
            get
            {
                // Sizing results for this cable are always handled by the controller.
                return true;
            }
        }

        /// <summary>
        /// Updates the net component sizing result.
        /// </summary>
        /// <param name="theSizingResult">The sizing result.</param>
        public void UpdateNetComponentSizingResult(ComponentSizingResult theSizingResult)
        {
            // The cast throws if the controller passes a result that is not a CableSizingResult.
            this.SizingResult = (CableSizingResult)theSizingResult;

            // Update the properties of the Component
            this.SizingResult.CurrentSolution.UpdateComponentWithSolution(this.ElectricalComponent);

            // Update property linked to the sizing result
            this.UpdateComponentPropertiesContainingSizingResult();
        }

        #endregion

        /// <summary>
        /// Updates the solution wishes.
        /// </summary>
        public override void UpdateSolutionWishes()
        {
            // Without a current solution the existing wishes are kept unchanged.
            Solution currentSolution = this.CurrentSolution;

            if(currentSolution != null)
            {
                // Create the wish object
                this.SolutionWishes = new MVCableSolutionWishes();
                (this.SolutionWishes as MVCableSolutionWishes).ConductorNumber = this.CurrentSolution.ConductorNumber;
                (this.SolutionWishes as MVCableSolutionWishes).ConductorCore = this.CurrentSolution.ConductorCore;
                (this.SolutionWishes as MVCableSolutionWishes).RatedVoltage = this.CurrentSolution.RatedVoltage;
                (this.SolutionWishes as MVCableSolutionWishes).CrossSectionArea = this.CurrentSolution.CrossSectionArea;
                (this.SolutionWishes as MVCableSolutionWishes).LiveConductorType = this.CurrentSolution.LiveConductorType;
            }
        }
    }
}
