using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// The applications an offer can be used for; only the keys carry meaning.
    /// </summary>
    public class IProtectApplicationDictionary : Dictionary<IProtectApplication, object>
    {
    }
}
