namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// SynchronisedFunctionalBlockManagerChangedEventArg
    /// </summary>
    public class SynchronisedFunctionalBlockManagerChangedEventArg : System.EventArgs
    {
        #region Data Members

        /// <summary>
        /// Both references are stored as given at construction and never reassigned, so handlers
        /// see the block and manager as they were when the event was raised.
        /// </summary>
        private ISynchronizedFunctionalBlock synchronizedFunctionalBlock;
        private ISynchronizedFunctionalBlockManager synchronizedFunctionalBlockManager;

        #endregion Data Members

        #region Properties

        /// <summary>
        /// SynchronisedFunctionalBlockManagerChangedEventArg
        /// </summary>
        /// <param name="synchronizedFunctionalBlock">the synchronized functional block</param>
        /// <param name="synchronizedFunctionalBlockManager">the synchronized functional block manager</param>
        public SynchronisedFunctionalBlockManagerChangedEventArg(ISynchronizedFunctionalBlock synchronizedFunctionalBlock, ISynchronizedFunctionalBlockManager synchronizedFunctionalBlockManager)
        {
            // No null check is made here; either argument may be null and handlers must allow for
            // it.
            this.synchronizedFunctionalBlock = synchronizedFunctionalBlock;
            this.synchronizedFunctionalBlockManager = synchronizedFunctionalBlockManager;
        }

        /// <summary>
        /// Gets the synchronized functional bloc affected by modification
        /// </summary>
        public ISynchronizedFunctionalBlock SynchronizedFunctionalBlock
        {
            get
            {
                // Returns the block passed to the constructor, unchanged for the life of this
                // argument.
                return this.synchronizedFunctionalBlock;
            }
        }

        /// <summary>
        /// Gets the synchronized functional bloc manager affected by modification
        /// </summary>
        public ISynchronizedFunctionalBlockManager SynchronizedFunctionalBlockManager
        {
            get
            {
                // Returns the manager passed to the constructor, unchanged for the life of this
                // argument.
                return this.synchronizedFunctionalBlockManager;
            }
        }

        #endregion //Properties
    }
}
