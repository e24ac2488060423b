namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    using System;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;

    /// <summary>
    /// Arguments of the event raised when the switchgear choice of a component has changed.
    /// </summary>
    public class ChangeSwitchGearChoiceEventArgs : EventArgs
    {
        public ChangeSwitchGearChoiceEventArgs(ElectricalNetworkComponent component)
        {
            this.Component = component;
        }

        public ElectricalNetworkComponent Component { get; private set; }
    }
}
