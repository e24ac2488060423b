using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using static JaldeMex.CustomerSoftware.SRP.GUI.Controller.Session;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Data;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Tools;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleFBtree.View.Data
{
    /// <summary>
    /// Holds two lists of rows for the selected circuit: general properties and per-component
    /// properties.
    /// </summary>
    [Serializable()]
    public class TreePropertiesDatas : INotifyPropertyChanged
    {
        private string circuitName;
        private ObservableCollection<TreePropertiesData> generalPropertiesData;
        private ObservableCollection<TreePropertiesData> componentPropertiesData;

        public string CircuitName
        {
            get { return circuitName; }
            set
            {
                this.circuitName = value;
                this.OnPropertyChanged("CircuitName");
            }
        }

        /// <summary>
        /// Both collections have getters only; they are created once in InitData and afterwards
        /// only cleared or appended to, never replaced.
        /// </summary>
        public ObservableCollection<TreePropertiesData> GeneralPropertiesData
        {
            get { return generalPropertiesData; }
        }

        public ObservableCollection<TreePropertiesData> ComponentPropertiesData
        {
            get { return componentPropertiesData; }
        }

        public TreePropertiesDatas()
        {
            this.InitData();
        }

        /// <summary>
        /// Each row is emptied before the list is cleared, so bindings that still hold a row see
        /// empty collections.
        /// </summary>
        public void ClearData()
        {
            if (ComponentPropertiesData != null)
            {
                // The count is read once; ClearTreeData must not add rows to or remove rows from
                // this list while the loop runs.
                var iCount = componentPropertiesData.Count;
                for (int i = 0; i < iCount; i++)
                {
                    ComponentPropertiesData[i].ClearTreeData();
                }
                ComponentPropertiesData.Clear();
            }
            if (GeneralPropertiesData != null)
            {
                var iCount = generalPropertiesData.Count;
                for (int i = 0; i < iCount; i++)
                {
                    GeneralPropertiesData[i].ClearTreeData();
                }
                GeneralPropertiesData.Clear();
            }
        }

        /// <summary>
        /// Creates only the lists that are missing, so calling it again keeps existing rows and
        /// their bindings.
        /// </summary>
        public void InitData()
        {
            if (componentPropertiesData == null)
            {
                componentPropertiesData = new ObservableCollection<TreePropertiesData>();
            }
            if (generalPropertiesData == null)
            {
                generalPropertiesData = new ObservableCollection<TreePropertiesData>();
            }
        }

        /// <summary>
        /// InitData must have run before this; the constructor guarantees that.
        /// </summary>
        public void AddGeneralProperties(TreePropertiesData data)
        {
            generalPropertiesData.Add(data);
        }

        public void AddComponentProperties(TreePropertiesData data)
        {
            componentPropertiesData.Add(data);
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Compiled out outside DEBUG builds; in a DEBUG build a property name with no matching
        /// public property trips an assertion.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        [System.Diagnostics.DebuggerStepThrough]
        public void VerifyPropertyName(string propertyName)
        {
            if (TypeDescriptor.GetProperties(this)[propertyName] == null)
            {
                System.Diagnostics.Debug.Fail("Invalid property name: " + propertyName);
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            VerifyPropertyName(propertyName);
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion //INotifyPropertyChanged Members
    }


    /// <summary>
    /// One row in the tree: the entries, results, RCD and contactor results of one component.
    /// </summary>
    [Serializable()]
    public class TreePropertiesData : INotifyPropertyChanged
    {
        /// <summary>
        /// The handler is not serialized, so listeners are not carried into a serialized copy and
        /// the event starts with no handlers.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _PropertyChanged;
        private string componentFirstLabel;
        private bool isWholeCircuitSelected;

        public ObservableCollection<ElectricalPropertyData> ComponentEntries { get; set; }

        public ObservableCollection<ElectricalPropertyData> ComponentRcdResults { get; set; }

        public ObservableCollection<ElectricalPropertyData> ComponentContactorResults { get; set; }

        public ObservableCollection<ElectricalPropertyData> ComponentResults { get; set; }

        public bool IsNotGeneralProperty { get; set; }

        public string ComponentFirstLabel
        {
            get { return componentFirstLabel; }
            set
            {
                this.componentFirstLabel = value;
                this.OnPropertyChanged("ComponentFirstLabel");
            }
        }

        public Guid ComponentGuid { get; set;}

        public object Component { get; set; }

        public IHasRcdResult HasRCDComponent { get; set; }

        public IHasContactorResult HasContactorComponent { get; set; }

        public object ElectricalNetworkComponent { get; set; }

        public JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.DisplayResult DisplayedResult { get; set; }

        public bool IsWholeCircuitSelected
        {
            get { return isWholeCircuitSelected; }
            set
            {
                // Raises a notification only on a real change, which prevents redundant refreshes
                // when IsSelectedComponent sets it again.
                if (isWholeCircuitSelected != value)
                {
                    isWholeCircuitSelected = value;
                    OnPropertyChanged("IsWholeCircuitSelected");
                }
            }
        }

        private bool isSelectedComponent;

        /// <summary>
        /// Selecting a FunctionalBlock also marks the whole circuit as selected; deselecting, or
        /// any other component type, clears that flag.
        /// </summary>
        public bool IsSelectedComponent
        {
            get { return isSelectedComponent;}
            set
            {
                isSelectedComponent = value;
                this.IsWholeCircuitSelected = (this.Component is FunctionalBlock) && value;
                this.OnPropertyChanged("IsSelectedComponent");
            }
        }

        public JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.RcdDisplayResult RcdDisplayedResult
        {
            get; set;
        }

        public JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.ContactorDisplayResult ContactorDisplayedResult
        { 
            get; set;
        }

        public TreePropertiesData()
        {
            this.InitTreeData();
        }

        /// <summary>
        /// Clears the collections in place rather than replacing them, so bound views keep their
        /// sources; the selection backing field is set directly, so no IsSelectedComponent notification is sent.
        /// </summary>
        public void ClearTreeData()
        {
            ComponentEntries.Clear();
            ComponentResults.Clear();
            ComponentRcdResults.Clear();
            ComponentContactorResults.Clear();
            ComponentGuid = Guid.Empty;
            isSelectedComponent = false;
            this.IsWholeCircuitSelected = false;
        }

        private void InitTreeData()
        {
            ComponentEntries = new ObservableCollection<ElectricalPropertyData>();
            ComponentResults = new ObservableCollection<ElectricalPropertyData>();
            ComponentRcdResults = new ObservableCollection<ElectricalPropertyData>();
            ComponentContactorResults = new ObservableCollection<ElectricalPropertyData>();
            ComponentGuid = Guid.Empty;
            isSelectedComponent = false;
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _PropertyChanged += value; }
            remove { _PropertyChanged -= value; }
        }

        [System.Diagnostics.Conditional("DEBUG")]
        [System.Diagnostics.DebuggerStepThrough]
        public void VerifyPropertyName(string propertyName)
        {
            if (TypeDescriptor.GetProperties(this)[propertyName] == null)
            {
                System.Diagnostics.Debug.Fail("Invalid property name: " + propertyName);
            }
        }

        /// <summary>
        /// Unlike TreePropertiesDatas, this does not call VerifyPropertyName, so misspelled names
        /// are not caught even in DEBUG.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (_PropertyChanged != null)
            {
                _PropertyChanged(this,
                    new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion //INotifyPropertyChanged Members
    }
}
