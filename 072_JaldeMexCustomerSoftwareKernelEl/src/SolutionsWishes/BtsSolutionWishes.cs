using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes
{
    /// <summary>
    /// Class to define BtsSolution
    /// </summary>
    [Serializable]
    public class BtsSolutionWishes : SolutionWishes
    {
        #region attributes

        private string _range;
        private string _designation;
        private string _constitution;

        #endregion

        /// <summary>
        /// Gets or sets the _range.
        /// </summary>
        /// <value>
        /// The _range.
        /// </value>
        public string Range
        {
            get
            {
                return _range;
            }
            set
            {
                _range = value;
            }
        }

        /// <summary>
        /// Gets or sets the _designation.
        /// </summary>
        /// <value>
        /// The _designation.
        /// </value>
        public string Designation
        {
            get
            {
                return _designation;
            }
            set
            {
                _designation = value;
            }
        }

        /// <summary>
        /// Gets or sets the _constitution.
        /// </summary>
        /// <value>
        /// The _constitution.
        /// </value>
        public string Constitution
        {
            get
            {
                return _constitution;
            }
            set
            {
                _constitution = value;
            }
        }
    }
}
