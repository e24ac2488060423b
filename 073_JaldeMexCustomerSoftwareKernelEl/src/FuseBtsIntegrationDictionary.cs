using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// Busbar trunking integrations per fuse, keyed by <see cref="BuildFuseBtsIntegrationKey"/>.
    /// </summary>
    public class FuseBtsIntegrationDictionary : Dictionary<string, List<FuseBtsIntegration>>
    {
        public static string BuildFuseBtsIntegrationKey(string fuseTechnology, string fuseType, string fuseSize)
        {
            return fuseTechnology + "|" + fuseType + "|" + fuseSize;
        }
    }
}
