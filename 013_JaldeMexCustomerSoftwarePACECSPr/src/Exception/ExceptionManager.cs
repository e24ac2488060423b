using System;
using System.Runtime.Serialization;

namespace JaldeMex.CustomerSoftware.PACE.CSProxyManagement.Exception
{
    /// <summary>
    /// Recognisable exception.
    /// </summary>
    [Serializable]
    public class ProxyManagementException : System.Exception
    {
        /// <summary>
        /// Initializes a new instance of the ProxyManagementException class.
        /// </summary>
        public ProxyManagementException() { }

        /// <summary>
        /// Initializes a new instance of the ProxyManagementException class.
        /// </summary>
        /// <param name="message">Message string.</param>
        public ProxyManagementException(string message)
            : base(message) { }

        /// <summary>
        /// Initializes a new instance of the ProxyManagementException class.
        /// </summary>
        /// <param name="message">Message string.</param>
        /// <param name="inner">Inner Exception source.</param>
        public ProxyManagementException(string message, System.Exception inner)
            : base(message, inner) { }

        /// <summary>
        /// Initializes a new instance of the ProxyManagementException class.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
                protected ProxyManagementException(
                    SerializationInfo info,
                    StreamingContext context)
            : base(info, context) { }
    }

    /// <summary>
    /// Proxy configuration strategy implementation problem
    /// </summary>
    [Serializable]
    public class ProxyConfigurationException : ProxyManagementException
    {
        /// <summary>
        /// Initializes a new instance of the ProxyConfigurationException class.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        protected ProxyConfigurationException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context) { }

        /// <summary>
        /// Initializes a new instance of the ProxyConfigurationException class.
        /// </summary>
        public ProxyConfigurationException() { }

        /// <summary>
        /// Initializes a new instance of the ProxyConfigurationException class.
        /// </summary>
        /// <param name="message">Message string.</param>
        public ProxyConfigurationException(string message)
            : base(message) { }


        /// <summary>
        /// Initializes a new instance of the ProxyConfigurationException class.
        /// </summary>
        /// <param name="message">Message string.</param>
        /// <param name="inner">Inner Exception source.</param>
        public ProxyConfigurationException(string message, System.Exception inner)
            : base(message, inner) { }
    }

    /// <summary>
    /// Request cancelled
    /// </summary>
    [Serializable]
    public class RequestCancelledException : ProxyConfigurationException
    {
        /// <summary>
        /// Initializes a new instance of the RequestCancelledException class.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        protected RequestCancelledException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context) { }

        /// <summary>
        /// Initializes a new instance of the RequestCancelledException class.
        /// </summary>
        public RequestCancelledException() { }

        /// <summary>
        /// Initializes a new instance of the RequestCancelledException class.
        /// </summary>
        /// <param name="message">Message string.</param>
        public RequestCancelledException(string message)
            : base(message) { }


        /// <summary>
        /// Initializes a new instance of the RequestCancelledException class.
        /// </summary>
        /// <param name="message">Message string.</param>
        /// <param name="inner">Inner Exception source.</param>
        public RequestCancelledException(string message, System.Exception inner)
            : base(message, inner) { }
    }

    /// <summary>
    /// A general exception was raised.
    /// </summary>
    [Serializable]
    public class SharedProxyConfigurationException : ProxyManagementException
    {
        /// <summary>
        /// Initializes a new instance of the SharedProxyConfigurationException class.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        protected SharedProxyConfigurationException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context) { }

        /// <summary>
        /// Initializes a new instance of the SharedProxyConfigurationException class.
        /// </summary>
        public SharedProxyConfigurationException() { }

        /// <summary>
        /// Initializes a new instance of the SharedProxyConfigurationException class.
        /// </summary>
        /// <param name="message">Message string.</param>
        public SharedProxyConfigurationException(string message)
            : base(message) { }


        /// <summary>
        /// Initializes a new instance of the SharedProxyConfigurationException class.
        /// </summary>
        /// <param name="message">Message string.</param>
        /// <param name="inner">Inner Exception source.</param>
        public SharedProxyConfigurationException(string message, System.Exception inner)
            : base(message, inner) { }
    }

}
