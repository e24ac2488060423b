using System;
using System.Runtime.Serialization;

namespace JaldeMex.CustomerSoftware.SRP.Diagram.Basics
{
    /// <summary>
    /// Diagram dictionary keyed by Guid; the second constructor is needed for deserialization.
    /// </summary>
    [Serializable]
    class GuidDictionary<typeValue> : DiagramDictionary<Guid, typeValue> where typeValue : IComparable
    {
        #region Constructors

        internal GuidDictionary() { }

        internal GuidDictionary( SerializationInfo si, StreamingContext sc )
            : base( si, sc ) { }

        #endregion
    }
}
