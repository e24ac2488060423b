using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Data;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleFBtree.View.Data;
using static JaldeMex.CustomerSoftware.SRP.GUI.Controller.Session;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
    /// <summary>
    /// The tree's reaction to a diagram selection, and the property rows of one component.
    /// </summary>
    public partial class SE_WPF_ModuleFBtreePresenter
    {
        /// <summary>
        /// Shows the circuit (functional block) or switchboard selected in the diagram: a selected
        /// component shows the circuit that owns it, with that component highlighted. Anything else
        /// clears the tree.
        /// </summary>
        private void ShematicSelectionChangedAction(ShematicSelectionChangedEventArgs args)
        {
            ElectricalNetwork network = CurrentKernelProject == null ? null : CurrentKernelProject.CurrentElectricalNetwork;
            object circuit = null;
            Guid componentGuid = Guid.Empty;
            if (network != null && args.SelectedCircuits != null && args.SelectedCircuits.Count == 1 && network.FunctionalBlocks.ContainsKey(args.SelectedCircuits[0]))
            {
                circuit = network.GetFunctionalBlock(args.SelectedCircuits[0]);
            }
            else if (network != null && args.SelectedSwitchBoards != null && args.SelectedSwitchBoards.Count == 1 && network.LVSwitchboardDictionary.ContainsKey(args.SelectedSwitchBoards[0]))
            {
                circuit = network.GetNetLVSwitchboard(args.SelectedSwitchBoards[0]);
            }
            else if (network != null && args.SelectedComponents != null && args.SelectedComponents.Count == 1)
            {
                ElectricalNetworkComponent component = network.GetElectricalNetworkComponentWithElectricalComponent(args.SelectedComponents[0]);
                if (component != null)
                {
                    circuit = component.OwnerFunctionalBlock;
                    componentGuid = args.SelectedComponents[0];
                }
            }

            if (circuit == null)
            {
                ClearTree();
                return;
            }

            this.SelectedCircuit = circuit;
            this.SelectedComponentGuid = componentGuid;
            this.IsSelectedCircuit = true;
            Update();

            FunctionalBlock block = circuit as FunctionalBlock;
            if (block != null)
            {
                foreach (ElectricalNetworkComponent component in block.SortedElectricalComponents())
                {
                    this.ThumbDatas.Add(ComponentToBrush(component.ElectricalComponent));
                }
            }
            UpdateSelection();
        }

        /// <summary>
        /// Fills the rows of one component: each property found on it goes to its entries, or to its
        /// results when its section is "Result"; a property marked for the first component of the
        /// circuit only is left out of the others. Each row shown takes the next tab index.
        /// </summary>
        private TreePropertiesData CreatePropertyData(NetworkItem component, List<ElectricalPropertyData> listePropertiesData, TreePropertiesData data, bool isFirstComponentOfCircuit)
        {
            data.ComponentEntries = new ObservableCollection<ElectricalPropertyData>();
            data.ComponentResults = new ObservableCollection<ElectricalPropertyData>();
            data.ComponentRcdResults = new ObservableCollection<ElectricalPropertyData>();
            data.ComponentContactorResults = new ObservableCollection<ElectricalPropertyData>();
            foreach (ElectricalPropertyData item in listePropertiesData)
            {
                object property = ElectricalPropertyTools.GetPropertyFromName(component, item, this.mainExploitationModeId);
                item.InitializeDataSource(property);
                if ((property == null && item.PropertyCellType != ElectricalPropertyCellType.MotorStarterWizardHyperlink) || (item.OnlyFirstComponentOfCircuit && !isFirstComponentOfCircuit))
                {
                    continue;
                }
                if (item.SectionId == "Result")
                {
                    data.ComponentResults.Add(item);
                }
                else
                {
                    data.ComponentEntries.Add(item);
                }
                item.PropertyDataTabIndex = this.tabIndex++;
            }
            return data;
        }
    }
}
