// Stand-in for the FlexNet Connect client library (FlxDotNetClient): the exceptions its callers catch.
namespace FlxDotNetClient
{
    using System;
    using System.Collections.Generic;

    public class ExternalCommException : Exception
    {
        public ExternalCommException(string message, Exception innerException = null)
            : base(message, innerException)
        {
        }
    }

    public class PublicConnectException : Exception
    {
        public PublicConnectException(string message, int code, long errorCode)
            : base(message)
        {
            this.Code = code;
            this.ErrorCode = errorCode;
        }

        public int Code { get; private set; }

        public long ErrorCode { get; private set; }
    }

    public class InvalidProductLanguageException : Exception
    {
        public InvalidProductLanguageException(string message, long errorCode)
            : base(message)
        {
            this.ErrorCode = errorCode;
        }

        public long ErrorCode { get; private set; }
    }

    public class InvalidSignatureException : Exception
    {
        public InvalidSignatureException(string message)
            : base(message)
        {
        }
    }

    public class ServerResponseException : Exception
    {
        public ServerResponseException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// One status item of a server's error answer.
    /// </summary>
    public class ServerStatus
    {
        public MessageStatusCode Code { get; set; }
    }

    public class ServerErrorResponseException : ServerResponseException
    {
        public ServerErrorResponseException(string message, List<ServerStatus> statusInformation)
            : base(message)
        {
            this.StatusInformation = statusInformation;
        }

        public List<ServerStatus> StatusInformation { get; private set; }
    }
}
