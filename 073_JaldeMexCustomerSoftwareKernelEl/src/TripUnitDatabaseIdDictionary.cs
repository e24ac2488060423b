/*
 * Maps an integer id to a MotorStarterDataList and adds nothing to Dictionary but a named type; it
 * is the innermost level nested inside CircuitBreakerTripUnitCoupleDictionary and
 * RangeCircuitBreakerTripUnitCoupleDictionary.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    [SuppressMessage("Microsoft.Usage", "CA2237:MarkISerializableTypesWithSerializable", Justification = "Must not be serialized")]
	public class TripUnitDatabaseIdDictionary : Dictionary<int, MotorStarterDataList>
	{
                /// <summary>
        /// Initializes a new instance of the <see cref="TripUnitDatabaseIdDictionary" /> class.
        /// </summary>
		public TripUnitDatabaseIdDictionary() : base()
		{
		}
	}
}
