using System;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleCableMoiWizard.View.Tools
{
    /// <summary>
    /// Picks the template for each electrical property shown in the wizard.
    /// </summary>
    public class CableMoiPropertyTemplateSelector : DataTemplateSelector
    {

        public DataTemplate ListBoxPropertyTemplate
        {
            get;
            set;
        }

        public DataTemplate TextBoxPropertyTemplate
        {
            get;
            set;
        }

        public DataTemplate NotEditableLabelPropertyTemplate
        {
            get;
            set;
        }

        public DataTemplate DoubleComboBoxTemplate
        {
            get;
            set;
        }

        public DataTemplate DoubleCollectionComboBoxTemplate
        {
            get;
            set;
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // DoubleCollectionElectricalProperty is tested first, so it gets the collection combo
            // box even if it also matches a later test.
            if (item is DoubleCollectionElectricalProperty)
            {
                return DoubleCollectionComboBoxTemplate;
            }
            else if (item is StringCollectionElectricalProperty)
            {
                return ListBoxPropertyTemplate;
            }
            else if (item is DoubleElectricalProperty || item is IntegerElectricalProperty)
            {                
                return TextBoxPropertyTemplate;
            }
            else
            {
                // Any other property type, including null, throws;
                // NotEditableLabelPropertyTemplate and DoubleComboBoxTemplate are never returned
                // here.
                throw new NotSupportedException();
            }
        }
    }
}
