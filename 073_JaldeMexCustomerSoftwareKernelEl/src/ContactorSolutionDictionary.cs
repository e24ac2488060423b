using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// Contactor Solution Dictionary
    /// </summary>
	[SuppressMessage("Microsoft.Usage", "CA2237:MarkISerializableTypesWithSerializable", Justification = "Must not be serialized")]
	public class ContactorSolutionDictionary : Dictionary<int, ContactorSolution>
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="ContactorSolutionDictionary" /> class.
        /// </summary>
		public ContactorSolutionDictionary() : base()
		{
		}
	}
}
