using System.Globalization;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec
{
    /// <summary>
    /// Defines the material matching reader
    /// </summary>
    public class InsulationMatchingReader : Neutral.InsulationMatchingReader
    {
        private string _parameterFileName;

        /// <summary>
        /// Initializes a new instance of the <see cref="InsulationMatchingReader"/> class.
        /// </summary>
        public InsulationMatchingReader()
        {
            // Table name for GetInsulationEquivalence. Loaded on each call.
            _parameterFileName = "InsulationMatching";
        }

        /// <summary>
        /// Get the equivalent material
        /// </summary>
        /// <param name="material">The material (PVC, XLPE, PVCLSHF...)</param>
        /// <returns>Return the equivalent material (based on the original one but could be modified 
        /// according to the target country)</returns>
        public override string GetInsulationEquivalence(string material)
        {
            LoadTable(_parameterFileName);

            string xpath = string.Format(CultureInfo.InvariantCulture, 
                                        "EquivalenceList/Equivalence[@name='{0}']", material);

            string insulationEquivalence = ReadXmlNodeInnerText(xpath);

            // With no equivalence entry the material maps to itself, so unlisted materials pass
            // through unchanged.
            if (string.IsNullOrEmpty(insulationEquivalence))
            {
                insulationEquivalence = material;
            }

            return insulationEquivalence;
        }
    }
}
