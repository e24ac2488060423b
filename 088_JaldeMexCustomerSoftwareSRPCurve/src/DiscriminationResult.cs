using System.Runtime.Serialization;

namespace JaldeMex.CustomerSoftware.SRP.CurveAccessor
{
    /// <summary>
    /// Discrimination between two solutions
    /// </summary>
    [DataContract]
    public class DiscriminationResult
    {
        [DataMember]
        private DiscriminationStates discrimination;

        // ILimit is the intersection point between the protection time curve of the upstream protection and the cut off time curve of the downstream breaker.		
        [DataMember]
        private double iLimit;

        /// <summary>
        /// Initializes a new instance of the <see cref="DiscriminationResult"/> class.
        /// </summary>
        /// <param name="discrimination">The discrimination.</param>
        /// <param name="iLimit">The i limit.</param>
        public DiscriminationResult(DiscriminationStates discrimination, double iLimit)
        {
            // The state and the limit are set only here and have no setters, so the result cannot
            // change after it is built.
            this.discrimination = discrimination;
            this.iLimit = iLimit;
        }

        /// <summary>
        /// Gets the discrimination.
        /// </summary>
        /// <value>The discrimination.</value>
        public DiscriminationStates Discrimination
        {
            get { return this.discrimination; }
        }

        /// <summary>
        /// Gets the i limit.
        /// </summary>
        /// <value>The i limit.</value>
        public double ILimit
        {
            // ILimit bounds Partial discrimination: it is full from 0 A up to this current and
            // partial above it. Nothing here defines what it holds for Full or None.
            get
            {
                return this.iLimit;
            }
        }
    }
}
