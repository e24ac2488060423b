using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Reflection;
using Microsoft.Practices.Composite.Wpf.Commands;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
using JaldeMex.CustomerSoftware.SRP.Report;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
    /// <summary>
    /// One row of the report list, wrapping a controller ReportItem. It needs ReportItemModel
    /// before IsChecked, ReportName, Status or IsEditable are used.
    /// </summary>
    public class ReportViewModel : INotifyPropertyChanged
    {
        
        public ReportViewModel()
        {
            StopReportCommandDelegate = new DelegateCommand<object>(DoStopReportCommandDelegate, CanDoStopReportCommandDelegate);
        }

        private ReportItem reportItemModel;
        private string _reportName;
        private bool _enabled = true;
        private string _time = "";
        private Stopwatch timeWatch = new Stopwatch();
        private bool _isCancelAvailable;
        
        public bool IsEditable
        {
            get
            {
                // Rows cannot be edited while a report is running or after it has finished.
                return ReportItemModel.Status != ReportGenerationStatus.Finished && ReportItemModel.Status != ReportGenerationStatus.InProgress;
            }
        }

        public Stopwatch TimeWatch
        {
            get { return timeWatch; }
            set { timeWatch = value; }
        }

        public ReportGenerationStatus Status
        {
            get { return reportItemModel.Status; }
        }
        public string Time
        {
            get { return _time; }
            set 
            { 
                _time = value;
                OnPropertyChanged("Time");
            }
        }
        public bool Enabled
        {
            get { return _enabled; }
            set 
            { 
                _enabled = value;
                OnPropertyChanged("Enabled");
            }
        }
        public bool IsCancelAvailable
        {
            get { return _isCancelAvailable; }
            set 
            {
                _isCancelAvailable = value;
                OnPropertyChanged("IsCancelAvailable");
            }
        }
         
        public ReportItem ReportItemModel
        {
            get { return reportItemModel; }
            set { reportItemModel = value;
            OnPropertyChanged("ReportItemModel");
            }
        }
        
        private bool _isChecked = true;
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                OnPropertyChanged("IsChecked");
                
                // A finished item keeps its Finished status when it is checked or unchecked, so
                // its output stays exportable. Any other status follows the check state.
                if(value)
                {
                    if(ReportItemModel.Status != ReportGenerationStatus.Finished)
                    {
                        ReportItemModel.Status = ReportGenerationStatus.Selected;
                        ReportItemModel.IsChecked = true;
                        OnPropertyChanged("Status");
                    }
                    
                }
                else
                {
                    if(ReportItemModel.Status != ReportGenerationStatus.Finished)
                    {
                        ReportItemModel.Status = ReportGenerationStatus.NotSelected;
                        ReportItemModel.IsChecked = false;
                        OnPropertyChanged("Status");
                    }                   
                    
                }
            }
        }
        
        public string ReportName
        {
            get { return _reportName; }
            set { _reportName = value; 
            OnPropertyChanged("ReportName"); 
            // The name is written through to the model item, so ReportItemModel must be assigned
            // before ReportName in an object initializer.
            ReportItemModel.Name = value;
            }
        }

        /// <summary>
        /// Raises notifications for Status and IsEditable after the model status is changed from
        /// outside.
        /// </summary>
        public void OnProperty()
        {
            OnPropertyChanged("Status");
            OnPropertyChanged("IsEditable");
        }

        #region StopReport

        /// <summary>
        /// Stop command
        /// </summary>
        public DelegateCommand<object> StopReportCommandDelegate { get; private set; }
        public bool CanDoStopReportCommandDelegate(object arg)
        {
            return true;
        }

        public bool CanBeStopped
        {
            get { return canBeStopped; }
            set
            {
                canBeStopped = value;
                OnPropertyChanged("CanBeStopped");
               
            }
        }
        
        public void DoStopReportCommandDelegate(object obj)
        {
            // Cancelling goes to the controller's current generation rather than to this row. The
            // controller reports back through a Cancel event.
            if (CanBeStopped)
            {
                Session.GuiController.GendocReportBuilder_ReportGenerationCancel();
            }
        }
        private bool canBeStopped;
        #endregion
        
        #region INotifyPropertyChanged Members

        [field: NonSerialized]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public void VerifyPropertyName(string propertyName)
        {
            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(this)[propertyName];
        }

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
            
        }


        #endregion
    }

}
