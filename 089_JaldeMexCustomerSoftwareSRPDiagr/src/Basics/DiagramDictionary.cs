using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace JaldeMex.CustomerSoftware.SRP.Diagram.Basics
{
    /// <summary>
    /// Dictionary saved with the diagram; hands out copies so that callers cannot change the stored
    /// entries. The second constructor is needed for deserialization.
    /// </summary>
    [Serializable]
    public class DiagramDictionary<typeKey, typeValue> : Dictionary<typeKey, typeValue>
    {
        #region Constructors

        public DiagramDictionary() { }

        protected DiagramDictionary(SerializationInfo si, StreamingContext sc)
            : base(si, sc) { }

        #endregion

        /// <summary>
        /// A copy of the entries; the values themselves are shared.
        /// </summary>
        public Dictionary<typeKey, typeValue> Clone
        {
            get { return new Dictionary<typeKey, typeValue>(this); }
        }

        /// <summary>
        /// True when the other dictionary holds the same keys with equal values.
        /// </summary>
        public bool compareWith(Dictionary<typeKey, typeValue> other)
        {
            if (other == null || other.Count != Count)
            {
                return false;
            }
            foreach (KeyValuePair<typeKey, typeValue> pair in this)
            {
                typeValue otherValue;
                if (!other.TryGetValue(pair.Key, out otherValue) || !EqualityComparer<typeValue>.Default.Equals(pair.Value, otherValue))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
