namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    using System;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;

    /// <summary>
    /// Arguments of the event raised when the wiring system choice of a component has changed.
    /// </summary>
    public class ChangeWiringSystemChoiceEventArgs : EventArgs
    {
        public ChangeWiringSystemChoiceEventArgs(ElectricalNetworkComponent component)
        {
            this.Component = component;
        }

        public ElectricalNetworkComponent Component { get; private set; }
    }
}
