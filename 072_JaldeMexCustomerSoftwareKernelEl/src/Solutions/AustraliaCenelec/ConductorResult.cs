using System;
using System.Xml.Serialization;
using JaldeMex.CustomerSoftware.Kernel.NCover;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.AustraliaCenelec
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
		/// Defaults to 1.0, a neutral multiplier, when sizing does not set it.
		/// </summary>
		double _fInsulation = 1.0;

        internal ConductorResult()
        {

        }

		public double FInsulation
		{
			get { return _fInsulation; }
			set { _fInsulation = value; }
		}
    }    
}
