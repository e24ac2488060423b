using System.Collections;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    /// <summary>
    /// Treats messages as equal by identifier and criticity alone, ignoring which components they
    /// refer to, so duplicates across components collapse into one.
    /// </summary>
    public class SizingMessageComparer : IEqualityComparer<SizingMessage>
    {
        #region IEqualityComparer<SizingMessage> Members

        /// <summary>
        /// Does not check for null; a null argument throws.
        /// </summary>
        public bool Equals(SizingMessage x, SizingMessage y)
        {
            if (x.Identifier == y.Identifier && x.Criticity == y.Criticity)
            {
                return true;
            }
            return false;
        }
             
        public int GetHashCode(SizingMessage obj)
        {
            // Hash uses exactly the two fields compared in Equals, keeping the two consistent.
            return (obj.Identifier.GetHashCode() ^ obj.Criticity.GetHashCode());
        }

        #endregion
    }
}
