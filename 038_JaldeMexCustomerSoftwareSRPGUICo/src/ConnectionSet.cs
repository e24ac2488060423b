namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller
{
    using System;
    using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;

    /// <summary>
    /// Schematic Connectivity Compatibility Set Definition
    /// </summary>
    public class ConnectionSet
    {
        /// <summary>
        /// Stores the fromBlockIdentifier
        /// </summary>
        private Guid fromBlockIdentifier;

        /// <summary>
        /// Stores the toBlockIdentifier
        /// </summary>
        private Guid toBlockIdentifier;

        /// <summary>
        /// Stores the fromConnectionPointIdentifier
        /// </summary>
        private Guid fromConnectionPointIdentifier;

        /// <summary>
        /// Stores the toConnectionPointIdentifier
        /// </summary>
        private Guid toConnectionPointIdentifier;

        /// <summary>
        /// Stores the fromConnectionPointType
        /// </summary>
        private ConnectionPointType fromConnectionPointType;

        /// <summary>
        /// Stores the toConnectionPointType
        /// </summary>
        private ConnectionPointType toConnectionPointType;

        /// <summary>
        /// Stores the result of IsConnectable
        /// </summary>
        private bool isConnectable;

        /// <summary>
        /// Stores the nok message in case of non connectable ports
        /// </summary>
        private string nokMessage;

        /// <summary>
        /// Initializes a new instance of the ConnectionSet class.
        /// </summary>
        /// <param name="fromBlockIdentifier">From block identifier</param>
        /// <param name="fromConnectionPointIdentifier">From connection point identifier</param>
        /// <param name="toBlockIdentifier">To block identifier</param>
        /// <param name="toConnectionPointIdentifier">To connection point identifier</param>
        /// <param name="fromConnectionPointType">From connection point type</param>
        /// <param name="toConnectionPointType">To connection point type</param>
        public ConnectionSet(Guid fromBlockIdentifier, Guid fromConnectionPointIdentifier, Guid toBlockIdentifier, Guid toConnectionPointIdentifier, ConnectionPointType fromConnectionPointType, ConnectionPointType toConnectionPointType)
        {
            this.fromBlockIdentifier = fromBlockIdentifier;
            this.toBlockIdentifier = toBlockIdentifier;

            this.fromConnectionPointIdentifier = fromConnectionPointIdentifier;
            this.toConnectionPointIdentifier = toConnectionPointIdentifier;

            this.fromConnectionPointType = fromConnectionPointType;
            this.toConnectionPointType = toConnectionPointType;
        }

        /// <summary>
        /// Gets From connection block identifier
        /// </summary>
        public Guid FromBlockIdentifier
        {
            get
            {
                return this.fromBlockIdentifier;
            }
        }
        
        /// <summary>
        /// Gets To connection block identifier
        /// </summary>
        public Guid ToBlockIdentifier
        {
            get
            {
                return this.toBlockIdentifier;
            }
        }

        /// <summary>
        /// Gets From connection guid
        /// </summary>
        public Guid FromConnectionPointIdentifier
        {
            get
            {
                return this.fromConnectionPointIdentifier;
            }
        }

        /// <summary>
        /// Gets To connection guid
        /// </summary>
        public Guid ToConnectionPointIdentifier
        {
            get
            {
                return this.toConnectionPointIdentifier;
            }
        }

        /// <summary>
        /// Gets the To element Connection type
        /// </summary>
        public ConnectionPointType ToConnectionPointType
        {
            get
            {
                return this.toConnectionPointType;
            }
        }

        /// <summary>
        /// Gets the From element connection type
        /// </summary>
        public ConnectionPointType FromConnectionPointType
        {
            get
            {
                return this.fromConnectionPointType;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether are the connexion points connectables
        /// </summary>
        public bool IsConnectable
        {
            get
            {
                return this.isConnectable;
            }

            set
            {
                this.isConnectable = value;
            }
        }

        /// <summary>
        /// Gets or sets the nok message in case of non connectable ports
        /// </summary>
        public string NokMessage
        {
            get
            {
                return this.nokMessage;
            }

            set
            {
                this.nokMessage = value;
            }
        }
    }
}
