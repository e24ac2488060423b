using System.Globalization;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonHelper
{
    /// <summary>
    /// The language the PLC tool shows itself in.
    /// </summary>
    public static class LanguageHelper
    {
        /// <summary>
        /// The user's preferred language: the UI culture of the session.
        /// </summary>
        public static CultureInfo RetrievePreferedLanguage()
        {
            return CultureInfo.CurrentUICulture;
        }
    }
}
