using System;
using System.Globalization;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Utils
{
    /// <summary>
    /// Memory objects as the controller names them: %M12 (a bit), %MW3 (a word).
    /// </summary>
    public static class MemoryAddress
    {
        public const string BitPrefix = "%M";

        public const string WordPrefix = "%MW";

        public static string Format(bool isWord, int address)
        {
            return (isWord ? WordPrefix : BitPrefix) + address.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads "%MW3" or "%M12" (any case); false for any other text.
        /// </summary>
        public static bool TryParse(string text, out bool isWord, out int address)
        {
            isWord = false;
            address = -1;
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            string value = text.Trim().ToUpperInvariant();
            string digits;
            if (value.StartsWith(WordPrefix, StringComparison.Ordinal))
            {
                isWord = true;
                digits = value.Substring(WordPrefix.Length);
            }
            else if (value.StartsWith(BitPrefix, StringComparison.Ordinal))
            {
                digits = value.Substring(BitPrefix.Length);
            }
            else
            {
                return false;
            }
            return int.TryParse(digits, NumberStyles.None, CultureInfo.InvariantCulture, out address);
        }
    }
}
