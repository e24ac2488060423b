namespace JaldeMex.Automation.SoMachineBasic.TransfertTool.Data
{
    /// <summary>
    /// Connection serial for OTB and Serial key
    /// </summary>
    internal class ConnectionSerial : ConnectionParameter
    {
        /// <summary>
        /// All link settings except the two flags are kept as raw strings. No parsing or range
        /// check happens here, so a malformed baud rate or timeout passes through unchanged.
        /// </summary>
        private string portNumber;
        private string pUnitAddress;
        private string baudRate;
        private string dataBits;
        private string parity;
        private string stopBits;
        private string globalTimeout;
        private string interCarTimeout;
        private string phoneNumber;
        private string atInitCommand;
        private string escapeChars;
        /// <summary>
        /// Both flags default to false when the parameterless constructor is used.
        /// </summary>
        private bool keepModbusParameters;
        private bool automaticInterCarTimeout;

        /// <summary>
        /// Gets or sets the port number.
        /// </summary>
        /// <value>The port number.</value>
        public string PortNumber
        {
            get { return portNumber; }
            set { portNumber = value; }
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
        /// Gets or sets the baud rate.
        /// </summary>
        /// <value>The baud rate.</value>
        public string BaudRate
        {
            get { return baudRate; }
            set { baudRate = value; }
        }

        /// <summary>
        /// Gets or sets the data bits.
        /// </summary>
        /// <value>The data bits.</value>
        public string DataBits
        {
            get { return dataBits; }
            set { dataBits = value; }
        }

        /// <summary>
        /// Gets or sets the parity.
        /// </summary>
        /// <value>The parity.</value>
        public string Parity
        {
            get { return parity; }
            set { parity = value; }
        }

        /// <summary>
        /// Gets or sets the stop bits.
        /// </summary>
        /// <value>The stop bits.</value>
        public string StopBits
        {
            get { return stopBits; }
            set { stopBits = value; }
        }

        /// <summary>
        /// Gets or sets the global timeout.
        /// </summary>
        /// <value>The global timeout.</value>
        public string GlobalTimeout
        {
            get { return globalTimeout; }
            set { globalTimeout = value; }
        }

        /// <summary>
        /// Gets or sets the inter car timeout.
        /// </summary>
        /// <value>The inter car timeout.</value>
        public string InterCarTimeout
        {
            get { return interCarTimeout; }
            set { interCarTimeout = value; }
        }

        /// <summary>
        /// Gets or sets the phone number.
        /// </summary>
        /// <value>The phone number.</value>
        public string PhoneNumber
        {
            get { return phoneNumber; }
            set { phoneNumber = value; }
        }

        /// <summary>
        /// Gets or sets the at init command.
        /// </summary>
        /// <value>The at init command.</value>
        public string AtInitCommand
        {
            get { return atInitCommand; }
            set { atInitCommand = value; }
        }

        /// <summary>
        /// Gets or sets the escape chars.
        /// </summary>
        /// <value>The escape chars.</value>
        public string EscapeChars
        {
            get { return escapeChars; }
            set { escapeChars = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [keep modbus parameters].
        /// </summary>
        /// <value><c>true</c> if [keep modbus parameters]; otherwise, <c>false</c>.</value>
        public bool KeepModbusParameters
        {
            get { return keepModbusParameters; }
            set { keepModbusParameters = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [automatic inter car timeout].
        /// </summary>
        /// <value><c>true</c> if [automatic inter car timeout]; otherwise, <c>false</c>.</value>
        public bool AutomaticInterCarTimeout
        {
            get { return automaticInterCarTimeout; }
            set { automaticInterCarTimeout = value; }
        }        

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionSerial"/> class.
        /// </summary>
        public ConnectionSerial()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionSerial"/> class.
        /// </summary>
        /// <param name="portNumber">The port number.</param>
        /// <param name="pUnitAddress">The p unit address.</param>
        /// <param name="baudRate">The baud rate.</param>
        /// <param name="dataBits">The data bits.</param>
        /// <param name="parity">The parity.</param>
        /// <param name="stopBits">The stop bits.</param>
        /// <param name="globalTimeout">The global timeout.</param>
        /// <param name="interCarTimeout">The inter car timeout.</param>
        /// <param name="phoneNumber">The phone number.</param>
        /// <param name="atInitCommand">The at init command.</param>
        /// <param name="escapeChars">The escape chars.</param>
        /// <param name="keepModbusParameters">if set to <c>true</c> [keep modbus parameters].</param>
        /// <param name="automaticInterCarTimeout">if set to <c>true</c> [automatic inter car timeout].</param>
        public ConnectionSerial(string portNumber, string pUnitAddress, string baudRate, string dataBits, string parity,
                                string stopBits, string globalTimeout, string interCarTimeout, string phoneNumber,
                                string atInitCommand, string escapeChars, bool keepModbusParameters,
                                bool automaticInterCarTimeout)
        {
            // The constructor assigns the backing fields directly. This gives the same result as
            // the property setters, which only store the value.
            this.portNumber = portNumber;
            this.pUnitAddress = pUnitAddress;
            this.baudRate = baudRate;
            this.dataBits = dataBits;
            this.parity = parity;
            this.stopBits = stopBits;
            this.globalTimeout = globalTimeout;
            this.interCarTimeout = interCarTimeout;
            this.phoneNumber = phoneNumber;
            this.atInitCommand = atInitCommand;
            this.escapeChars = escapeChars;
            this.keepModbusParameters = keepModbusParameters;
            this.automaticInterCarTimeout = automaticInterCarTimeout;
        }
    }
}
