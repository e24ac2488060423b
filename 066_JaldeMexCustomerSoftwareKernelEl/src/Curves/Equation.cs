namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    using System;
    using System.Security.Permissions;

    /// <summary>
    /// This class implements an equation in the form of for example : t = K / I^2 .
    /// </summary>
    [Serializable]
    public abstract class Equation
    {
        /// <summary>
        /// <c>FragmentModule</c> to which this equation belongs.
        /// </summary>
        private FragmentModule moduleItem;

        /// <summary>
        /// The label value.
        /// </summary>
        private string labelValue;

        /// <summary>
        /// Gets a string representation of this instance of <c>Equation</c>.
        /// </summary>
        /// <value>A string that contains the representation of the equation pattern.</value>
        public abstract string Formula
        {
            get;
        }

        /// <summary>
        /// Gets the time-delay.
        /// </summary>
        /// <param name="x">The value to compute.</param>
        /// <returns>Time value.</returns>
        public abstract double GetTimeDelay(double x);

        /// <summary>
        /// Gets the  time-delay minimum.
        /// </summary>
        /// <param name="current">The current value.</param>
        /// <param name="asVInf">Vertical asymptote value.</param>
        /// <param name="temporizationMin">Minimum value temporization.</param>
        /// <returns> corresponding Time value.</returns>
        public abstract double GetTimeDelayMin(double current, double asVInf, double temporizationMin);

        #region For serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="Equation"/> class.
        /// </summary>
        protected Equation()
        {
        }
        #endregion

        /// <summary>
        /// Gets or sets Label value of Equation.
        /// </summary>
        public string Label
        {
            get
            {
                return this.labelValue;
            }

            set
            {
                this.labelValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the <c>FragmentModule</c> to which this equation belongs.
        /// </summary>
        public FragmentModule Module
        {
            get
            {
                return this.moduleItem;
            }

            set
            {
                this.moduleItem = value;
            }
        }

        /// <summary>
        /// Creates the instance.
        /// </summary>
        /// <param name="equationType">Type of the equation.</param>
        /// <param name="constantOrParameterCollection">The constant collection.</param>
        /// <returns>New Equation instance.</returns>
        [SecurityPermissionAttribute(SecurityAction.Demand, Unrestricted = true)]
        public static Equation CreateInstance(string equationType, params object[] constantOrParameterCollection)
        {
            try
            {
                // Any name other than these three falls back to IDMTL, so a misspelt type silently
                // builds an IDMTL equation.
                if ((equationType != "DT") && (equationType != "Ansi49Hot") && (equationType != "Ansi49Cold"))
                {
                    equationType = "IDMTL";
                }

                // The type is resolved by name in this namespace. The arguments must match one of
                // that type's constructors, or Activator throws MissingMethodException.
                return (Equation)Activator.CreateInstance(
                    Type.GetType("JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves." + equationType + "Equation"), constantOrParameterCollection);
            }
            catch (ArgumentNullException)
            {
                throw;
            }
        }
    }
}
