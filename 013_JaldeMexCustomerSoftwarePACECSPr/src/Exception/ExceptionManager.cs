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

    /// <summary>
    /// The proxy could not be reached.
    /// </summary>
    [Serializable]
    public class WrongProxyException : ProxyConfigurationException
    {
        /// <summary>
        /// Initializes a new instance of the WrongProxyException class.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        protected WrongProxyException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context) { }

        /// <summary>
        /// Initializes a new instance of the WrongProxyException class.
        /// </summary>
        public WrongProxyException() { }

        /// <summary>
        /// Initializes a new instance of the WrongProxyException class.
        /// </summary>
        /// <param name="message">Message string.</param>
        public WrongProxyException(string message)
            : base(message) { }

        /// <summary>
        /// Initializes a new instance of the WrongProxyException class.
        /// </summary>
        /// <param name="message">Message string.</param>
        /// <param name="inner">Inner Exception source.</param>
        public WrongProxyException(string message, System.Exception inner)
            : base(message, inner) { }

        /// <summary>
        /// Gets or sets the proxy that was tested when the problem occurred.
        /// </summary>
        public System.Net.WebProxy TestedWebProxy { get; set; }
    }

    /// <summary>
    /// The proxy refused the credentials.
    /// </summary>
    [Serializable]
    public class WrongCredentialsException : ProxyConfigurationException
    {
        /// <summary>
        /// Initializes a new instance of the WrongCredentialsException class.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        protected WrongCredentialsException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context) { }

        /// <summary>
        /// Initializes a new instance of the WrongCredentialsException class.
        /// </summary>
        public WrongCredentialsException() { }

        /// <summary>
        /// Initializes a new instance of the WrongCredentialsException class.
        /// </summary>
        /// <param name="message">Message string.</param>
        public WrongCredentialsException(string message)
            : base(message) { }

        /// <summary>
        /// Initializes a new instance of the WrongCredentialsException class.
        /// </summary>
        /// <param name="message">Message string.</param>
        /// <param name="inner">Inner Exception source.</param>
        public WrongCredentialsException(string message, System.Exception inner)
            : base(message, inner) { }

        /// <summary>
        /// Gets or sets the proxy that was tested when the problem occurred.
        /// </summary>
        public System.Net.WebProxy TestedWebProxy { get; set; }
    }

    /// <summary>
    /// The shared proxy settings could not be read.
    /// </summary>
    [Serializable]
    public class SharedProxyReadException : SharedProxyConfigurationException
    {
        /// <summary>
        /// Initializes a new instance of the SharedProxyReadException class.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        protected SharedProxyReadException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context) { }

        /// <summary>
        /// Initializes a new instance of the SharedProxyReadException class.
        /// </summary>
        public SharedProxyReadException() { }

        /// <summary>
        /// Initializes a new instance of the SharedProxyReadException class.
        /// </summary>
        /// <param name="message">Message string.</param>
        public SharedProxyReadException(string message)
            : base(message) { }

        /// <summary>
        /// Initializes a new instance of the SharedProxyReadException class.
        /// </summary>
        /// <param name="message">Message string.</param>
        /// <param name="inner">Inner Exception source.</param>
        public SharedProxyReadException(string message, System.Exception inner)
            : base(message, inner) { }
    }

    /// <summary>
    /// The shared proxy settings could not be written.
    /// </summary>
    [Serializable]
    public class SharedProxyWriteException : SharedProxyConfigurationException
    {
        /// <summary>
        /// Initializes a new instance of the SharedProxyWriteException class.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        protected SharedProxyWriteException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context) { }

        /// <summary>
        /// Initializes a new instance of the SharedProxyWriteException class.
        /// </summary>
        public SharedProxyWriteException() { }

        /// <summary>
        /// Initializes a new instance of the SharedProxyWriteException class.
        /// </summary>
        /// <param name="message">Message string.</param>
        public SharedProxyWriteException(string message)
            : base(message) { }

        /// <summary>
        /// Initializes a new instance of the SharedProxyWriteException class.
        /// </summary>
        /// <param name="message">Message string.</param>
        /// <param name="inner">Inner Exception source.</param>
        public SharedProxyWriteException(string message, System.Exception inner)
            : base(message, inner) { }
    }
}
