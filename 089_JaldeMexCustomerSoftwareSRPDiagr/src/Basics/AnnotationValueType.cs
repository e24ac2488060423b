using System;

namespace JaldeMex.CustomerSoftware.SRP.Diagram.Basics
{
    /// <summary>
    /// Enumeration of known ValueType
    /// </summary>
    public enum AnnotationValueType
    {
        /// <summary>
        /// Undefined comes first, so it is 0 and the default.
        /// </summary>
        Undefined,
        String,
        Int,
        Float
    };
}
