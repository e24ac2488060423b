namespace JaldeMex.Automation.SoMachineBasic.TransfertTool.Data
{
    /// <summary>
    /// Connection USB for USB keys
    /// </summary>
    public class ConnectionUsb : ConnectionParameter
    {
        /// <summary>
        /// There is no parameterized constructor, so every value is set through properties and
        /// stays null until assigned.
        /// </summary>
        private string symbolicName;
        private string timeout;
        private string unitId;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionUsb"/> class.
        /// </summary>
        public ConnectionUsb()
        { }

        /// <summary>
        /// Gets or sets the name of the symbolic.
        /// </summary>
        /// <value>The name of the symbolic.</value>
        public string SymbolicName
        {
            get { return symbolicName; }
            set { symbolicName = value; }
        }

        /// <summary>
        /// Gets or sets the timeout.
        /// </summary>
        /// <value>The timeout.</value>
        public string Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }

        /// <summary>
        /// Gets or sets the unit id.
        /// </summary>
        /// <value>The unit id.</value>
        public string UnitId
        {
            get { return unitId; }
            set { unitId = value; }
        }
    }
}
