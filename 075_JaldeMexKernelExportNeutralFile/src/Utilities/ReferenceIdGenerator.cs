namespace JaldeMex.Kernel.ExportNeutralFile.Utilities
{
    /// <summary>
    /// Id generator, used in order to securize Id generation constantly between different classes.
    /// </summary>
    public class ReferenceIdGenerator
    {
        #region Private Fields

        /// <summary>
        /// The counters are static, so every caller in the process shares one sequence per entity
        /// kind, and IDs keep growing across exports until Reset is called.
        /// </summary>
        private static int _personIndex = 0;
        private static int _companyIndex = 0;
        private static int _productPartIndex = 0;
        private static int _genericProductIndex = 0;
        private static int _productPackIndex = 0;
        private static int _productInstanceIndex = 0;
        private static int _equipmentIndex = 0;
        private static int _electricalDeviceIndex = 0;
        private static int _electricalDeviceFunctionalLinkIndex = 0;
        private static int _electricalComponentIndex = 0;
        private static int _electricalComponentTerminalIndex = 0;
        private static int _electricalComponentConnectionIndex = 0;
        private static int _electricalFunctionIndex = 0;
        private static int _electricalFunctionConnectionIndex = 0;
        private static int _electricalNetworkExploitationModeIndex = 0;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ReferenceIdGenerator"/> class.
        /// </summary>
        private ReferenceIdGenerator()
        {
            _personIndex = 0;
            _companyIndex = 0;
            _productPartIndex = 0;
            _genericProductIndex = 0;
            _productPackIndex = 0;
            _productInstanceIndex = 0;
            _equipmentIndex = 0;
            _electricalDeviceIndex = 0;
            _electricalDeviceFunctionalLinkIndex = 0;
            _electricalComponentIndex = 0;
            _electricalComponentTerminalIndex = 0;
            _electricalComponentConnectionIndex = 0;
            _electricalFunctionIndex = 0;
            _electricalFunctionConnectionIndex = 0;
            _electricalNetworkExploitationModeIndex = 0;
        }

        #region Getter

        #region Last ID
        /// <summary>
        /// Gets the last person ID.
        /// </summary>
        public static string LastPersonID
        {
            // Reads the counter without changing it. After a Next call the counter already points
            // one past the ID just issued, so this steps back one to return the last one issued.
            get
            {
                // Pads to at least three digits: 7 gives "CP007", 1234 gives "CP1234". Above 999
                // the width grows, so IDs stop sorting in text order.
                return string.Format("{0}{1}", "CP", (_personIndex - 1).ToString().PadLeft(3, '0'));
            }
        }
        /// <summary>
        /// Gets the last company ID.
        /// </summary>
        public static string LastCompanyID
        {
            get
            {
                return string.Format("{0}{1}", "CC", (_companyIndex - 1).ToString().PadLeft(3, '0'));
            }
        }
        /// <summary>
        /// Gets the last product part ID.
        /// </summary>
        public static string LastProductPartID
        {
            get
            {
                return string.Format("{0}{1}", "PP", (_productPartIndex - 1).ToString().PadLeft(3, '0'));
            }
        }
        /// <summary>
        /// Gets the last generic product ID.
        /// </summary>
        public static string LastGenericProductID
        {
            get
            {
                return string.Format("{0}{1}", "PG", (_genericProductIndex - 1).ToString().PadLeft(3, '0'));
            }
        }
        /// <summary>
        /// Gets the last product pack ID.
        /// </summary>
        public static string LastProductPackID
        {
            get
            {
                return string.Format("{0}{1}", "PK", (_productPackIndex - 1).ToString().PadLeft(3, '0'));
            }
        }
        /// <summary>
        /// Gets the last product instance ID.
        /// </summary>
        public static string LastProductInstanceID
        {
            get
            {
                return string.Format("{0}{1}", "PI", (_productInstanceIndex - 1).ToString().PadLeft(3, '0'));
            }
        }
        /// <summary>
        /// Gets the last equipment ID.
        /// </summary>
        public static string LastEquipmentID
        {
            get
            {
                return string.Format("{0}{1}", "EQ", (_equipmentIndex - 1).ToString().PadLeft(3, '0'));
            }
        }
        /// <summary>
        /// Gets the last electrical device ID.
        /// </summary>
        public static string LastElectricalDeviceID
        {
            get
            {
                return string.Format("{0}{1}", "ED", (_electricalDeviceIndex - 1).ToString().PadLeft(3, '0'));
            }
        }
        /// <summary>
        /// Gets the last electrical device functional link ID.
        /// </summary>
        public static string LastElectricalDeviceFunctionalLinkID
        {
            get
            {
                // Some prefixes share leading letters ("ED" and "EDL", "EC", "ECT" and "ECX"), so
                // a prefix test must check the whole prefix and not just its start.
                return string.Format("{0}{1}", "EDL", (_electricalDeviceFunctionalLinkIndex - 1).ToString().PadLeft(3, '0'));
            }
        }
        /// <summary>
        /// Gets the last electrical component ID.
        /// </summary>
        public static string LastElectricalComponentID
        {
            get
            {
                return string.Format("{0}{1}", "EC", (_electricalComponentIndex - 1).ToString().PadLeft(3, '0'));
            }
        }
        /// <summary>
        /// Gets the last electrical component terminal ID.
        /// </summary>
        public static string LastElectricalComponentTerminalID
        {
            get
            {
                return string.Format("{0}{1}", "ECT", (_electricalComponentTerminalIndex - 1).ToString().PadLeft(3, '0'));
            }
        }
        /// <summary>
        /// Gets the last electrical component connection ID.
        /// </summary>
        public static string LastElectricalComponentConnectionID
        {
            get
            {
                return string.Format("{0}{1}", "ECX", (_electricalComponentConnectionIndex - 1).ToString().PadLeft(3, '0'));
            }
        }
        /// <summary>
        /// Gets the last electrical function ID.
        /// </summary>
        public static string LastElectricalFunctionID
        {
            get
            {
                return string.Format("{0}{1}", "EF", (_electricalFunctionIndex - 1).ToString().PadLeft(3, '0'));
            }
        }
        /// <summary>
        /// Gets the last electrical function connection ID.
        /// </summary>
        public static string LastElectricalFunctionConnectionID
        {
            get
            {
                return string.Format("{0}{1}", "EFX", (_electricalFunctionConnectionIndex - 1).ToString().PadLeft(3, '0'));
            }
        }
        /// <summary>
        /// Gets the last electrical network exploitation mode ID.
        /// </summary>
        public static string LastElectricalNetworkExploitationModeID
        {
            get
            {
                return string.Format("{0}{1}", "EXM", (_electricalNetworkExploitationModeIndex - 1).ToString().PadLeft(3, '0'));
            }
        }

        #endregion

        #region Next ID
        
        /// <summary>
        /// Gets the next person ID.
        /// </summary>
        public static string NextPersonID
        {
            // Post-increment formats the current value and then advances it. Without Reset the
            // first ID is "CP000"; after Reset it is "CP001", then "CP002".
            get
            {
                // The increment is not atomic, so two threads calling at once can receive the same
                // ID.
                return string.Format("{0}{1}", "CP", (_personIndex++).ToString().PadLeft(3, '0'));
            }
        }
        /// <summary>
        /// Gets the next company ID.
        /// </summary>
        public static string NextCompanyID
        {
            get
            {
                return string.Format("{0}{1}", "CC", (_companyIndex++).ToString().PadLeft(3, '0'));
            }
        }
        /// <summary>
        /// Gets the next product part ID.
        /// </summary>
        public static string NextProductPartID
        {
            get
            {
                return string.Format("{0}{1}", "PP", (_productPartIndex++).ToString().PadLeft(3, '0'));
            }
        }
        /// <summary>
        /// Gets the next generic product ID.
        /// </summary>
        public static string NextGenericProductID
        {
            get
            {
                return string.Format("{0}{1}", "PG", (_genericProductIndex++).ToString().PadLeft(3, '0'));
            }
        }
        /// <summary>
        /// Gets the next product pack ID.
        /// </summary>
        public static string NextProductPackID
        {
            get
            {
                return string.Format("{0}{1}", "PK", (_productPackIndex++).ToString().PadLeft(3, '0'));
            }
        }
        /// <summary>
        /// Gets the next product instance ID.
        /// </summary>
        public static string NextProductInstanceID
        {
            get
            {
                return string.Format("{0}{1}", "PI", (_productInstanceIndex++).ToString().PadLeft(3, '0'));
            }
        }
        /// <summary>
        /// Gets the next equipment ID.
        /// </summary>
        public static string NextEquipmentID
        {
            get
            {
                return string.Format("{0}{1}", "EQ", (_equipmentIndex++).ToString().PadLeft(3, '0'));
            }
        }
        /// <summary>
        /// Gets the next electrical device ID.
        /// </summary>
        public static string NextElectricalDeviceID
        {
            get
            {
                return string.Format("{0}{1}", "ED", (_electricalDeviceIndex++).ToString().PadLeft(3, '0'));
            }
        }
        /// <summary>
        /// Gets the next electrical device functional link ID.
        /// </summary>
        public static string NextElectricalDeviceFunctionalLinkID
        {
            get
            {
                return string.Format("{0}{1}", "EDL", (_electricalDeviceFunctionalLinkIndex++).ToString().PadLeft(3, '0'));
            }
        }
        /// <summary>
        /// Gets the next electrical component ID.
        /// </summary>
        public static string NextElectricalComponentID
        {
            get
            {
                return string.Format("{0}{1}", "EC", (_electricalComponentIndex++).ToString().PadLeft(3, '0'));
            }
        }
        /// <summary>
        /// Gets the next electrical component terminal ID.
        /// </summary>
        public static string NextElectricalComponentTerminalID
        {
            get
            {
                return string.Format("{0}{1}", "ECT", (_electricalComponentTerminalIndex++).ToString().PadLeft(3, '0'));
            }
        }
        /// <summary>
        /// Gets the next electrical component connection ID.
        /// </summary>
        public static string NextElectricalComponentConnectionID
        {
            get
            {
                return string.Format("{0}{1}", "ECX", (_electricalComponentConnectionIndex++).ToString().PadLeft(3, '0'));
            }
        }
        /// <summary>
        /// Gets the next electrical function ID.
        /// </summary>
        public static string NextElectricalFunctionID
        {
            get
            {
                return string.Format("{0}{1}", "EF", (_electricalFunctionIndex++).ToString().PadLeft(3, '0'));
            }
        }
        /// <summary>
        /// Gets the next electrical function connection ID.
        /// </summary>
        public static string NextElectricalFunctionConnectionID
        {
            get
            {
                return string.Format("{0}{1}", "EFX", (_electricalFunctionConnectionIndex++).ToString().PadLeft(3, '0'));
            }
        }
        /// <summary>
        /// Gets the next electrical network exploitation mode ID.
        /// </summary>
        public static string NextElectricalNetworkExploitationModeID
        {
            get
            {
                return string.Format("{0}{1}", "EXM", (_electricalNetworkExploitationModeIndex++).ToString().PadLeft(3, '0'));
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Resets all index fields to 1 (set to 1 instead of 0, in order to begin by 001 instead of 000).
        /// </summary>
        internal static void Reset()
        {
            // Setting 1 instead of 0 makes the first Next call return "…001", because Next formats
            // the value before incrementing it.
            _personIndex = 1;
            _companyIndex = 1;
            _productPartIndex = 1;
            _genericProductIndex = 1;
            _productPackIndex = 1;
            _productInstanceIndex = 1;
            _equipmentIndex = 1;
            _electricalDeviceIndex = 1;
            _electricalDeviceFunctionalLinkIndex = 1;
            _electricalComponentIndex = 1;
            _electricalComponentTerminalIndex = 1;
            _electricalComponentConnectionIndex = 1;
            _electricalFunctionIndex = 1;
            _electricalFunctionConnectionIndex = 1;
            _electricalNetworkExploitationModeIndex = 1;
        }
    }
}
