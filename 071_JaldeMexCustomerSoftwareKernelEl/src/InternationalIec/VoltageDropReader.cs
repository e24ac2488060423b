using System;



namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec
{
    /// <summary>
    /// Reads the allowed voltage drops from the "VoltageDrop" table.
    /// </summary>
    public class VoltageDropReader : Neutral.VoltageDropReader
    {

        private string parameterfilename;
        /// <summary>
        /// Initializes a new instance of the <see cref="VoltageDropReader"/> class.
        /// </summary>
        protected internal VoltageDropReader()
        {
            parameterfilename = "VoltageDrop";
        }

        /// <summary>
        /// Gets the maximum voltage drop.
        /// </summary>
        /// <param name="isSteadyState">if set to <c>true</c>, the function gets the maximum voltage drop in normal operationnal state
        /// otherwise, the returned value is the normative maximum voltage drop when a motor is starting</param>
        /// <param name="loadType">Type of the load.</param>
        /// <param name="isTypeA">if set to <c>true</c> the function gets the maximum voltage drop for the installation type A.
        /// otherwise, the function gets the minimum value</param>
        /// <returns>Returns the maximum voltage drop defined in the conditions</returns>
        public override Double GetMaximumVoltageDrop(bool isSteadyState, LoadChoice loadType, bool isTypeA)
        {
            // The table is keyed by state, load name and installation type A or B. Sockets share
            // the "Others" row with generic passive loads.
            string stateType = isSteadyState ? "Steady" : "Starter";
            string installationType = isTypeA ? "A" : "B";

            string loadName;
            switch (loadType)
            {
                case LoadChoice.AsynchronousMotor:
                    loadName = "MotorStarter";
                    break;
                case LoadChoice.Lighting:
                    loadName = "Lighting";
                    break;
                case LoadChoice.GenericPassiveLoad:
                case LoadChoice.Socket:
                    loadName = "Others";
                    break;
				default:
					throw new ArgumentOutOfRangeException("loadType", loadType, "Unknown LoadChoice");
            }

            LoadTable(parameterfilename);
            // NaN is used as the not-found sentinel, which is turned into an exception below.
            var returnValue =  ReadXmlNodeValueAsDouble (
                 "/Table/State[@type='" + stateType + "']" +
                 "/Load[@type='" + loadName + "']" +
                 "/Installation[@type='" + installationType + "']" +
                 "/text()",
                 Double.NaN);

            if (Double.IsNaN(returnValue))
            {
                throw new InvalidOperationException("Unable to find the maximum voltage drop for (" + isSteadyState.ToString() + ","+
                    loadType.ToString() + "," + isTypeA.ToString() +")");
            }

            return returnValue;
        }

        /// <summary>
        /// Determines whether [can maximum voltage drop on the load be modified by the user].
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [can maximum voltage drop on the load be modified by the user]; otherwise, <c>false</c>.
        /// </returns>
        public override Boolean CanMaximumVoltageDropOnTheLoadBeModifiedByTheUser()
        {
            LoadTable(parameterfilename);

            // A missing node gives null, which Convert.ToBoolean maps to false. Any text other
            // than a bool literal throws.
            return Convert.ToBoolean(ReadXmlNodeInnerText("CanMaximumVoltageDropOnTheLoadBeModifiedByTheUser"),System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
