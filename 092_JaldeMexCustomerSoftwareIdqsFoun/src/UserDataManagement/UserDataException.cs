using System;
using System.Runtime.Serialization;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.UserDataManagement
{
    /// <summary>
    /// Exceptions regarding the UserData.
    /// </summary>
    [Serializable]
    public class UserDataException : Exception
    {

        /// <summary>
        /// Creates an instance of UserDataException.
        /// </summary>
        public UserDataException()
            : base()
        {
        }
        /// <summary>
        /// Creates an instance of UserDataException.
        /// </summary>
        /// <param name="message"></param>
        public UserDataException(string message)
            : base(message)
        {
        }
        /// <summary>
        /// Creates an instance of UserDataException.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public UserDataException(string message, Exception innerException)
            : base(message, innerException)
        {

        }
        /// <summary>
        /// Creates an instance of UserDataException.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected UserDataException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
