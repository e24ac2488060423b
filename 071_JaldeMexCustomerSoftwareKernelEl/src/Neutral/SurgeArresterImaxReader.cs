namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral
{
    /// <summary>
    /// This class allow the cache readonly access to the normative values of the surge arrester Imax value.
    /// </summary>
    public abstract class SurgeArresterImaxReader : NormativeElementReader
    {
        /// <summary>
        /// Based on the normative element, reads the surge arrester Imax value.
        /// </summary>
        /// <returns>Returns the Imax value.</returns>
        public abstract double ReadImaxValue(RiskCategoryEnumeration riskCategory, bool isPrimaryBusbar);
    }
}
