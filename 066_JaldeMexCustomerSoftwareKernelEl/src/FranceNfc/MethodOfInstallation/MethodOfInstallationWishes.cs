using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.MethodOfInstallation;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc.MethodOfInstallation
{
    /// <summary>
    /// List of method of installation for 1 conductor and 2 conductors for a france nfc (Europe) cable.
    /// </summary>
    [Serializable]
    public class MethodOfInstallationWishes:InternationalIec.MethodOfInstallation.MethodOfInstallationWishes
    {
        /// <summary>
        /// Get or set ArrangementTouchingConduit.
        /// </summary>
        private string arrangementTouchingConduit;
        /// <summary>
        /// Get or set ArrangementTouchingConduit.
        /// </summary>
        public string ArrangementTouchingConduit
        {
            // This class holds plain values, not electrical properties, for the French conduit,
            // layer and grouping settings added by CableMethodOfInstallation.
            get { return arrangementTouchingConduit; }
            set { arrangementTouchingConduit = value; }
        }

        /// <summary>
        /// Get or set F0.
        /// </summary>
        private double f0Property;
        /// <summary>
        /// Get or set F0.
        /// </summary>
        public double F0Property
        {
            // The public name F0Property is not the same as CableMethodOfInstallation.F0, so code
            // that maps wishes onto properties by name must handle the pair on its own.
            get { return f0Property; }
            set { f0Property = value; }
        }

        /// <summary>
        /// Get or set groupingFactors.
        /// </summary>
        private string groupingFactors;
        /// <summary>
        /// Get or set groupingFactors.
        /// </summary>
        public string GroupingFactors
        {
            // This is a single string, while the matching cable property is given a string
            // collection when it is built.
            get { return groupingFactors; }
            set { groupingFactors = value; }
        }

        /// <summary>
        /// Get or set NumberOfAdditionalConduit.
        /// </summary>
        private int numberOfAdditionalConduit;
        /// <summary>
        /// Get or set NumberOfAdditionalConduit.
        /// </summary>
        public int NumberOfAdditionalConduit
        {
            // This defaults to 0 until it is set, and 0 cannot be told apart from an explicit
            // zero.
            get { return numberOfAdditionalConduit; }
            set { numberOfAdditionalConduit = value; }
        }

        /// <summary>
        /// Get or set numberOfCablePerConduit.
        /// </summary>
        private string numberOfCablePerConduit;
        /// <summary>
        /// Get or set numberOfCablePerConduit.
        /// </summary>
        public string NumberOfCablePerConduit
        {
            // This is a string because the cable property for the number of cables per conduit is
            // a string collection, not an integer.
            get { return numberOfCablePerConduit; }
            set { numberOfCablePerConduit = value; }
        }

        /// <summary>
        /// Get or set numberOfHorizontalConduit.
        /// </summary>
        private int numberOfHorizontalConduit;
        /// <summary>
        /// Get or set numberOfHorizontalConduit.
        /// </summary>
        public int NumberOfHorizontalConduit
        {
            get { return numberOfHorizontalConduit; }
            set { numberOfHorizontalConduit = value; }
        }

        /// <summary>
        /// Get or set numberOfLayer.
        /// </summary>
        private int numberOfLayer;
        /// <summary>
        /// Get or set numberOfLayer.
        /// </summary>
        public int NumberOfLayer
        {
            get { return numberOfLayer; }
            set { numberOfLayer = value; }
        }

        /// <summary>
        /// Get or set NumberOfVerticalConduit.
        /// </summary>
        private int numberOfVerticalConduit;
        /// <summary>
        /// Get or set NumberOfVerticalConduit.
        /// </summary>
        public int NumberOfVerticalConduit
        {
            get { return numberOfVerticalConduit; }
            set { numberOfVerticalConduit = value; }
        }
    }
}
