namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
    using System.Collections.Generic;
    using System.Data;

    /// <summary>
    /// Lists of data rows grouped under an integer key, one list per key.
    /// </summary>
    public class RangeCircuitBreakerSurgeArresterCoupleDictionary : Dictionary<int, IList<DataRow>>
    {
        public RangeCircuitBreakerSurgeArresterCoupleDictionary()
        {
        }
    }
}
