using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.PortugalIec.MethodOfInstallation;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.PortugalIec.MethodOfInstallation
{
    /// <summary>
    /// Portugal save form of the installation. It adds grouping factors, layers and conduit counts
    /// to the international wishes.
    /// </summary>
    [Serializable()]
    public class MethodOfInstallationWishes : InternationalIec.MethodOfInstallation.MethodOfInstallationWishes
    {
        #region LOCAL VARIABLES

        /// <summary>
        /// Null means nothing was saved, and the restore step then keeps the current grouping
        /// factors.
        /// </summary>
        private string groupingFactors;
        /// <summary>
        /// These integers default to 0, and that 0 is restored as is.
        /// </summary>
        private int numberOfLayer;
        private int numberOfHorizontalConduit;
        private int numberOfVerticalConduit;

        #endregion

        #region MEMBERS

        public string GroupingFactors
        {
            get { return groupingFactors; }
            set { groupingFactors = value; }
        }

        public int NumberOfLayer
        {
            get { return numberOfLayer; }
            set { numberOfLayer = value; }
        }

        public int NumberOfHorizontalConduit
        {
            get { return numberOfHorizontalConduit; }
            set { numberOfHorizontalConduit = value; }
        }

        public int NumberOfVerticalConduit
        {
            get { return numberOfVerticalConduit; }
            set { numberOfVerticalConduit = value; }
        }

        #endregion
    }
}
