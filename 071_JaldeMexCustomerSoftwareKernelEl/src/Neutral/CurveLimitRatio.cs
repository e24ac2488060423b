namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral
{
    /// <summary>
    /// This class allow the cache readonly access to the normative values of the limitratio in overcurrent and Earth fault curves.
    /// </summary>
    public abstract class CurveLimitRatio : NormativeElementReader
    {
        /// <summary>
        /// Based on the normative element, reads the limit ratio value.
        /// </summary>
        /// <returns>Returns the limit ratio value.</returns>
        public abstract double ReadLimitValue();
    }
}
