using System;
using System.Xml.Serialization;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.FranceNfc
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

        #region F0

        /// <summary>
        /// F0 result variable.
        /// </summary>
        double f0 = 1.0;

        /// <summary>
        /// Gets/sets F0.
        /// </summary>
        public double F0
        {
            // Defaults to 1.0, a neutral multiplier, when sizing does not set it.
            get { return f0; }
            set { f0 = value; }
        }

        #endregion
        #region F0 Reference

        /// <summary>
        /// F0 refference variable.
        /// </summary>
        string f0Ref;

        /// <summary>
        /// Gets/sets F0 reference.
        /// </summary>
        public string F0Reference
        {
            // Not copied to the cable in UpdateCorrectionFactors, unlike the other reference
            // strings.
            get { return f0Ref; }
            set { f0Ref = value; }
        }

        #endregion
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
            // Defaults to 0 rather than 1.0, so sizing is expected to set it whenever it is used.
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
        #region F3 Explosion

        /// <summary>
        /// F3 Explosion result variable.
        /// </summary>
        double f3ExplosionItem;

        /// <summary>
        /// Gets/sets F3 Explosion.
        /// </summary>
        public double F3Explosion
        {
            // Defaults to 0, like F2Duct, unlike F0, F2LayersNumberOf and F3Symmetry, which
            // default to 1.0.
            get { return f3ExplosionItem; }
            set { f3ExplosionItem = value; }
        }
        #endregion
        #region F3 Symmetry

        /// <summary>
        /// F3 Symmetry result Variable.
        /// </summary>
        double f3Symmetry = 1.0;

        /// <summary>
        /// Gets or sets F3 Symmetry.
        /// </summary>
        public double F3Symmetry
        {
            get { return f3Symmetry; }
            set { f3Symmetry = value; }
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
			get { return installationReferenceMethod; }
			set { installationReferenceMethod = value; }
		}
       
        #endregion
    }    
}
