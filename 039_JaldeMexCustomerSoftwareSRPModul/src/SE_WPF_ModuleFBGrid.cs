using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows;
using System.Windows.Threading;
using Unity;
using Microsoft.Win32;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.UserSettings;
using static JaldeMex.CustomerSoftware.SRP.GUI.Controller.Session;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Data;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View;
using JaldeMex.CustomerSoftware.SRP.Modules.Tools.EcodialUserSettings;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleFBGrid.View.Data;
using JaldeMex.CustomerSoftware.SRP.Modules.Tools.EcodialUserSettings;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Data;
using Xceed.Wpf.DataGrid;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial
{
    /// <summary>
    /// class to describe the FBgrid module
    /// </summary>
    public class SE_WPF_ModuleFBGrid : SRPBaseModule
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="container"></param>
        public SE_WPF_ModuleFBGrid(IUnityContainer container) : base(container)
        {
            IRDAViewType = typeof (ISE_WPF_ModuleFBGridView);
            RDAViewType = typeof (SE_WPF_ModuleFBGridView);

            IViewModelType = typeof(ISE_WPF_ModuleFBGridPresenter);
            ViewModelType = typeof(SE_WPF_ModuleFBGridPresenter);
        }
    }
}
#region ClipboardData
namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleFBGrid.View.Data
{
    /// <summary>
    /// ClipboardData is only a wrapper to represent an object containing a string and a Label
    /// It is used for copy paste purpose and datagrid rows drag&drop 
    /// </summary>
    [Serializable]
    public class ClipboardData
    {
        private string displayedValue;
        private string shortLabel;

        public string DisplayedValue
        {
            get { return displayedValue; }
        }

        public string ShortLabel
        {
            get { return shortLabel; }
        }

        public ClipboardData(string displayedValue, string shortLabel)
        {
            this.displayedValue = displayedValue;
            this.shortLabel = shortLabel;
        }
    }
}
#endregion ClipboardData
#region EntryInfo
namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleFBGrid.View.Data {
    /// <summary>
    /// Grid state for one component type: the entry and result rows, their Xceed views, the current
    /// row and the selection guid used to avoid repeated selection messages.
    /// </summary>
    public class GridComponentTypeData :  INotifyPropertyChanged {
        public Type ComponentType { 
            get { return componentType; }
            set {
                componentType = value; 
                OnPropertyChanged("ComponentType");
            }
        }

        public Guid MainExploitationModeId { get; set; }

        public ObservableCollection<GridPropertiesData> GridListEntries {
            get { return gridListEntries; }
            set {
                gridListEntries = value;
                OnPropertyChanged("GridListEntries");
            }
        }

        public ObservableCollection<GridPropertiesData> GridListResults {
            get { return gridListResults; }
            set {
                gridListResults = value;
                OnPropertyChanged("GridListResults");
            }
        }

        public bool DoShowEntries { get { return doShowEntries; }
            set {
                doShowEntries = value; 
                OnPropertyChanged("DoShowEntries");
            }
        }

        public DataGridCollectionView XceedEntriesCollectionView { private set; get; }

        public DataGridCollectionView XceedResultsCollectionView { private set; get; }

        /// <summary>
        /// Stores the selected component, if exist, any selected bay
        /// Allow to change the selection if selection is already set (avoid multiple call)
        /// </summary>
        public Guid SelectedComponentGuid { get; set; }


        public bool IsSelectedType { 
            get { return isSelectedType; }
            set {
                isSelectedType = value;
                OnPropertyChanged("IsSelectedType");
            }
        }

        public GridPropertiesData CurrentComponent {
            get { return currentComponent; }
            set {
                currentComponent = value;
                OnPropertyChanged("CurrentComponent");
            }
        }

        //The typeof component in the selected list
        private Type componentType;

        private ObservableCollection<GridPropertiesData> gridListEntries = new ObservableCollection<GridPropertiesData>();
        private ObservableCollection<GridPropertiesData> gridListResults = new ObservableCollection<GridPropertiesData>();
        private bool doShowEntries;
        private bool isSelectedType;
        private GridPropertiesData currentComponent;



        public GridComponentTypeData() {
            // The views wrap the initial collections; assigning new collections through the
            // setters leaves these views on the old ones.
            XceedEntriesCollectionView = new DataGridCollectionView(gridListEntries, typeof(GridPropertiesData), false, false);
            XceedResultsCollectionView = new DataGridCollectionView(gridListResults, typeof(GridPropertiesData), false, false);
        }

        /// <summary>
        /// Add an entry to GridListEntries at the specified index
        /// </summary>
        /// <param name="entry"></param>
        /// <param name="index"></param>
        public void AddEntry(GridPropertiesData entry, int index) {
            // An index of -1 appends, matching the -1 returned by RemoveElement when nothing was
            // found, so a removed row can be reinserted at its old place.
            if (index != -1)
                gridListEntries.Insert(index, entry);
            else
                gridListEntries.Add(entry);
           OnPropertyChanged("GridListEntries");
        }

        /// <summary>
        /// Add a result to GridListResults at the specified index
        /// </summary>
        /// <param name="result"></param>
        /// <param name="index"></param>
        public void AddResult(GridPropertiesData result, int index) {
            if (index != -1)
                gridListResults.Insert(index, result);
            else
                gridListResults.Add(result);
           OnPropertyChanged("GridListResults");
        }

        public void SwitchEntryToResultAction(bool showEntries) {
            this.DoShowEntries = showEntries;
        }



        /// <summary>
        /// Remove element with id = removedGuid from entries and returns index
        /// This let us the ability to keep the same row selected to avoid going to storey 2 before the end of a CalculElectrical 
        /// due to improvment of datasource update
        /// </summary>
        /// <param name="removedGuid"></param>
        /// <returns>index : of the removed entry</returns>
        public int RemoveElement(Guid removedGuid) {
            // Only the first match is removed in each list, and the index returned is the entry
            // position; the result position is not reported.
            int index = -1;
            //Removing entry by removedGuid and getting index
            for (int i = 0; i < gridListEntries.Count; i++) {
                GridPropertiesData entry = gridListEntries[i];
                if (entry.ComponentGuid != removedGuid) continue;

                // Safe to remove inside the loop because the loop breaks right after.
                gridListEntries.Remove(entry);
                index = i;
                break;

            }

            //Removing calcul results corresponding to this entry
            for (int i = 0; i < gridListResults.Count; i++) {
                GridPropertiesData result = gridListResults[i];
                if (result.ComponentGuid != removedGuid) continue;

                gridListResults.Remove(result);
                break;
            }

            return index;
        }

        /// <summary>
        /// Move the CollectionView to the next row and select component element of this row
        /// </summary>
        /// <returns></returns>
        public bool MoveNext(object currentItem) {
            // Navigation follows whichever list is shown, entries or results.
            DataGridCollectionView currentView = DoShowEntries ? XceedEntriesCollectionView : XceedResultsCollectionView;

            using (currentView.DeferRefresh()) {
                if (currentView.Count == 0)
                    return false;
                int currentIndex = currentView.IndexOf(currentItem);
                object nextItem;
                // On the last row the same item is selected again, so moving past the end stays
                // put and still returns true.
                if (currentIndex < currentView.Count - 1)
                    nextItem = currentView.GetItemAt(currentIndex + 1);
                else
                    nextItem = currentView.GetItemAt(currentIndex);

                // An item not in the view gives index -1, so the first row (index 0) is selected.
                ChangeSelectedElement(nextItem);
            }

            return true;
        }

        /// <summary>
        /// Move the CollectionView to the previous row and select component element of this row
        /// </summary>
        /// <returns></returns>
        public bool MovePrevious(object currentItem) {
            DataGridCollectionView currentView = DoShowEntries ? XceedEntriesCollectionView : XceedResultsCollectionView;

            using (currentView.DeferRefresh()) {
                int currentIndex = currentView.IndexOf(currentItem);
                object previousItem;
                // Already on the first row, or item not found: nothing is selected and false is
                // returned.
                if (currentIndex < 1)
                    return false;
                previousItem = currentView.GetItemAt(currentIndex - 1);

                ChangeSelectedElement(previousItem);
            }

            return true;
        }

        /// <summary>
        /// Change the selected element only if it's not the same than the current selected value
        /// </summary>
        /// <param name="obj">Object in grid row from wich we want to select component. This object is GridPropertiesData</param>
        public void ChangeSelectedElement(object obj) {
            // A switchboard row is published as a child selection, any other component as a main
            // selection.
            if (obj == null) return;
            Guid selectedGuid = ((GridPropertiesData)obj).ComponentGuid;
            //As the customer put the focus on the datagrid we need to provide a procedure, allowing to change selection even if we didn't change row.
            //to know current selection we use SelectedComponentGuid
            if (selectedGuid != SelectedComponentGuid) {
                // Component is only type-checked, so a null component falls into the
                // main-selection branch.
                if (((GridPropertiesData) obj).Component is NetLVSwitchboard) {
                    PublishSelectedElement(Guid.Empty, selectedGuid);
                } else 
                    PublishSelectedElement(selectedGuid, Guid.Empty);
            }

        }
        
        private void PublishSelectedElement(Guid componentGuid, Guid switchBoardGuid) {
            // NOTE : An empty Collection has been fired on selection changed, because selectedObjects was deleted informations.
            Collection<Guid> selectedObjs = new Collection<Guid>();
            Collection<Guid> selectedChildObjs = new Collection<Guid>();

            //Send selection message
            if (!Equals(componentGuid, Guid.Empty)) {
                selectedObjs.Add(componentGuid);
                // SelectObjects is skipped when this guid is already selected, which stops
                // selection echo loops with SelectionChanged.
                if (SelectedComponentGuid != componentGuid) {
                    GUI.Controller.Session.GuiController.SelectObjects(selectedObjs, null, selectedChildObjs);                    
                }
            }
            else if (!Equals(switchBoardGuid, Guid.Empty)){
                selectedChildObjs.Add(switchBoardGuid);
                if (SelectedComponentGuid != switchBoardGuid) {
                    GUI.Controller.Session.GuiController.SelectObjects(selectedObjs, null, selectedChildObjs);                    
                }
            }
        }

        /// <summary>
        /// The only way to change selected component in this presenter from another module 
        /// when Session.GuiController.SelectionChanged is fired
        /// </summary>
        /// <param name="selectedComponentGuid">This guid could also be empty when user selects root</param>
        public void SelectComponent(Guid selectedComponentGuid) {
            // Stores the guid before searching, so the guard in PublishSelectedElement sees it
            // even when no row matches.
            SelectedComponentGuid = selectedComponentGuid;
            if (SelectedComponentGuid != Guid.Empty) {
                // Searches only the list being shown; if the component is absent CurrentComponent
                // becomes null.
                CurrentComponent = FindElementFromGuid(selectedComponentGuid, DoShowEntries);
            } else {
                CurrentComponent = null;
            }
            // Only the current item is refreshed, never the data source; with an empty guid (root
            // selected) nothing is refreshed.
            PostGridSourceUpdated(new GridSourceUpdatedEventArgs {
                SelectedComponentGuid = selectedComponentGuid,
                DoRefreshDatasource = false,
                DoRefreshCurrentItem = SelectedComponentGuid != Guid.Empty
            });

        }

        /// <summary>
        /// Rebinds only properties flagged as exploitation-mode values, using the new mode; the
        /// rows themselves are kept.
        /// </summary>
        public void UpdateOnlyEmploitationModeValues(Guid newEploitationModeGuid) {
            this.MainExploitationModeId = newEploitationModeGuid;
            UpdateOnlyEmploitationModeValues(gridListEntries);
            UpdateOnlyEmploitationModeValues(gridListResults);
        }

        private void UpdateOnlyEmploitationModeValues(IEnumerable<GridPropertiesData> gridListData) {
            if (gridListData == null) return;
            foreach (GridPropertiesData element in gridListData) {
                ObservableCollection<ElectricalPropertyData> properties = element.ComponentProperties;
                foreach (ElectricalPropertyData dataValue in properties) {
                    if (dataValue.IsExploitationModeValue) {
                        // Component is cast to NetworkItem, so every row here needs a NetworkItem
                        // component.
                        object newDataSource = ElectricalPropertyTools.GetPropertyFromName((NetworkItem)element.Component, dataValue, MainExploitationModeId);
                        dataValue.InitializeDataSource(newDataSource);

                    }
                }
            }
        }

        /// <summary>
        /// Called by the viewModel when Tab level is changed (Tab one to Tab two)
        /// Fire the closing event to avoid updating without the good type of component selected due to asynchronism
        /// data should be refresh by the content manager event ActiveLevelChanged
        /// </summary>
        public void CloseAction() {
            RaiseClosingEvent();
        }

        /// <summary>
        /// Clears the ObservableCollection of GridPropertiesDataItems
        /// </summary>
        public void ClearGrid() {
            // Clears the lists in place so the collection views stay attached; the selection is
            // reset too.
            GridListEntries.Clear();
            GridListResults.Clear();
            SelectedComponentGuid = Guid.Empty;
            CurrentComponent = null;

        }
        /// <summary>
        /// Find a GridDataItem given an guid and whereat is an entry or a result
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="IsEntry"></param>
        /// <returns></returns>
        public GridPropertiesData FindElementFromGuid(Guid guid, bool IsEntry) {
            // Returns the first row with that guid, or null when none matches.
            if (IsEntry)
                return gridListEntries.FirstOrDefault(item => item.ComponentGuid == guid);
            return gridListResults.FirstOrDefault(item => item.ComponentGuid == guid);
        }

        /// <summary>
        /// Exposed as a settable delegate property, not an event, so a plain assignment replaces
        /// all handlers while += adds one.
        /// </summary>
        public EventHandler<EventArgs> ClosingEvent { get; set; }

        protected virtual void RaiseClosingEvent() {
            if (ClosingEvent != null)
                ClosingEvent(this, new EventArgs());
        }

        public event EventHandler<GridSourceUpdatedEventArgs> GridSourceUpdated;

        protected virtual void PostGridSourceUpdated(GridSourceUpdatedEventArgs args) {
            if (GridSourceUpdated != null)
                GridSourceUpdated(this, args);
        }

        #region INotifyPropertyChanged Members
        #pragma warning disable 0067
        public event PropertyChangedEventHandler PropertyChanged;
        #pragma warning restore 0067
        /// <summary>
        /// Only compiled in debug builds; nothing here calls it.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        [System.Diagnostics.DebuggerStepThrough]
        public void VerifyPropertyName(string propertyName) {
            // Verify that the property name matches a real,  
            // public, instance property on this object.
            if (TypeDescriptor.GetProperties(this)[propertyName] == null) {
                System.Diagnostics.Debug.Fail("Invalid property name: " + propertyName);
            }
        }

        /// <summary>
        /// Notifies listeners that a property value has changed.
        /// </summary>
        /// <param name="propertyName">Name of the property used to notify listeners.</param>
        protected void OnPropertyChanged(string propertyName) {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion INotifyPropertyChanged Members
    }

    public class GridSourceUpdatedEventArgs : EventArgs {
        public Guid SelectedComponentGuid { get; set; }
        public bool DoRefreshDatasource { get; set; }
        public bool DoRefreshCurrentItem { get; set; }
    }
}

#endregion EntryInfo
namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleFBGrid.View.Data {
    /// <summary>
    /// One grid row: a component, its guid and its property cells, the first cell always being the
    /// name cell.
    /// </summary>
    public class GridPropertiesData :  INotifyPropertyChanged {

        public Guid ComponentGuid { get; set; }

        public object Component { get; set; }

        public ObservableCollection<ElectricalPropertyData> ComponentProperties { get; set; }

        public bool IsSelectedComponent {
            get { return isSelectedComponent; }
            set {
                isSelectedComponent = value;
                OnPropertyChanged("IsSelectedComponent");
            }
        }

        private bool isSelectedComponent;

        public GridPropertiesData() {

            InitGridData();
        }

        /// <summary>
        /// Component is set before InitGridData runs, so the name cell's DataSource is the
        /// component.
        /// </summary>
        public GridPropertiesData(NetworkItem component, Guid componentGuid) {
            Component = component;
            InitGridData();
            ComponentGuid = componentGuid;
        }

        public void ClearGridData() {
            // Clears every cell including the name cell, and resets the selection flag without
            // raising PropertyChanged.
            ComponentProperties.Clear();
            ComponentGuid = Guid.Empty;
            isSelectedComponent = false;
        }

        private void InitGridData() {
            ComponentProperties = new ObservableCollection<ElectricalPropertyData>();
           
            // Built from the current Component, so its DataSource is whatever Component holds,
            // null from the parameterless constructor.
            ElectricalPropertyData elecProperty = new ElectricalPropertyData();
            elecProperty.DataSource = Component;
            elecProperty.PropertyCellType = ElectricalPropertyCellType.TextBoxComponentName;
            ComponentProperties.Add(elecProperty);
            ComponentGuid = Guid.Empty;
            isSelectedComponent = false;
        }

        #region INotifyPropertyChanged Members
#pragma warning disable 0067
        public event PropertyChangedEventHandler PropertyChanged;
#pragma warning restore 0067
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.Conditional("DEBUG")]
        public void VerifyPropertyName(string propertyName) {
            // Verify that the property name matches a real,  
            // public, instance property on this object.
            if (TypeDescriptor.GetProperties(this)[propertyName] == null) {
                System.Diagnostics.Debug.Fail("Invalid property name: " + propertyName);
            }
        }

        /// <summary>
        /// Notifies listeners that a property value has changed.
        /// </summary>
        /// <param name="propertyName">Name of the property used to notify listeners.</param>
        protected void OnPropertyChanged(string propertyName) {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion INotifyPropertyChanged Members
    }
}
