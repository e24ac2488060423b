using System;
using System.Xml.Serialization;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.FranceNfc;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.BelgiumNfc
{
    /// <summary>
    /// Represents the result regarding selection of a particular conductor (used for cable sizing).
    /// </summary>
    [Serializable()]
    public class ConductorResult
        : FranceNfc.ConductorResult
    {
        /// <summary>
        /// Protected constructor.
        /// </summary>
        protected internal ConductorResult()
        {
        }
    }
}
