/*
 * Gives the int-keyed contactor solution dictionary its own type, filled with row positions by the
 * runtime database; CODE_ANALYSIS makes the SuppressMessage attribute take effect.
 */
#define CODE_ANALYSIS
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    [SuppressMessage("Microsoft.Usage", "CA2237:MarkISerializableTypesWithSerializable", Justification = "Must not be serialized")]
    public class ModularContactorSolutionDictionary : Dictionary<int, ModularContactorSolution>
    {
    }
}
