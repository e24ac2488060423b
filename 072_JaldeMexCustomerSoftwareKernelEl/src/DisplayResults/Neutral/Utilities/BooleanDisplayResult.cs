/*
 * Wraps one bool in a value type whose Equals, GetHashCode and the == and != operators all look
 * only at Value, so two instances holding the same flag are interchangeable, including as hash
 * keys.
 */
using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities
{
    public struct BooleanDisplayResult
    {
        public bool Value { get; set; }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public override bool Equals(Object obj)
        {
            // A null argument or a boxed value of any other type, even an IntDisplayResult, fails
            // this test and yields false.
            if (!(obj is BooleanDisplayResult))
            {
                return false;
            }
            return Equals((BooleanDisplayResult)obj);
        }

        public bool Equals(BooleanDisplayResult other)
        {
            return Value == other.Value;
        }

        public static bool operator ==(BooleanDisplayResult displayResult1, BooleanDisplayResult displayResult2) { return displayResult1.Equals(displayResult2); }
        public static bool operator !=(BooleanDisplayResult displayResult1, BooleanDisplayResult displayResult2) { return !displayResult1.Equals(displayResult2); }
    }
}
