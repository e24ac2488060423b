using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// Dictionary of calculation connections keyed by Guid. The protected constructor below
    /// supports binary deserialization.
    /// </summary>
    [Serializable]
    public class CalculationConnexionDictionary : Dictionary<Guid, CalculationConnexion>
    {
        /// <summary>
        /// Initializes a new instance of the CalculationConnexionDictionary class.
        /// </summary>
        public CalculationConnexionDictionary()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the CalculationConnexionDictionary class.
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Streaming context</param>
        protected CalculationConnexionDictionary(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Remove a value in the dictionary
        /// </summary>
        /// <param name="key">access key</param>
        /// <returns>true if success</returns>
        public new bool Remove(Guid key)
        {
            // A missing key gives false, and a present key always gives true. These hide the base
            // members, so calls made through a Dictionary reference bypass them.
            bool result = false;
            if (this.ContainsKey(key))
            {
                result = base.Remove(key);
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Add a value to the dictionary
        /// </summary>
        /// <param name="key">access key</param>
        /// <param name="value">value to add</param>
        public new void Add(Guid key, CalculationConnexion value)
        {
            // A duplicate key makes the base Add throw ArgumentException.
            base.Add(key, value);
        }

        /// <summary>
        /// Serialize the dictionary
        /// </summary>
        /// <param name="info">Serialisation informations</param>
        /// <param name="context">Streaming context</param>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Demands serialization-formatter permission before delegating to the base.
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Clone the dictionary
        /// </summary>
        /// <returns>A new clone dictionary</returns>
        public CalculationConnexionDictionary Clone()
        {
            // Only the dictionary is new. The values are added as they are, not cloned.
            CalculationConnexionDictionary dictionaryClone = new CalculationConnexionDictionary();
            foreach (KeyValuePair<Guid, CalculationConnexion> item in this)
            {
                dictionaryClone.Add(item.Key, item.Value);
            }

            return dictionaryClone;
        }
    }
}
