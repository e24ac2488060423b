namespace JaldeMex.Automation.SoMachineBasic.Common.CommonHelper
{
    /// <summary>
    /// Helpers on strings.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// The text with its first letter in upper case ("upload of program" gives "Upload of program").
        /// </summary>
        public static string CapitalizeFirstLetter(this string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            return char.ToUpper(text[0]) + text.Substring(1);
        }
    }
}
