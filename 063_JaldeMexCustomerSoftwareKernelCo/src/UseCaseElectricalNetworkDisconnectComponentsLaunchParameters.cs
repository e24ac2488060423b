using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// Carries the terminal at which components are disconnected.
    /// </summary>
    public class UseCaseElectricalNetworkDisconnectComponentsLaunchParameters : KernelUseCaseLaunchParameters
    {
        #region Fields

        private Terminal _terminalToDisconnect;

        #endregion


        #region Properties

        public Terminal TerminalToDisconnect
        {
            get { return _terminalToDisconnect; }
            set { _terminalToDisconnect = value; }
        }

        #endregion


        #region Methods

        /// <summary>
        /// Returns a single-element array holding the terminal; a null terminal still yields a
        /// one-element array with a null entry, never an empty array.
        /// </summary>
        public override object[] ReadParametersAsObjectArray()
        {
            return new object[] { _terminalToDisconnect };
        }

        #endregion
    }
}
