using System;
using System.Runtime.Serialization;

namespace JaldeMex.CustomerSoftware.Pace.LiveUpdate
{
    /// <summary>
    /// Abstract so callers catch one base type for every update failure while only the concrete
    /// subclasses can be thrown.
    /// </summary>
    [Serializable]
    public abstract class LiveUpdateBaseException : ApplicationException
    {
        protected LiveUpdateBaseException() { }
        protected LiveUpdateBaseException(string message)
            : base(message)
        {
        }

        protected LiveUpdateBaseException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Required for [Serializable] exceptions so they can be rebuilt after crossing an
        /// AppDomain or remoting boundary; subclasses chain to it.
        /// </summary>
        protected LiveUpdateBaseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }


    [Serializable]
    public class LiveUpdateInstallationException : LiveUpdateBaseException
    {
        public LiveUpdateInstallationException(string message, Exception innerException) :
            base(message, innerException)
        {
        }

        public LiveUpdateInstallationException(string message) :
            base(message)
        {
        }

        public LiveUpdateInstallationException() :
            base()
        {
        }

        /// <summary>
        /// Keeps serialization working for this subclass; without it deserialization fails.
        /// </summary>
        protected LiveUpdateInstallationException(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
        }
    }

    /// <summary>
    /// Raised when checking for available updates fails, as distinct from downloading or
    /// installing.
    /// </summary>
    [Serializable]
    public class LiveUpdateCheckUpdatesException : LiveUpdateBaseException
    {
        public LiveUpdateCheckUpdatesException(string message, Exception innerException) :
            base(message, innerException)
        {
        }

        public LiveUpdateCheckUpdatesException(string message) :
            base(message)
        {
        }

        public LiveUpdateCheckUpdatesException() :
            base()
        {
        }

        protected LiveUpdateCheckUpdatesException(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
        }
    }
}
