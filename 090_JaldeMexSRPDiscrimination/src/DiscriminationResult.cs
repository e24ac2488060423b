using System;

namespace JaldeMex.SRP.Discrimination
{
    /// <summary>
    /// Discrimination Result
    /// </summary>
    public class DiscriminationResult : IDiscriminationResult
    {
        /// <summary>
        /// State and limit hold the outcome of the check; code and description hold its error, if
        /// any.
        /// </summary>
        private DiscriminationStateEnum _discriminationState;
        private double _limit;
        private int _errorCode;
        private string _errorDescription;

        /// <summary>
        /// Initializes a new instance of the DiscriminationResult class.
        /// </summary>
        /// <param name="discrimination">Discrimination state</param>
        /// <param name="limit">Limit</param>
        public DiscriminationResult(DiscriminationStateEnum discrimination, double limit)
        {
            _discriminationState = discrimination;
            _limit = limit;
            // Error code 0 with "Success" marks a successful result. The other constructor always
            // sets the Error state for any code it is given, even 0.
            _errorCode = 0;
            _errorDescription = "Success";
        }

        /// <summary>
        /// Initializes a new instance of the DiscriminationResult class.
        /// </summary>
        /// <param name="errorCode">Error code</param>
        /// <param name="errorDescription">Error description</param>
        public DiscriminationResult(int errorCode, string errorDescription)
        {
            _discriminationState = DiscriminationStateEnum.Error;
            // NaN marks that no limit exists. Every comparison with NaN is false, so callers must
            // test DiscriminationState or double.IsNaN before comparing Limit against a current.
            _limit = double.NaN;
            _errorCode = errorCode;
            // The description is kept as given, null included.
            _errorDescription = errorDescription;
        }

        /// <summary>
        /// Gets or sets the DiscriminationState
        /// </summary>
        public DiscriminationStateEnum DiscriminationState
        {
            get { return _discriminationState; }
            // Each setter changes one field only and keeps no pairing, so a result can hold an
            // error state beside a zero code, or a limit beside an error code.
            set { _discriminationState = value; }
        }

        /// <summary>
        /// Gets or sets the Limit
        /// </summary>
        public double Limit
        {
            get { return _limit; }
            set { _limit = value; }
        }

        /// <summary>
        /// Gets or sets the ErrorCode
        /// </summary>
        public int ErrorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        /// <summary>
        /// Gets or sets the ErrorDescription
        /// </summary>
        public string ErrorDescription
        {
            get { return _errorDescription; }
            set { _errorDescription = value; }
        }
    }

    /// <summary>
    /// Discrimination error exception
    /// </summary>
    [Serializable]
    public class DiscriminationException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the DiscriminationException class.
        /// </summary>
        public DiscriminationException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the DiscriminationException class.
        /// </summary>
        /// <param name="message">Message</param>
        public DiscriminationException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the DiscriminationException class.
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="innerException">Inner exception</param>
        public DiscriminationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the DiscriminationException class.
        /// </summary>
        /// <param name="serializationInfo">Serialization information</param>
        /// <param name="streamingContext">Streaming context</param>
        protected DiscriminationException(
            System.Runtime.Serialization.SerializationInfo serializationInfo,
            System.Runtime.Serialization.StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }
    }
}
