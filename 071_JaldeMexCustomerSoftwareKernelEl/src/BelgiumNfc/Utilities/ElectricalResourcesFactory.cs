using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Resources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.BelgiumNfc.Utilities
{ 
    /// <summary>
    /// Provide the read accessor of all Electric equipment declarations for Belgium.
    /// </summary>
    public class ElectricalResourcesFactory : Kernel.ElectricalResources.FranceNfc.Utilities.ElectricalResourcesFactory
    {
        public ElectricalResourcesFactory()
        {
        }

        /// <summary>
        /// The installation method argument is ignored; the same maximum count is returned for
        /// every method.
        /// </summary>
        public override int RetrieveCableTouchingCircuitsMaxNumber(string installationMethod)
        {
            ReadCoefficientsFile();

            const string path = "CableSizing/NumberCableMax";

            return Convert.ToInt32(CoefficientsList.CreateNavigator().SelectSingleNode(path).InnerXml, CultureInfo.InvariantCulture);
        }
    }
}
