/*
 * Serializable exception for a normative element that cannot be found, with the usual Exception
 * constructors plus one that prefixes the message with a parameter name.
 */
using System;
using System.Runtime.Serialization;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Exceptions
{
    [Serializable()]
    public class NormativeElementNotFoundException : Exception
    {
        public NormativeElementNotFoundException() : base() { }
        public NormativeElementNotFoundException(string message) : base(message) { }
        /// <summary>
        /// Parameter "voltage" with message "missing" yields the message "voltage : missing".
        /// </summary>
        public NormativeElementNotFoundException(string parameterName, string message) : base(parameterName + " : " + message) { }
        public NormativeElementNotFoundException(string message, System.Exception inner) : base(message, inner) { }
        protected NormativeElementNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }



}
