/*
 * Defines a distinct RuntimeDataException subtype, so callers can catch this case by its own type.
 * It adds no state of its own, and each constructor simply forwards to the base class.
 */
using System;
using System.Runtime.Serialization;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Exceptions
{
    [Serializable]
    public class CurveDataNotFoundException : RuntimeDataException
    {
        public CurveDataNotFoundException(string msg) : base(msg)
        {
        }

        public CurveDataNotFoundException()
        {
        }

        /// <summary>
        /// Keeps the causing exception available as InnerException.
        /// </summary>
        public CurveDataNotFoundException(string msg, Exception exception) : base(msg, exception)
        {
        }

        protected CurveDataNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
