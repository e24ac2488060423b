namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    using System;
    using System.Collections.Generic;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;

    /// <summary>
    /// The copy of a network component: its kept properties and those of its electrical
    /// component, of its per-mode components, of its displayed result and (busbar) of its
    /// switchboard, with its phase connection and a copy of its current solutions.
    /// </summary>
    public class ElectricalNetworkComponentCopy : ElectricalPropertyOwnerCopy
    {
        private readonly List<ExploitationElectricalNetworkComponentCopy> exploitationElectricalNetworkComponentsCopy = new List<ExploitationElectricalNetworkComponentCopy>();

        public ElectricalNetworkComponentCopy(ElectricalNetworkComponent electricalNetworkComponent)
            : base(electricalNetworkComponent)
        {
            this.ElectricalNetworkComponentType = electricalNetworkComponent.ElectricalNetworkComponentType;
            this.PhaseConnection = electricalNetworkComponent.PhaseConnection;
            this.InnerElectricalComponentCopy = new ElectricalComponentCopy(electricalNetworkComponent.ElectricalComponent);

            NetBusbar netBusbar = electricalNetworkComponent as NetBusbar;
            if (netBusbar != null && netBusbar.DefaultBoxComponent is NetLVSwitchboard)
            {
                this.NetLvSwitchboardCopy = new ElectricalPropertyOwnerCopy((NetLVSwitchboard)netBusbar.DefaultBoxComponent);
            }

            foreach (KeyValuePair<Guid, ExploitationElectricalNetworkComponent> exploitationComponent in electricalNetworkComponent.ExploitationElectricalComponentDictionary)
            {
                this.exploitationElectricalNetworkComponentsCopy.Add(new ExploitationElectricalNetworkComponentCopy(exploitationComponent.Key, exploitationComponent.Value));
            }

            if (electricalNetworkComponent.DisplayedResult != null)
            {
                this.DisplayResultCopy = new DisplayResultCopy(electricalNetworkComponent.DisplayedResult);
            }

            this.CurrentSolution = KernelFunctionalBlockStorage.Clone<Solution>(electricalNetworkComponent.CurrentSolution);
            if (electricalNetworkComponent.SizingResult != null)
            {
                this.SolutionChoiceType = electricalNetworkComponent.SizingResult.SolutionChoiceType;
            }

            IHasRcdResult hasRcdResult = electricalNetworkComponent as IHasRcdResult;
            if (hasRcdResult != null && hasRcdResult.RcdSizingResult != null)
            {
                this.CurrentRcdSolution = KernelFunctionalBlockStorage.Clone<RcdSolution>(hasRcdResult.RcdSizingResult.CurrentSolution);
                this.SolutionRcdChoiceType = hasRcdResult.RcdSizingResult.SolutionChoiceType;
            }
        }

        public ElectricalNetworkComponentTypeEnumeration ElectricalNetworkComponentType { get; private set; }

        public PhaseConnectionEnumeration PhaseConnection { get; private set; }

        public ElectricalComponentCopy InnerElectricalComponentCopy { get; private set; }

        public ElectricalPropertyOwnerCopy NetLvSwitchboardCopy { get; private set; }

        public List<ExploitationElectricalNetworkComponentCopy> ExploitationElectricalNetworkComponentsCopy
        {
            get { return this.exploitationElectricalNetworkComponentsCopy; }
        }

        public DisplayResultCopy DisplayResultCopy { get; private set; }

        public Solution CurrentSolution { get; private set; }

        public SolutionChoiceTypeEnumeration SolutionChoiceType { get; private set; }

        public RcdSolution CurrentRcdSolution { get; private set; }

        public SolutionChoiceTypeEnumeration SolutionRcdChoiceType { get; private set; }
    }

    /// <summary>
    /// The kept properties of a network component in one operating mode.
    /// </summary>
    public class ExploitationElectricalNetworkComponentCopy : ElectricalPropertyOwnerCopy
    {
        public ExploitationElectricalNetworkComponentCopy(Guid exploitationModeId, ExploitationElectricalNetworkComponent exploitationElectricalNetworkComponent)
            : base(exploitationElectricalNetworkComponent)
        {
            this.ExploitationElectricalNetworkComponentExploitationModeIdCopyGuid = exploitationModeId;
        }

        public Guid ExploitationElectricalNetworkComponentExploitationModeIdCopyGuid { get; private set; }
    }
}
