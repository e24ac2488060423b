using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    public partial class UseCaseElectricalNetworkConnectComponents : NetworkUseCase
    {
        /// <summary>
        /// Result of classifying a requested connection between two blocks; the upstream and
        /// downstream blocks are held alongside the category and an OK flag.
        /// </summary>
        private class ConnectionInformation
        {
            public enum ConnectionCategoryEnumeration
            {
                /// <summary>
                /// Default value of the enum, so a freshly created instance is Unknown until a
                /// category is assigned.
                /// </summary>
                Unknown,
                ConnectionOutputToInput,
                CouplingInputToInput,
                ConnectionOutputToCoupler,
                ConnectionOutputToDirectUpsInput
            }
            public ConnectionCategoryEnumeration theConnectionCategory;
            public FunctionalBlock UpstreamFunctionalBlock;
            public FunctionalBlock DownstreamFunctionalBlock;
            public bool OkFlag;
        }
    }
}
