using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// Network component of a synchronous generator source.
    /// </summary>
    [Serializable]
    public class NetSynchronousGenerator : NetSource
    {
        public NetSynchronousGenerator(SynchronousGenerator synchronousGenerator, FunctionalBlock block)
            : base(synchronousGenerator, block, ElectricalNetworkComponentTypeEnumeration.NetSynchronousGenerator)
        {
        }

        /// <summary>
        /// An access to the electrical equipment.
        /// </summary>
        public SynchronousGenerator ElectricalComponent
        {
            get { return base.ElectricalComponent as SynchronousGenerator; }
            set { base.ElectricalComponent = value; }
        }

        /// <summary>
        /// The generator's results: its rated power Sr, which its sizing result writes there.
        /// </summary>
        protected override DisplayResult CreateDisplayResult()
        {
            return DisplayResultFactory.Instance.CreateSynchronousGeneratorDisplayResult();
        }

        public override ComponentSizingResult CreateNewSizingResult()
        {
            return new SynchronousGeneratorSizingResult();
        }

        /// <summary>
        /// A changed demand flags the generator's solution to be chosen again, as a transformer's does.
        /// </summary>
        public override void SubscribeToElectricalComponentEvent(Guid theExploitationModeId)
        {
            base.SubscribeToElectricalComponentEvent(theExploitationModeId);
            this.ExploitationElectricalComponents[theExploitationModeId].PowerDemandModifiedFlipFlop.ValueChanged += this.PowerDemandModifiedFlipFlop;
        }

        public override void UnsubscribeToElectricalComponentEvent(Guid theExploitationModeId)
        {
            this.ExploitationElectricalComponents[theExploitationModeId].PowerDemandModifiedFlipFlop.ValueChanged -= this.PowerDemandModifiedFlipFlop;
            base.UnsubscribeToElectricalComponentEvent(theExploitationModeId);
        }

        private void PowerDemandModifiedFlipFlop(object sender, EventArgs e)
        {
            if (this.ChooseCurrentSolution != null)
            {
                this.ElectricalComponent.SolutionNeedToBeComputed.Value = true;
            }
        }
    }
}
