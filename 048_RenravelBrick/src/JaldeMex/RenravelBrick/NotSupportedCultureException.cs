using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace JaldeMex.RenravelBrick
{
    /// <summary>
    /// Thrown when the culture is not supported.
    /// </summary>
    [Serializable]
    public class NotSupportedCultureException : Exception
    {
        #region Constructors / Destructors / Finalizers / Operators

        /// <summary>
        /// Initializes a new instance of the <see cref="NotSupportedCultureException" /> class.
        /// </summary>
        /// <param name="message">exception message</param>
        public NotSupportedCultureException(string message) :
            base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NotSupportedCultureException" /> class.
        /// </summary>
        /// <param name="cultureInfo">The culture information.</param>
        /// <param name="exception">The exception that is the cause of the current exception.</param>
        public NotSupportedCultureException(CultureInfo cultureInfo, Exception exception) :
            base(StringTable.GetString37() + GetCultureId(cultureInfo) + StringTable.GetString38() + GetCultureName(cultureInfo) + StringTable.GetString39(), exception)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NotSupportedCultureException" /> class.
        /// </summary>
        public NotSupportedCultureException() :
            base (StringTable.GetString40())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NotSupportedCultureException" /> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception.</param>
        public NotSupportedCultureException(string message, Exception exception) :
            base(message, exception)
        {
        }
        
        #endregion    

        #region Protected Constructors / Destructors / Finalizers / Operators

        /// <summary>
        /// Initializes a new instance of the <see cref="NotSupportedCultureException" /> class.
        /// </summary>
        /// <param name="serializationInfo">The <see cref="System.Runtime.Serialization.SerializationInfo" /> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="streamingContext">The <see cref="System.Runtime.Serialization.StreamingContext" /> that contains contextual information about the source or destination.</param>
        protected NotSupportedCultureException(SerializationInfo serializationInfo, StreamingContext streamingContext) :
            base(serializationInfo, streamingContext)
        {
        }

        /// <summary>
        /// Runs while the base message is being built, so it must not throw. A null culture gets
        /// placeholder text instead of an LCID.
        /// </summary>
        private static string GetCultureId(CultureInfo cultureInfo)
        {
            string cultureId = StringTable.GetString41();
            if (cultureInfo != null)
            {
                // Invariant formatting keeps the number free of culture-specific digits or
                // separators.
                cultureId = cultureInfo.LCID.ToString(CultureInfo.InvariantCulture);
            }

            return cultureId;
        }

        /// <summary>
        /// Same null rule and placeholder as GetCultureId.
        /// </summary>
        private static string GetCultureName(CultureInfo cultureInfo)
        {
            string cultureName = StringTable.GetString41();
            if (cultureInfo != null)
            {
                cultureName = cultureInfo.Name;
            }

            return cultureName;
        }
        #endregion
    }
}
