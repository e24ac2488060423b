using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// Circuit Breaker Trip Unit Couple Dictionary
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2237:MarkISerializableTypesWithSerializable", Justification = "Must not be serialized")]
	public class CircuitBreakerTripUnitCoupleDictionary : Dictionary<int, TripUnitDatabaseIdDictionary>
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="CircuitBreakerTripUnitCoupleDictionary" /> class.
        /// </summary>
		public CircuitBreakerTripUnitCoupleDictionary() : base()
		{
		}
	}
}
