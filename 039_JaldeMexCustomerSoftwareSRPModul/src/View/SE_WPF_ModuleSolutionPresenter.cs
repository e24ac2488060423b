using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using Microsoft.Practices.Composite.Events;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
    /// <summary>
    /// View model behind the circuit preview pane: it follows diagram selection and project events,
    /// asks the GUI controller for a preview of the selected functional block, and exposes the
    /// returned stream plus two complementary visibility flags for the view.
    /// </summary>
    public class SE_WPF_ModuleSolutionPresenter : SRPBaseModuleViewModel, ISE_WPF_ModuleSolutionPresenter
    {        
        private Stream reportStream;
        private object selectedCircuit = null;
        private Visibility showTextControl = Visibility.Hidden;
        private Visibility hideTextControl;

        public Stream ReportStream
        {
            get { return reportStream; }
            set
            {
                if (reportStream != value)
                {
                    reportStream = value;
                    OnPropertyChanged("ReportStream");
                }
                // Visibility is recomputed even when the stream is unchanged, so setting the same
                // value again still keeps the text control shown or hidden to match null.
                ShowTextControl = (reportStream == null) ? Visibility.Hidden : Visibility.Visible;
            }
        }

        public object SelectedCircuit
        {
            get { return selectedCircuit; }
            set
            {
                // Assigned without an equality check, so setting the same circuit again still asks
                // for a fresh preview.
                this.selectedCircuit = value;
                if (selectedCircuit != null)
                {
                    askPreviewUpdating();
                }
                else
                {
                    // A null selection clears the preview directly, because nothing would be
                    // requested for it.
                    ReportStream = null;
                }
            }
        }

        /// <summary>
        /// ShowTextControl and HideTextControl are always opposite; each setter writes the other's
        /// field and raises change notifications for both, so bindings on either side stay in step.
        /// </summary>
        public Visibility ShowTextControl
        {
            get
            {
                return showTextControl;
            }
            set
            {
                if (showTextControl != value)
                {
                    showTextControl = value;
                    // Any state other than Visible, including Collapsed, makes the hide flag
                    // Visible.
                    if (showTextControl == Visibility.Visible)
                    {
                        hideTextControl = Visibility.Hidden;
                    }
                    else
                    {
                        hideTextControl = Visibility.Visible;
                    }
                    OnPropertyChanged("HideTextControl");
                    OnPropertyChanged("ShowTextControl");
                }
            }
        }

        public Visibility HideTextControl
        {
            get
            {
                return hideTextControl;
            }
            set
            {
                if (hideTextControl != value)
                {
                    hideTextControl = value;
                    if (hideTextControl == Visibility.Visible)
                    {
                        showTextControl = Visibility.Hidden;
                    }
                    else
                    {
                        showTextControl = Visibility.Visible;
                    }
                    OnPropertyChanged("HideTextControl");
                    OnPropertyChanged("ShowTextControl");
                }
            }
        }

        public SE_WPF_ModuleSolutionPresenter(Microsoft.Practices.Composite.Events.IEventAggregator eventaggregator)
            : base(eventaggregator)
        {
            // Most handlers run on the UI thread because they change bound properties;
            // DisableInterfaceEvent is handled on the publisher thread.
            EventAggregator.GetEvent<NewProjectCompletedEvent>().Subscribe(NewProjectHandler, Microsoft.Practices.Composite.Wpf.Events.ThreadOption.UIThread);
            EventAggregator.GetEvent<WinformOverlapEvent>().Subscribe(WinformOverlapEventHandler, Microsoft.Practices.Composite.Wpf.Events.ThreadOption.UIThread);
            EventAggregator.GetEvent<DisableInterfaceEvent>().Subscribe(DisableInterfaceHandler, Microsoft.Practices.Composite.Wpf.Events.ThreadOption.PublisherThread);
            EventAggregator.GetEvent<FunctionnalBlockPreviewChangedEvent>().Subscribe(FunctionnalBlockPreviewChangedEventHandler, Microsoft.Practices.Composite.Wpf.Events.ThreadOption.UIThread);
            EventAggregator.GetEvent<ShematicSelectionChangedEvent>().Subscribe(ShematicSelectionChangedHandler, Microsoft.Practices.Composite.Wpf.Events.ThreadOption.UIThread);
            EventAggregator.GetEvent<ForceSubViewRefreshEvent>().Subscribe(ForceSubViewRefreshEventHandler, Microsoft.Practices.Composite.Wpf.Events.ThreadOption.UIThread);
        }

        private void NewProjectHandler(NewProjectCompletedEventArgs e)
        {
            SelectedCircuit = null;
        }
              

        private void ShematicSelectionChangedHandler(ShematicSelectionChangedEventArgs args)
        {
            // Only a single circuit selection yields a preview; a multiple selection falls through
            // and clears the preview.
            object selection = null;
            if (args.SelectedCircuits != null && args.SelectedCircuits.Count == 1)
            {
                if (Session.KernelController.CurrentProject.CurrentElectricalNetwork.FunctionalBlocks.ContainsKey(args.SelectedCircuits[0]))
                {
                    selection = Session.KernelController.CurrentProject.CurrentElectricalNetwork.GetFunctionalBlock(args.SelectedCircuits[0]);                    
                }
            }
            else if (args.SelectedSwitchBoards != null && args.SelectedSwitchBoards.Count == 1)
            {
                if (Session.KernelController.CurrentProject.CurrentElectricalNetwork.LVSwitchboardDictionary.ContainsKey(args.SelectedSwitchBoards[0]))
                {
                    NetLVSwitchboard lvSwitchboard = Session.KernelController.CurrentProject.CurrentElectricalNetwork.GetNetLVSwitchboard(args.SelectedSwitchBoards[0]);
                }
                // A single switchboard selection returns early, so the current preview and
                // selection are left unchanged.
                return;
            }
            else if (args.SelectedComponents != null && args.SelectedComponents.Count > 0
                && Session.CurrentKernelProject.CurrentElectricalNetwork != null)
            {
                ElectricalNetworkComponent electricalNetworkComponent = Session.CurrentKernelProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(args.SelectedComponents[0]);
                if (electricalNetworkComponent != null)
                {
                    // A selected component shows the preview of the functional block that owns it;
                    // only the first selected component is used.
                    selection = electricalNetworkComponent.OwnerFunctionalBlock;
                }
            }
            if (selection != null)
            {
                SelectedCircuit = selection;
            }
            else
            {
                SelectedCircuit = null;
            }
        }

        private void WinformOverlapEventHandler(WinformOverlapEventArgs e)
        {
            IsViewEnable = !e.IsOverlappingWinform;
        }

        public virtual void DisableInterfaceHandler(DisableInterfaceEventArgs arg)
        {
            IsViewEnable = !arg.IsViewDisable;
        }

        private void FunctionnalBlockPreviewChangedEventHandler(FunctionnalBlockPreviewChangedEventArgs e)
        {
            ReportStream = e.FunctionnalBlockPreviewStream;                
        }

        private void ForceSubViewRefreshEventHandler(ForceSubViewRefreshEventArgs e)
        {
            // Only the "SolutionView" or "All" ids rebuild the preview; any other id clears it.
            if (e.SubViewId == "SolutionView" || e.SubViewId == "All")
            {
                synchronizeCurrrentSelectedComponent();
            }
            else
            {
                ReportStream = null;
            }
        }
        
        private void askPreviewUpdating()
        {
            synchronizeCurrrentSelectedComponent();
        }

        private void synchronizeCurrrentSelectedComponent()
        {
            // Only a FunctionalBlock selection gets a preview; the stream itself arrives later
            // through FunctionnalBlockPreviewChangedEvent.
            FunctionalBlock selectedFb = selectedCircuit as FunctionalBlock;
            if (selectedFb != null)
            {
                Session.GuiController.UpdateFunctionnalBlockPreview(selectedFb.Id);
            }
            else
            {
                ReportStream = null;
            }
        }
    }
}
