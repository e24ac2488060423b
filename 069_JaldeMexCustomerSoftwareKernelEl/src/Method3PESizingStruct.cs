/*
 * Holds four inputs: a transformer's power, its insulation, and an HT protection type and time.
 * Two values count as equal when all four members match. Equals checks the type and then uses ==,
 * which compares each member in turn. GetHashCode combines the same four members.
 */
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

    public struct Method3PESizingStruct
    {
        public double PowerTransformerPower { get; set; }

        public MvLvPowerTransformerInsulation PowerTransformerInsulation { get; set; }

        public string ProtectionHTTypeOf { get; set; }

        public double ProtectionHTTime { get; set; }

        /// <summary>
        /// Combines the four member hashes with XOR, using 0 for a null ProtectionHTTypeOf, so
        /// values that == calls equal get the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            return
                PowerTransformerPower.GetHashCode() ^
                PowerTransformerInsulation.GetHashCode() ^
                (ProtectionHTTypeOf == null ? 0 : ProtectionHTTypeOf.GetHashCode()) ^
                ProtectionHTTime.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // A null argument or an object of another type fails this test and returns false.
            if (!(obj is Method3PESizingStruct))
            {
                return false;
            }

            var secondValue = (Method3PESizingStruct)obj;
            return this == secondValue;
        }

        public static bool operator ==(Method3PESizingStruct firstValue, Method3PESizingStruct secondValue)
        {
            // String == compares the characters, and two null type strings count as equal.
            return
                firstValue.PowerTransformerPower == secondValue.PowerTransformerPower &&
                firstValue.PowerTransformerInsulation == secondValue.PowerTransformerInsulation &&
                firstValue.ProtectionHTTime == secondValue.ProtectionHTTime &&
                firstValue.ProtectionHTTypeOf == secondValue.ProtectionHTTypeOf;
        }

        public static bool operator !=(Method3PESizingStruct firstValue, Method3PESizingStruct secondValue)
        {
            return !(firstValue == secondValue);
        }
    }
}
