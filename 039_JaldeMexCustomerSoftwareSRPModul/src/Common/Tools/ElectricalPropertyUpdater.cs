using System;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Data;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleNetworkDefinition.View.Data;
using System.Globalization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Tools
{
    /// <summary>
    /// Pushes edited control text or selection into whichever property object is bound as
    /// DataContext, then shows the value the property reports back.
    /// </summary>
    static class ElectricalPropertyUpdater
    {
        public static void UpdateTextBoxControlDataContext(Control uiControl)
        {
            if (uiControl is TextBox)
            {
                TextBox TheTextBoxControl = uiControl as TextBox;
                // A plain string context has no property behind it, so the text is just kept.
                if (TheTextBoxControl.DataContext is string)
                {
                    string TheTextBoxString = uiControl.DataContext as string;
                    TheTextBoxString = TheTextBoxControl.Text;
                    TheTextBoxControl.Text = TheTextBoxString;
                }
                else
                {
                    if (TheTextBoxControl.DataContext is ElectricalPropertyData)
                    {
                        ElectricalPropertyData TheElectricalPropertyData = TheTextBoxControl.DataContext as ElectricalPropertyData;
                        // As in the other branches, DisplayedValue is written back into the text,
                        // so any reformatting by the property is shown at once.
                        if ((TheElectricalPropertyData.DataSource is ElectricalProperty) && ((TheElectricalPropertyData.DataSource as ElectricalProperty).DisplayedValue != TheTextBoxControl.Text))
                        {
                            (TheElectricalPropertyData.DataSource as ElectricalProperty).DisplayedValue = TheTextBoxControl.Text;
                            TheTextBoxControl.Text = (TheElectricalPropertyData.DataSource as ElectricalProperty).DisplayedValue;
                        }
                    }
                    else if (TheTextBoxControl.DataContext is ElectricalProperty)
                    {
                        ElectricalProperty TheElectricalProperty = TheTextBoxControl.DataContext as ElectricalProperty;
                        // Writes only when the text differs, to avoid triggering property change
                        // handling again for an unchanged value.
                        if (TheElectricalProperty.DisplayedValue != TheTextBoxControl.Text)
                        {
                            TheElectricalProperty.DisplayedValue = TheTextBoxControl.Text;
                        }
                        // Reading the value back shows whatever the property accepted or
                        // normalised, not what was typed.
                        TheTextBoxControl.Text = TheElectricalProperty.DisplayedValue;
                    }
                    else if (TheTextBoxControl.DataContext is NetworkPropertyData)
                    {
                        NetworkPropertyData ThePropertyData = TheTextBoxControl.DataContext as NetworkPropertyData;
                        if (ThePropertyData.ParameterElecProp != null)
                        {
                            if (ThePropertyData.ParameterElecProp.DisplayedValue != TheTextBoxControl.Text)
                            {
                                ThePropertyData.ParameterElecProp.DisplayedValue = TheTextBoxControl.Text;
                            }
                            TheTextBoxControl.Text = ThePropertyData.ParameterElecProp.DisplayedValue;
                        }
                    }
                    else
                    {
                        // Any other context type is treated as an error and thrown to the caller,
                        // which here is a focus handler.
                        throw new InvalidCastException();
                    }
                }
            }
        }

        public static void UpdateComboBoxControlDataContext(Control uiControl, object newValue)
        {
            if (uiControl is ComboBox)
            {
                ComboBox TheComboBoxControl = uiControl as ComboBox;
                if (TheComboBoxControl.DataContext is string)
                {
                    // String contexts are ignored, with no write back.
                    return;
                }
                else
                {
                    if (TheComboBoxControl.DataContext is ElectricalPropertyData)
                    {
                        ElectricalPropertyData TheElectricalPropertyData = TheComboBoxControl.DataContext as ElectricalPropertyData;
                        if (TheElectricalPropertyData.DataSource is ElectricalProperty)
                        {
                            // newValue as string gives null for non-string items, so selecting
                            // such an item writes null.
                            if ((TheElectricalPropertyData.DataSource as ElectricalProperty).DisplayedValue != newValue as string)
                            {
                                (TheElectricalPropertyData.DataSource as ElectricalProperty).DisplayedValue = newValue as string;
                            }
                            TheComboBoxControl.SelectedValue = (TheElectricalPropertyData.DataSource as ElectricalProperty).DisplayedValue;
                        }
                    }
                    else if (TheComboBoxControl.DataContext is ElectricalProperty)
                    {
                        ElectricalProperty TheElectricalProperty = TheComboBoxControl.DataContext as ElectricalProperty;
                        if (TheElectricalProperty.DisplayedValue != newValue as string)
                        {
                            TheElectricalProperty.DisplayedValue = newValue as string;
                        }
                        TheComboBoxControl.SelectedValue = TheElectricalProperty.DisplayedValue;
                    }
                    else if (TheComboBoxControl.DataContext is NetworkPropertyData)
                    {
                        NetworkPropertyData ThePropertyData = TheComboBoxControl.DataContext as NetworkPropertyData;
                        if (ThePropertyData.ParameterElecProp != null)
                        {
                            if (ThePropertyData.ParameterElecProp.DisplayedValue != newValue as string)
                            {
                                ThePropertyData.ParameterElecProp.DisplayedValue = newValue as string;
                            }
                            TheComboBoxControl.SelectedValue = ThePropertyData.ParameterElecProp.DisplayedValue;
                        }
                    }
                    else if (TheComboBoxControl.DataContext is ModuleProtectionCurve.View.FragmentSwitcher)
                    {
                        ModuleProtectionCurve.View.FragmentSwitcher switcher = TheComboBoxControl.DataContext as ModuleProtectionCurve.View.FragmentSwitcher;
                        IFragmentModuleLabel newModule = newValue as IFragmentModuleLabel;
                        if ((switcher != null) && (newModule != null))
                        {
                            // Compares labels because SelectedModuleIndex holds a position, not
                            // the item. SelectedModuleIndex.Value must be a valid index into
                            // ModuleCollection.
                            if (switcher.ModuleCollection[switcher.SelectedModuleIndex.Value].Label != newModule.Label)
                            {
                                int index = switcher.ModuleCollection.IndexOf(newModule);
                                // An item not in the collection leaves the selection unchanged.
                                // The index is written as invariant text through DisplayedValue
                                // like other properties, for example 2 becomes "2".
                                if (index > -1)
                                    switcher.SelectedModuleIndex.DisplayedValue = index.ToString(CultureInfo.InvariantCulture);
                            }
                            // Resyncs the combo box to the label at the stored index, which
                            // reverts the selection if the new item was rejected.
                            TheComboBoxControl.SelectedValue = switcher.ModuleCollection[switcher.SelectedModuleIndex.Value].Label;
                        }
                    }
                    else
                    {
                        throw new InvalidCastException();
                    }
                }
            }
        }
    }
}
