namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    using System;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;

    /// <summary>
    /// Arguments of the events raised around the switch of a block or of one of its components.
    /// </summary>
    public class ChangeComponentBlockEventArgs : EventArgs
    {
        public ChangeComponentBlockEventArgs(FunctionalBlock functionalBlock, ElectricalNetworkComponent oldComponent, ElectricalNetworkComponent newComponent)
        {
            this.FunctionalBlock = functionalBlock;
            this.OldComponent = oldComponent;
            this.NewComponent = newComponent;
        }

        public FunctionalBlock FunctionalBlock { get; private set; }

        public ElectricalNetworkComponent OldComponent { get; private set; }

        public ElectricalNetworkComponent NewComponent { get; private set; }
    }
}
