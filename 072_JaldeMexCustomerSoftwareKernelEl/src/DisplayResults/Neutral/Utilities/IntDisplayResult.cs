/*
 * Holds one int in a value type and bases equality, hashing and both operators on that number
 * alone, so equal Values always give equal hashes.
 */
using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities
{
    public struct IntDisplayResult
    {
        public int Value { get; set; }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public override bool Equals(Object obj)
        {
            if (!(obj is IntDisplayResult))
            {
                return false;
            }
            return Equals((IntDisplayResult)obj);
        }

        public bool Equals(IntDisplayResult other)
        {
            return Value == other.Value;
        }

        /// <summary>
        /// Both operators forward to the typed Equals overload, so comparing two instances needs no
        /// boxing; != is just its negation.
        /// </summary>
        public static bool operator ==(IntDisplayResult displayResult1, IntDisplayResult displayResult2) { return displayResult1.Equals(displayResult2); }
        public static bool operator !=(IntDisplayResult displayResult1, IntDisplayResult displayResult2) { return !displayResult1.Equals(displayResult2); }
    }
}
