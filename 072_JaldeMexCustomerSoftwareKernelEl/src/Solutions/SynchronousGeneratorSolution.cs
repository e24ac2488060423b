using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{

    /// <summary>
    /// Chosen generator solution: rating, range, reactances and the Rb value.
    /// </summary>
    [System.Serializable]
    public class SynchronousGeneratorSolution : Solution
    {
        #region Others
        public double Sr
        {
            get
            {
                return srValue;
            }
            set
            {
                srValue = value;
            }
        }

        public string Range
        {
            get
            {
                return rangeValue;
            }
            set
            {
                rangeValue = value;
            }
        }
        #endregion
        #region Reactance

        public double XpdPercent
        {
            get
            {
                return xpdPercent;
            }
            set
            {
                xpdPercent = value;
            }
        }

        public double X0percent
        {
            get
            {
                return x0percent;
            }
            set
            {
                x0percent = value;
            }
        }

        public double Xsubdpercent
        {
            get
            {
                return xsubdpercent;
            }
            set
            {
                xsubdpercent = value;
            }
        }
        #endregion
        #region Additional
        public double RbValue
        {
            get
            {
                return rbValue;
            }
            set
            {
                rbValue = value;
            }
        }
        #endregion

        #region External (Acces)

        #region Solution extension
        /// <summary>
        /// Only Sr is pushed back to the component, and only when the user has not locked it; the
        /// reactances and Rb stay on the solution.
        /// </summary>
        public override void UpdateComponentWithSolution(ElectricalComponent electricalComponent)
        {
            if (!electricalComponent.Sr.IsLocked)
            {
                electricalComponent.Sr.Value = srValue;
            }
        }
        #endregion
        #endregion

        #region Internal (Private)
        private string rangeValue;
        private double rbValue;
        private double srValue;
        private double x0percent;
        private double xpdPercent;
        private double xsubdpercent;
        #endregion

    }
}
