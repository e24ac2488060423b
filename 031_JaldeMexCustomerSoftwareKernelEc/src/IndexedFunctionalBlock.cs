using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;

namespace JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility
{
    /// <summary>
    /// Pairs a functional block with its number so blocks can be looked up or ordered by index.
    /// </summary>
    internal class IndexedFunctionalBlock
    {
        #region Constructors

        /// <summary>
        /// Index is not range-checked and the block may be null; both are stored as given and never
        /// change afterwards.
        /// </summary>
        internal IndexedFunctionalBlock(int index, FunctionalBlock functionalBlock)
        {
            this.index = index;
            this.functionalBlock = functionalBlock;
        }

        #endregion

        #region Internal Properties

        internal int Index
        {
            get { return index; }
        }

        internal FunctionalBlock FunctionalBlock
        {
            get { return functionalBlock; }
        }

        #endregion

        #region Variables

        private int index;
        private FunctionalBlock functionalBlock;

        #endregion
    }
}
