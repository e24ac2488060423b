#region

using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;

#endregion

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.PortugalIec.Utilities
{
    /// <summary>
    /// Electrical resources factory.
    /// Encapsulate object creation and normative data read.
    /// </summary>
    public class ElectricalResourcesFactory : EuropeCenelec.Utilities.ElectricalResourcesFactory
    {
        #region Methods

        /// <summary>
        /// Create a new PortugalIec cable normative element.
        /// </summary>
        /// <returns>PortugalIec cable normative element</returns>
        protected override Neutral.CableNormativeElement CreateCableNormativeElement()
        {
            // Ensures the Portuguese table reader is used wherever the base factory creates cable
            // normative elements.
            return new PortugalIec.CableNormativeElement();
        }

        #endregion
    }
}
