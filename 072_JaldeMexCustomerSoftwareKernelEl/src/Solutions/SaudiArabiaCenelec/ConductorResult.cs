using System;
using System.Xml.Serialization;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.NCover;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.SaudiArabiaCenelec
{
    /// <summary>
    /// Represents the result regarding selection of a particular conductor (used for cable sizing).
    /// </summary>
    [Serializable()]
    [CoverageExclude]
    public class ConductorResult
        : EuropeCenelec.ConductorResult
    {
        /// <summary>
        /// Protected constructor.
        /// </summary>
        protected internal ConductorResult()
        {

        }

        #region FDepth

        /// <summary>
        /// FDepth result variable.
        /// </summary>
        double fDepthItem;

        /// <summary>
        /// Gets/sets FDepth.
        /// </summary>
        /// <value>The F depth.</value>
        public double FDepth
        {
            // Defaults to 0 when not set by sizing, unlike the factors in the other country
            // results, which default to 1.0.
            get { return fDepthItem; }
            set { fDepthItem = value; }
        }

        #endregion
    }    
}
