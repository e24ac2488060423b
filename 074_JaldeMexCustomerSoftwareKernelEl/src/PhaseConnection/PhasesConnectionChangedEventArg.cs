using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.PhaseConnection
{
    /// <summary>
    /// Data of the event raised when the phases connection of a connection has been modified.
    /// </summary>
    public class PhasesConnectionChangedEventArg : EventArgs
    {
        private Connection connection;

        /// <summary>
        /// Constructor of PhasesConnectionChangedEventArg.
        /// </summary>
        /// <param name="connection">the connection whose phases connection changed</param>
        public PhasesConnectionChangedEventArg(Connection connection)
        {
            this.connection = connection;
        }

        /// <summary>
        /// Gets the connection whose phases connection changed.
        /// </summary>
        public Connection Connection
        {
            get { return this.connection; }
        }
    }
}
