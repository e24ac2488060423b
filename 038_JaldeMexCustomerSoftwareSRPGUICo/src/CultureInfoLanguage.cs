using System;
using System.Text;

using System.Globalization;

using JaldeMex.CustomerSoftware.SRP.GUI.Controller.Resources;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller {
    public class CultureInfoLanguage {
        public CultureInfoLanguage(CultureInfo cultureInfo) {
            CultureInfo = cultureInfo;
            // Looks up the display name by two-letter language code, for example
            // "ReportLanguage_fr" for French; a culture without such a resource gives a null or
            // missing name.
            Language = GuiControllerResource.ResourceManager.GetString("ReportLanguage_" + cultureInfo.TwoLetterISOLanguageName);
        }

        public CultureInfo CultureInfo {
            get;
            set;
        }

        public String Language {
            get;
            set;
        }
    }
}
