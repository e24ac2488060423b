using System;
using System.Runtime.Serialization;
using System.ComponentModel;


namespace JaldeMex.CustomerSoftware.Pace.LiveUpdate
{
    public class DownloadCompletedEventArgs : AsyncCompletedEventArgs
    {
        /// <summary>
        /// Carries no error, so a false flag means the download finished successfully.
        /// </summary>
        public DownloadCompletedEventArgs(bool isCancelled)
            : base(null, isCancelled, null)
        { }
        /// <summary>
        /// Cancelled is always false here; an error and a cancellation are never reported together.
        /// </summary>
        public DownloadCompletedEventArgs(LiveUpdateBaseException exception)
            : base(exception, false, null)
        { }
    }

    /// <summary>
    /// Raised when fetching an update fails; usable as the error in DownloadCompletedEventArgs.
    /// </summary>
    [Serializable]
    public class LiveUpdateDownloadException : LiveUpdateBaseException
    {
        public LiveUpdateDownloadException(string message, Exception innerException) :
            base(message, innerException)
        {
        }

        public LiveUpdateDownloadException(string message) :
            base(message)
        {
        }

        public LiveUpdateDownloadException() :
            base()
        {
        }

        protected LiveUpdateDownloadException(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
        }
    }
}
