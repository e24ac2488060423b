/*
 * Exception for a version that is not known for a given product code. It keeps both values and
 * round-trips them through serialization under the ProductCode and ProductVersion names.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace JaldeMex.RenravelBrick
{
    [Serializable]
    public class InvalidProductVersionException : Exception
    {
        private Guid _productCode;
        private string _productVersion;

        /// <summary>
        /// The message gives the version, then the code as 32 upper-case hex digits, and ends with
        /// a period. For example, version 2.1 gives "The product version 2.1 is unknown for product
        /// code &lt;hex&gt;."
        /// </summary>
        public InvalidProductVersionException(Guid productCode, string version, Exception exception) :
            base("The product version " + version + " is unknown for product code " + productCode.ToString("N").ToUpper(CultureInfo.InvariantCulture) + ".", exception)
        {
            SetProductCode(productCode);
            SetProductVersion(version);
        }

        /// <summary>
        /// Constructors that take only a message leave ProductCode at its default and
        /// ProductVersion null.
        /// </summary>
        public InvalidProductVersionException(string message) : base(message)
        {
        }

        public InvalidProductVersionException()
        {
        }

        public InvalidProductVersionException(string message, Exception exception) : base(message, exception)
        {
        }

        protected InvalidProductVersionException(
            SerializationInfo serializationInfo,
            StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
            // Uses the same names that GetObjectData writes. Changing one side without the other
            // breaks deserialization of instances saved earlier.
            SetProductCode((Guid)serializationInfo.GetValue("ProductCode", typeof(Guid)));
            SetProductVersion(serializationInfo.GetString("ProductVersion"));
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

        public string ProductVersion
        {
            get
            {
                return _productVersion;
            }
        }

        private void SetProductVersion(string value)
        {
            _productVersion = value;
        }

        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ProductCode", _productCode);
            info.AddValue("ProductVersion", _productVersion);
        }
    }
}
