namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleProtectionCurve.View
{
   using System.Windows;
   using System.Windows.Controls;
   using System.Windows.Markup;
   using System.Windows.Media.TextFormatting;
   using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View;
    /// <summary>
    /// Selects the template used to display the settings of a protection curve.
    /// </summary>
    public class CurveSettingTemplateSelector : DataTemplateSelector
    {
        public DataTemplate MVRelayGenericCurveSettingTemplate { get; set; }
        public DataTemplate MVRelayVipCurveSettingTemplate { get; set; }
        public DataTemplate StandardCurveSettingTemplate { get; set; }
      
        /// <summary>
        /// MV relay settings use the generic template before the VIP one when both flags are set.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            ProtectionCurve protectionCurve = item as ProtectionCurve;

            // A null item, a non-curve item or null settings fall back to the standard template.
            if (protectionCurve != null)
            {
                if (protectionCurve.CurveSettings != null)
                {
                    if (protectionCurve.CurveSettings.IsMVRelaySetting)
                    {
                        // An MV relay setting that is neither generic nor VIP also falls through
                        // to the standard template.
                        if (protectionCurve.CurveSettings.IsMVRelayGenericSetting)
                        {
                            return this.MVRelayGenericCurveSettingTemplate;
                        }
                        else if (protectionCurve.CurveSettings.IsMVRelayVipSetting)
                        {
                            return this.MVRelayVipCurveSettingTemplate;
                        }
                    }
                    else if (protectionCurve.CurveSettings.IsStandardSetting)
                    {
                        return this.StandardCurveSettingTemplate;
                    }
                }
            }     
        
           // The standard template is the default for every unmatched case, so it should always be
           // set.
           return this.StandardCurveSettingTemplate;
        }
    }
}
