using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Events
{
    /// <summary>
    /// Data of the events raised when a functional block is added to or removed from a network.
    /// </summary>
    public class FunctionalBlockEventArgs : EventArgs
    {
        private FunctionalBlock item;

        /// <summary>
        /// Constructor of FunctionalBlockEventArgs.
        /// </summary>
        public FunctionalBlockEventArgs(FunctionalBlock item)
        {
            this.item = item;
        }

        /// <summary>
        /// Gets the block added or removed.
        /// </summary>
        public FunctionalBlock FunctionalBlock
        {
            get { return this.item; }
        }
    }
}
