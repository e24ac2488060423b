namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// ChildrenChangedEventArg
    /// </summary>
    public class ChildrenChangedEventArg : System.EventArgs
    {
        #region Data Members

        /// <summary>
        /// Set once in the constructor and never changed afterwards.
        /// </summary>
        private ISynchronizedFunctionalBlock synchronizedFunctionalBlock;

        #endregion Data Members

        #region Properties

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="synchronizedFunctionalBlock">the synchronized functional block</param>
        public ChildrenChangedEventArg(ISynchronizedFunctionalBlock synchronizedFunctionalBlock)
        {
            // No null check is made; a null block is stored and handed to handlers as is.
            this.synchronizedFunctionalBlock = synchronizedFunctionalBlock;
        }

        /// <summary>
        /// Gets the synchronized functional bloc affected by modification
        /// </summary>
        public ISynchronizedFunctionalBlock SynchronizedFunctionalBlock
        {
            get
            {
                // Returns the block passed to the constructor; for add and remove this is the
                // block that was added or removed.
                return this.synchronizedFunctionalBlock;
            }
        }

        #endregion //Properties
    }
}
