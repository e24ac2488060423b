namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.Utilities
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Comparer to correctly sort the order of the values displayed in Losses
    /// </summary>
    public class PowerTransformerLossesComparer : IComparer<string>
    {
        /// <summary>
        /// Sorting Method (order of the Losses enumeration, ordinal otherwise)
        /// </summary>
        /// <param name="x">String 1</param>
        /// <param name="y">String 2</param>
        /// <returns>Comparing Value</returns>
        public int Compare(string x, string y)
        {
            // Strings that are not Losses names (case-insensitive) make Enum.Parse throw, and the
            // catch falls back to ordinal comparison.
            try
            {
                // Parsing is case-insensitive, so "NFC" and "nfc" rank the same.
                var xValue = (Losses)Enum.Parse(typeof(Losses), x, true);
                var yValue = (Losses)Enum.Parse(typeof(Losses), y, true);

                if (xValue < yValue)
                {
                    return -1;
                }

                if (xValue > yValue)
                {
                    return 1;
                }

                return 0;
            }
            catch (Exception)
            {
                // If either value is unknown, both are compared ordinally. Mixing known and
                // unknown strings can therefore give an ordering that is not consistent across
                // pairs.
                return  String.Compare(x, y, StringComparison.Ordinal);
            }
        }

        /// <summary>
        /// Enumeration for the Losses
        /// </summary>
        protected enum Losses
        {
            /// <summary>
            /// Declaration order is the display order; reordering members changes how losses are
            /// sorted.
            /// </summary>
            nfc,
            
            baprime,
            
            bcprime,
            
            acprime,
            
            ccprime,
            
            edprime,
            
            normal,
            
            reduced,
            
            B0Ak,

            A0Bk,
            
            A0Ck
        }
    }
}
