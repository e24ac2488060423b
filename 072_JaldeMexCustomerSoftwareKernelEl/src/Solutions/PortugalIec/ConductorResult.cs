using System;
using System.Xml.Serialization;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.PortugalIec
{
    /// <summary>
    /// Represents the result regarding selection of a particular conductor (used for cable sizing).
    /// </summary>
    [Serializable()]
    public class ConductorResult
        : EuropeCenelec.ConductorResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConductorResult"/> class.
        /// </summary>
        public ConductorResult()
        {
        }

        #region F2 Layers number of

        /// <summary>
        /// F2 Layers number of result variable.
        /// </summary>
        double f2LayersNumberOf = 1.0;

        /// <summary>
        /// Gets/sets F2 Layers number of.
        /// </summary>
        public double F2LayersNumberOf
        {
            // Defaults to 1.0, a neutral multiplier, when sizing leaves it unset.
            get { return f2LayersNumberOf; }
            set { f2LayersNumberOf = value; }
        }

        #endregion
        #region F2 Layers number of reference

        /// <summary>
        /// F2 Layers number of reference result variable.
        /// </summary>
        string f2LayersNumberOfRef;

        /// <summary>
        /// Gets/sets F2 Layers number of reference.
        /// </summary>
        public string F2LayersNumberOfReference
        {
            get { return f2LayersNumberOfRef; }
            set { f2LayersNumberOfRef = value; }
        }

        #endregion
        #region F2 Duct

        /// <summary>
        /// F2 Duct fondamental result variable.
        /// </summary>
        double f2DuctItem;

        /// <summary>
        /// Gets or sets F2 Duct fondamental.
        /// </summary>
        public double F2Duct
        {
            // Defaults to 0 rather than 1.0 when sizing does not set it.
            get { return f2DuctItem; }
            set { f2DuctItem = value; }
        }
        #endregion
        #region F2 Duct Reference

        /// <summary>
        /// F2 Duct fondamental result reference variable.
        /// </summary>
        string f2DuctReferenceItem;

        /// <summary>
        /// Gets/sets F2 Duct fondamental.
        /// </summary>
        public string F2DuctReference
        {
            get { return f2DuctReferenceItem; }
            set { f2DuctReferenceItem = value; }
        }

        #endregion
        #region InstallationReferenceMethod

		/// <summary>
		/// Installation reference method result variable.
		/// </summary>
		string installationReferenceMethod;

		/// <summary>
		/// Gets/sets the installation reference method.
		/// </summary>
		public string InstallationReferenceMethod
		{
			// Null until sizing sets it.
			get { return installationReferenceMethod; }
			set { installationReferenceMethod = value; }
		}
       
        #endregion
    }    
}
