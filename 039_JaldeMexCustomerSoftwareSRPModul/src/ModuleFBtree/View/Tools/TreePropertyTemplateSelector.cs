namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleFBtree.View.Tools
{
    using System.Windows;
    using System.Windows.Controls;

    using STP = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using ELE = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using IEC = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec;
    using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Data;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

    /// <summary>
    /// Picks the editor template for one equipment property row in the tree; templates are set from
    /// XAML and any left unset come back as null.
    /// </summary>
    public class TreePropertyTemplateSelector : DataTemplateSelector
    {
        #region Data Template

        public DataTemplate ComboxBoxPropertyTemplate { get; set; }
        public DataTemplate CheckBoxPropertyTemplate { get; set; }
        public DataTemplate EmptyPropertyTemplate { get; set; }
        public DataTemplate TextBlockPropertyTemplate { get; set; }
        public DataTemplate TextBoxPropertyTemplate { get; set; }
        public DataTemplate CoherenceTextBoxPropertyTemplate { get; set; }
        public DataTemplate MethodOfInstallationTemplate { get; set; }
        public DataTemplate MotorStarterTemplate { get; set; }
        public DataTemplate BeforeGroupTemplate { get; set; }
        public DataTemplate BeforeGroupBusbarTemplate { get; set; }
        public DataTemplate InOutComingNameTemplate { get; set; }
        public DataTemplate TextBoxResultPropertyTemplate { get; set; }
        public DataTemplate ComboxBoxResultPropertyTemplate { get; set; }
        public DataTemplate BeforeGroupResultTemplate { get; set; }
        public DataTemplate AfterGroupResultTemplate { get; set; }

        #endregion

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            ElectricalPropertyData data = item as ElectricalPropertyData;

            // Items that are not property rows get the empty template.
            if (data == null) return EmptyPropertyTemplate;

            //beforeGroup template
            if (data.IsStartGroup)
            {
                // Group headers take precedence over the cell type; busbars use their own header
                // whatever the section.
                if (!(data.Component is STP::NetBusbar))
                {
                    if (data.SectionId == "Result")
                        return this.BeforeGroupResultTemplate;
                    else
                        return BeforeGroupTemplate;
                }
                return BeforeGroupBusbarTemplate;
            }

            // Result-section hyperlink rows outside busbars close a group, so they are matched
            // before the cell type.
            if (data.IsHyperLink
                && !(data.Component is STP::NetBusbar)
                && data.SectionId == "Result")
                return this.AfterGroupResultTemplate;


            switch (data.PropertyCellType)
            {
                case ElectricalPropertyCellType.MotorStarterWizardHyperlink:
                    return MotorStarterTemplate;
                case ElectricalPropertyCellType.MethodOfInstallation:
                    return MethodOfInstallationTemplate;
                case ElectricalPropertyCellType.InOutComingName:
                    return InOutComingNameTemplate;
                case ElectricalPropertyCellType.ComboBox:
                    // In the Result section combo boxes are shown read-only through the result
                    // templates.
                    if(data.SectionId == "Result")
                    {
                        if(data.DataSource is ELE::ElectricalProperties.ElectricalProperty)
                        {
                            ElectricalProperty elecProp = (ElectricalProperty)data.DataSource;
                            if(elecProp.OwnerObject is ELE::PowerTransformer)
                            {
                                // This transformer key is shown as a result text box rather than a
                                // result combo box.
                                if(elecProp.Key == "EC.TR2.ATT.VrOutputNoLoad")
                                {
                                    return this.TextBoxResultPropertyTemplate;
                                }
                            }
                        }

                        return this.ComboxBoxResultPropertyTemplate;
                    }

                    return ComboxBoxPropertyTemplate;
                case ElectricalPropertyCellType.CheckBox:
                    return CheckBoxPropertyTemplate;
                case ElectricalPropertyCellType.Empty:
                    return EmptyPropertyTemplate;
                case ElectricalPropertyCellType.TextBlock:
                    return TextBlockPropertyTemplate;
                case ElectricalPropertyCellType.TextBox:
                    // Rated power and current of passive loads use the coherence template, in
                    // every section, before the Result check.
                    if (data.DataSource is ELE::ElectricalProperties.ElectricalProperty)
                    {
                        ElectricalProperty elecProp = (ElectricalProperty)data.DataSource;
                        if (elecProp.OwnerObject is ELE::AbstractPassiveLoad)
                        {
                            if (elecProp.Key == "EC.CMP.ATT.Sr" ||
                                elecProp.Key == "EC.CMP.ATT.Pr" ||
                                elecProp.Key == "EC.CMP.ATT.Ir")
                            {
                                return this.CoherenceTextBoxPropertyTemplate;
                            }
                        }
                    }
                    // Text boxes in the Result section use the result template.
                    if (data.SectionId == "Result")
                        return TextBoxResultPropertyTemplate;

                    return TextBoxPropertyTemplate;
                // Unknown cell types show nothing rather than failing.
                default:
                    return EmptyPropertyTemplate;
            }
        }
    }
}
