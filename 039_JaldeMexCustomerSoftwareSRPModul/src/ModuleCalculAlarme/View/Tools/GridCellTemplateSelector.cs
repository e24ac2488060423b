using System;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleCalculAlarme.Data;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleCalculAlarme.View.Tools
{
    /// <summary>
    /// Picks a cell template by comparing the cell text with the localised ERROR and WARNING
    /// labels, so it depends on the current language's message strings.
    /// </summary>
    public class GridCellTemplateSelector : DataTemplateSelector
    {
        public DataTemplate ErrorCellTemplate { get; set; }
        public DataTemplate WarningCellTemplate { get; set; }
        public DataTemplate DefaultCellTemplate { get; set; }
        
        public override DataTemplate SelectTemplate(Object item, DependencyObject container)
        {
            // A null item gets no template at all, not the default one.
            if (item == null)
                return null;

            if (item.ToString() == MessageTrad.MessageLoc(Kernel.Notifying.MessageCriticity.ERROR))
                return ErrorCellTemplate;
            if (item.ToString() == MessageTrad.MessageLoc(Kernel.Notifying.MessageCriticity.WARNING))
                return WarningCellTemplate;

            // Any text other than the two criticity labels falls back to the default template.
            return DefaultCellTemplate;
        }
    }
}
