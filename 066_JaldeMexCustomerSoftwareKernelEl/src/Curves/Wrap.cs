namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    using System;
    using System.Security.Permissions;

    /// <summary>
    /// Abstract class that encapsulate differents type of tripping curve, which is created
    /// with different description function.
    /// This class allow to have a unique interface with different kind of curve.
    /// </summary>
    [Serializable]
    public abstract class Wrap
    {
        #region Constructors
        /// <summary>
        /// Wrap contructor
        /// </summary>
        protected Wrap()
        {
        }
        #endregion

        #region Protected Method(s)

        /// <summary>
        /// The curve could be constituted by two series
        /// </summary>
        /// <param name="x">the current (Curve X axe)</param>
        /// <returns>the curve value (Curve Y axe)</returns>
        internal abstract double GetLowValue(double x);

        /// <summary>
        /// The curve could be constituted by two series
        /// </summary>
        /// <param name="x">the current (Curve X axe)</param>
        /// <returns>the curve value (Curve Y axe)</returns>
        internal abstract double GetHighValue(double x);
        #endregion

        #region Public Methods
        /// <summary>
        /// Wrap instantiation method.
        /// </summary>
        /// <param name="definitionMethod">type of tripping curve.</param>
        /// <param name="args">the arguments</param>
        /// <returns>A wrap implementation.</returns>
        [SecurityPermission(SecurityAction.Demand, Unrestricted = true)]
        public static Wrap CreateInstance(string definitionMethod, params object[] args)
        {
            // Resolves the type named "<definitionMethod>Wrap" in this namespace. The type must
            // live in this assembly, because Type.GetType is given no assembly name. The
            // constructor is chosen to match args.
            Wrap retVal = null;

            try
            {
                // An unknown name makes Type.GetType return null, and Activator then throws
                // ArgumentNullException, which is rethrown. A type that is not a Wrap yields null
                // through the "as" cast.
                retVal = Activator.CreateInstance(
                        Type.GetType("JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves." + definitionMethod + "Wrap"),
                        args) as Wrap;
            }
            catch (ArgumentNullException)
            {
                throw;
            }

            return retVal;
        }
        #endregion
    }
}
