using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// Range Circuit Breaker Trip Unit Couple Dictionary
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2237:MarkISerializableTypesWithSerializable", Justification = "Must not be serialized")]
	public class RangeCircuitBreakerTripUnitCoupleDictionary : Dictionary<int, CircuitBreakerTripUnitCoupleDictionary>
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="RangeCircuitBreakerTripUnitCoupleDictionary" /> class.
        /// </summary>
		public RangeCircuitBreakerTripUnitCoupleDictionary() : base()
		{
		}
	}
}
