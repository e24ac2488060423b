using System;
using System.Runtime.Serialization;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Exceptions
{
    /// <summary>
    /// Thrown when a value cannot be written to an electrical property: the property is locked, or a
    /// ValueChanging handler cancelled the change.
    /// </summary>
    [Serializable]
    public class InvalidPropertyValueException : Exception
    {
        public InvalidPropertyValueException()
        {
        }

        public InvalidPropertyValueException(string message) : base(message)
        {
        }

        public InvalidPropertyValueException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected InvalidPropertyValueException(SerializationInfo serializationInfo, StreamingContext streamingContext) : base(serializationInfo, streamingContext)
        {
        }
    }
}
