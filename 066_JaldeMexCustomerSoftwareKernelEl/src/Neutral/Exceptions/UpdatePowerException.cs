/*
 * Defines an exception that can carry a DoubleElectricalProperty alongside its message and inner
 * exception. The property survives serialization: GetObjectData writes it under the
 * "ElectricalProperty" key, and the protected constructor reads that same key back.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.Exceptions
{
    #region SPACE RESERVED FOR OTHERS...
    #endregion
    
    [Serializable]
    public class UpdatePowerException : Exception
    {
        #region SPACE RESERVED FOR IDENTIFIERS...
        /// <summary>
        /// Stays null unless it is set by the three-argument constructor, by the setter, or by
        /// deserialization.
        /// </summary>
        private DoubleElectricalProperty electricalProperty;
        #endregion

        #region SPACE RESERVED FOR ATTRIBUTES...
        #endregion

        #region SPACE RESERVED FOR CONSTRUCTORS...
        public UpdatePowerException()
        {
        }

        protected UpdatePowerException(SerializationInfo serializationInfo, StreamingContext streamingContext) : base(serializationInfo, streamingContext)
        {
            // The key and type must match those written in GetObjectData, or reading the value
            // back fails.
            electricalProperty = (DoubleElectricalProperty)serializationInfo.GetValue("ElectricalProperty", typeof(DoubleElectricalProperty));
        }

        public UpdatePowerException(string message) : base(message)
        {
        }

        public UpdatePowerException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Chains to the two-argument constructor, so the base exception holds the message and
        /// inner exception before the property is stored.
        /// </summary>
        public UpdatePowerException(string message, Exception innerException, DoubleElectricalProperty electricalProperty) : this(message, innerException)
        {
            this.electricalProperty = electricalProperty;
        }
        #endregion

        #region SPACE RESERVED FOR DESTRUCTORS...
        #endregion

        #region SPACE RESERVED FOR OPERATORS...
        #endregion

        #region SPACE RESERVED FOR ASSOCIATED ACCESSORS...
        public DoubleElectricalProperty ElectricalProperty
        {
            get { return electricalProperty; }
            set { electricalProperty = value; }
        }
        #endregion

        #region SPACE RESERVED FOR PUBLIC METHODS...
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base data is written first so the base deserialization constructor finds its
            // entries; the extra value is added afterwards.
            base.GetObjectData(info, context);
            info.AddValue("ElectricalProperty", electricalProperty, typeof(DoubleElectricalProperty));
        }
        #endregion

        #region SPACE RESERVED FOR PRIVATE METHODS...
        #endregion

        #region SPACE RESERVED FOR OTHERS...
        #endregion
    }
}
