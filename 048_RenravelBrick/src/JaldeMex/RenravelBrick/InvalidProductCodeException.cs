/*
 * Exception for a product code that is not recognised. It carries the code and keeps it through
 * serialization.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace JaldeMex.RenravelBrick
{
    [Serializable]
    public class InvalidProductCodeException : Exception
    {
        private Guid _productCode;

        /// <summary>
        /// The message shows the code as 32 upper-case hex digits without hyphens. Upper-casing
        /// uses the invariant culture, so the text does not depend on the current culture.
        /// </summary>
        public InvalidProductCodeException(Guid productCode, Exception exception) :
            base("The product code " + productCode.ToString("N").ToUpper(CultureInfo.InvariantCulture) +
                " is unknown.", exception)
        {
            SetProductCode(productCode);
        }

        /// <summary>
        /// Constructors that take no Guid leave ProductCode at its default value.
        /// </summary>
        public InvalidProductCodeException()
        {
        }

        public InvalidProductCodeException(string message) : base(message)
        {
        }

        public InvalidProductCodeException(string message, Exception exception) : base(message, exception)
        {
        }

        protected InvalidProductCodeException(
                               SerializationInfo serializationInfo,
                               StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
            // Reads the value that GetObjectData stored under the ProductCode name. A stream
            // without that entry makes GetValue throw SerializationException.
            _productCode = (Guid)serializationInfo.GetValue("ProductCode", typeof(Guid));
        }
        public Guid ProductCode
        {
            get 
            {
                return _productCode;
            }
        }

        private void SetProductCode(Guid value)
        {
            _productCode = value;
        }

        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // This name must match the one read back in the serialization constructor.
            info.AddValue("ProductCode", _productCode);
        }
    }
}
