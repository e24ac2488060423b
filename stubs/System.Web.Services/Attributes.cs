// Stand-in for the .NET Framework XML web services client (System.Web.Services): the attributes
// and enumerations that a generated SOAP client proxy uses.
using System;

namespace System.Web.Services
{
    /// <summary>Names the binding and XML namespace of a web service client.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class WebServiceBindingAttribute : Attribute
    {
        public string Name { get; set; }

        public string Namespace { get; set; }
    }
}

namespace System.Web.Services.Description
{
    /// <summary>How the message parts are encoded.</summary>
    public enum SoapBindingUse
    {
        Default,
        Encoded,
        Literal
    }
}

namespace System.Web.Services.Protocols
{
    /// <summary>The SOAP version a client speaks.</summary>
    public enum SoapProtocolVersion
    {
        Default,
        Soap11,
        Soap12
    }

    /// <summary>Whether the parameters are wrapped in an element named after the method.</summary>
    public enum SoapParameterStyle
    {
        Default,
        Bare,
        Wrapped
    }

    /// <summary>Describes the SOAP action and namespaces of a web method.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class SoapDocumentMethodAttribute : Attribute
    {
        public SoapDocumentMethodAttribute(string action)
        {
            Action = action;
        }

        public string Action { get; private set; }

        public string RequestNamespace { get; set; }

        public string ResponseNamespace { get; set; }

        public Description.SoapBindingUse Use { get; set; }

        public SoapParameterStyle ParameterStyle { get; set; }
    }

    /// <summary>A fault returned by the web service.</summary>
    public class SoapException : SystemException
    {
        public SoapException(string message) : base(message)
        {
        }
    }

    /// <summary>The outcome of an asynchronous web method call.</summary>
    public class InvokeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public InvokeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public object[] Results
        {
            get { return results; }
        }
    }
}
