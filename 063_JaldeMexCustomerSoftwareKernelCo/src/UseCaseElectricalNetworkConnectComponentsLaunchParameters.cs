using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// Carries both ends of a connection request, each end being a block and the terminal type to
    /// use on it.
    /// </summary>
    public class UseCaseElectricalNetworkConnectComponentsLaunchParameters : global::JaldeMex.CustomerSoftware.Kernel.Controller.KernelUseCaseLaunchParameters
    {
        private FunctionalBlock _fromFunctionalBlockToConnect;
        public FunctionalBlock FromFunctionalBlockToConnect
            {
                get { return _fromFunctionalBlockToConnect; }
                set { _fromFunctionalBlockToConnect = value;}
            }
        
        private TerminalType _fromTerminalType;
        public TerminalType FromTerminalType
        {
            get { return _fromTerminalType; }
            set { _fromTerminalType = value; }
        }

        private TerminalType _toTerminalType;

        private FunctionalBlock _toFunctionalBlockToConnect;
        public FunctionalBlock ToFunctionalBlockToConnect
        {
            get { return _toFunctionalBlockToConnect; }
            set { _toFunctionalBlockToConnect = value; }
        }

        public TerminalType ToTerminalType
        {
            get { return _toTerminalType; }
            set { _toTerminalType = value; }
        }

        /// <summary>
        /// Order is from block, from terminal, to block, to terminal; consumers read the array by
        /// position, so this order must not change.
        /// </summary>
        public override object[] ReadParametersAsObjectArray()
        {
            return new object[] { _fromFunctionalBlockToConnect, _fromTerminalType, _toFunctionalBlockToConnect, _toTerminalType };
        }
    }
}
