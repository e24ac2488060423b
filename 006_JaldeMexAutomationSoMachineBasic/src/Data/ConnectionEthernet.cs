namespace JaldeMex.Automation.SoMachineBasic.TransfertTool.Data
{
    /// <summary>
    /// Connection ethernet for Ethernet key
    /// </summary>
    internal class ConnectionEthernet : ConnectionParameter
    {
        /// <summary>
        /// IP address and timeouts are unparsed strings. Any format checking is left to whoever
        /// consumes them.
        /// </summary>
        private string ipAddress;
        private string pUnitAddress;
        private string tcpIpTimeout;
        private string tcpIpBreakTimeout;
        
        /// <summary>
        /// Gets or sets the IP address.
        /// </summary>
        /// <value>The IP address.</value>
        public string IpAddress
        {
            get { return ipAddress; }
            set { ipAddress = value; }
        }

        /// <summary>
        /// Gets or sets the p unit address.
        /// </summary>
        /// <value>The p unit address.</value>
        public string PUnitAddress
        {
            get { return pUnitAddress; }
            set { pUnitAddress = value; }
        }

        /// <summary>
        /// Gets or sets the TCP ip timeout.
        /// </summary>
        /// <value>The TCP ip timeout.</value>
        public string TcpIpTimeout
        {
            get { return tcpIpTimeout; }
            set { tcpIpTimeout = value; }
        }

        /// <summary>
        /// Gets or sets the TCP ip break timeout.
        /// </summary>
        /// <value>The TCP ip break timeout.</value>
        public string TcpIpBreakTimeout
        {
            get { return tcpIpBreakTimeout; }
            set { tcpIpBreakTimeout = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionEthernet"/> class.
        /// </summary>
        public ConnectionEthernet()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionEthernet"/> class.
        /// </summary>
        /// <param name="ipAddress">The IP address.</param>
        /// <param name="pUnitAddress">The p unit address.</param>
        /// <param name="tcpIpTimeout">The TCP ip timeout.</param>
        /// <param name="tcpIpBreakTimeout">The TCP ip break timeout.</param>
        public ConnectionEthernet(string ipAddress, string pUnitAddress, string tcpIpTimeout, string tcpIpBreakTimeout)
        {
            // Arguments are stored as given, so null values are kept.
            this.ipAddress = ipAddress;
            this.pUnitAddress = pUnitAddress;
            this.tcpIpTimeout = tcpIpTimeout;
            this.tcpIpBreakTimeout = tcpIpBreakTimeout;
        }
    }
}
