using System;
using System.Linq;

namespace JaldeMex.SRP.ExcelWrapper
{
    public static class Helper
    {
        /// <summary>
        /// Converts a 1-based column number to letters with no zero digit: for example, 28 gives AB
        /// and 703 gives AAA; zero or less gives an empty string.
        /// </summary>
        public static string ColumnIndexToName(int columnNumber)
        {
            int _columnNO = columnNumber;
            string _name = string.Empty;

            while (_columnNO > 0)
            {
                int mod = (_columnNO - 1) % 26;
                _name = Convert.ToChar(65 + mod) + _name;
                _columnNO = (_columnNO - mod) / 26;
            }

            return _name;
        }

        /// <summary>
        /// Reads letters as base 26 with A as 1: for example, AB gives 1×26 + 2 = 28; case is
        /// ignored.
        /// </summary>
        public static int ColumnNameToIndex(string name)
        {
            int result = 0;
            int multiplier = 1;
            char[] letters = name.ToUpperInvariant().ToCharArray().Reverse().ToArray();
            for (int i = 0; i < letters.Length; i++)
            {
                int value = letters[i] - 64;
                result += multiplier * value;
                multiplier *= 26;
            }
            return result;
        }
    }
}
