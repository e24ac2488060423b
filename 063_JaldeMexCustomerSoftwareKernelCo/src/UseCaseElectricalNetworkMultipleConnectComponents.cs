namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    using System.Collections.Generic;

    /// <summary>
    /// Makes several connections in one use case, each through the connect use case, in the
    /// given order; it stops at the first connection that is refused.
    /// </summary>
    public class UseCaseElectricalNetworkMultipleConnectComponents : NetworkUseCase
    {
        public UseCaseElectricalNetworkMultipleConnectComponents(KernelController theParentController)
            : base(theParentController)
        {
        }

        public bool LaunchUseCase(IList<UseCaseElectricalNetworkConnectComponentsLaunchParameters> connections)
        {
            return base.LaunchUseCase(new object[] { connections });
        }

        protected override bool UseCaseTreatment(params object[] launchParameters)
        {
            UseCaseElectricalNetworkConnectComponents connect = (UseCaseElectricalNetworkConnectComponents)this.ParentController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents);
            foreach (UseCaseElectricalNetworkConnectComponentsLaunchParameters connection in (IList<UseCaseElectricalNetworkConnectComponentsLaunchParameters>)launchParameters[0])
            {
                if (!connect.LaunchUseCase(connection.FromFunctionalBlockToConnect, connection.FromTerminalType, connection.ToFunctionalBlockToConnect, connection.ToTerminalType))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
