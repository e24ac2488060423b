using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Wpf.Events;
using Microsoft.Practices.Composite.Wpf.Commands;
using Microsoft.Win32;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Pace.Shell.Model;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.MyEcodialEvent;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
using JaldeMex.CustomerSoftware.SRP.Report;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
    /// <summary>
    /// Presenter behind the report screen. It keeps the list of report rows in step with the
    /// controller's report status list, follows generation progress through aggregated events and
    /// exposes the selected document as a stream for the preview.
    /// </summary>
    public class SE_WPF_ModuleReportPresenter : SRPBaseModuleViewModel, ISE_WPF_ModuleReportPresenter
    {
        private bool _validity;
        private bool _isAllSelected;
        private bool _isAllSelectedVisible;
        private bool _isSelectedTask;
        private ReportViewModel lastGeneratedCurrent;
        private Visibility showTextControl;
        private Visibility hideTextControl;
        private CultureInfoLanguage currentReportCultureInfo;
        private Collection<CultureInfoLanguage> availableReportCultureInfo;
        private Stream reportStream;
        private bool doCalculation;
        private ReportViewModel currentReport;
        private ObservableCollection<ReportViewModel> availableReport;
        private bool canBeExported;

        /// <summary>
        /// ShowTextControl and HideTextControl are always opposites. Setting either one updates the
        /// other and raises change notifications for both.
        /// </summary>
        public Visibility ShowTextControl
        {
            get { return showTextControl; }
            set
            {
                if (showTextControl != value)
                {
                    showTextControl = value;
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
            get { return hideTextControl; }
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

        public CultureInfoLanguage CurrentReportCultureInfo
        {
            get { return currentReportCultureInfo; }
            // A language change deletes the generated files of the old language before the
            // controller switches language, then rebuilds the row list. Setting the same value
            // again only stores it and notifies.
            set
            {
                bool sendUpdateToGui = false;
                if (currentReportCultureInfo != value)
                {
                    // Runs before the new language is stored, so the paths still point at the
                    // files generated for the previous language.
                    ResetMemoryStream();
                    sendUpdateToGui = true;
                }
                
                currentReportCultureInfo = value;
                Session.GuiController.CurrentReportCultureInfo = currentReportCultureInfo;

                if (sendUpdateToGui)
                {
                    Session.GuiController.RefreshReportGenerationBuilder();
                    UpdateRadioButtonAvailablility();
                    CreateReportViewModelList();
                }
                OnPropertyChanged("CurrentReportCultureInfo");
            }
        }

        public Collection<CultureInfoLanguage> AvailableReportCultureInfo
        {
            get { return availableReportCultureInfo; }
            set
            {
                availableReportCultureInfo = value;
                OnPropertyChanged("AvailableReportCultureInfo");
            }
        }

        /// <summary>
        /// Setting a stream shows the preview and enables export; setting null hides the preview
        /// and disables export.
        /// </summary>
        public Stream ReportStream
        {
            get { return reportStream; }
            set
            {
                if (value != null)
                {
                    ShowTextControl = Visibility.Visible;
                }
                else
                {
                    ShowTextControl = Visibility.Hidden;
                }
                reportStream = value;
                OnPropertyChanged("ReportStream");

                CanBeExported = !(reportStream == null);
            }
        }
        public bool DoCalculation
        {
            get { return doCalculation; }
            set
            {
                doCalculation = value;
                OnPropertyChanged("DoCalculation");
            }            
        }

        private bool _isFullReportGeneration = true;
        public ReportViewModel LastReport
        {
            get { return lastGeneratedCurrent; }
            set
            {
                lastGeneratedCurrent = value;
                OnPropertyChanged("LastReport");
            }
        }

        public ReportViewModel CurrentReport
        {
            get { return currentReport; }
            set
            {
                currentReport = value;
                OnPropertyChanged("CurrentReport");
                
                // A row without a generated file path only updates the selection and leaves the
                // preview stream as it is.
                if(currentReport == null || currentReport.ReportItemModel == null || string.IsNullOrEmpty(currentReport.ReportItemModel.Path))
                {
                    return;
                }
            
               
                try
                {
                    // The document is read from the item path with ".doc" appended. The whole file
                    // is copied into memory so the preview does not hold the file open, which lets
                    // ResetMemoryStream delete it later.
                    FileStream fs = File.OpenRead(currentReport.ReportItemModel.Path + ".doc");
                    MemoryStream ms = new MemoryStream();
                    // SetLength sizes the buffer so GetBuffer exposes the full file length. The
                    // cast to int limits this to files under 2 GB.
                    ms.SetLength(fs.Length);
                    fs.Read(ms.GetBuffer(), 0, (int)fs.Length);
                    ms.Flush();
                    fs.Close();
                    ReportStream = ms;
               }
                catch (Exception)
                {
                    throw;
                }                   
            }
        }

        public ObservableCollection<ReportViewModel> AvailableReportInfo 
        {
            get { return availableReport; }
            set
            {
                availableReport = value;
                OnPropertyChanged("AvailableReportInfo");
                
            }
        }
        
        public bool IsAllSelected
        {
            get { return _isAllSelected; }
            set
            {
                _isAllSelected = value;
                OnPropertyChanged("IsAllSelected");
                SetAllSelected(value);
            }
        }
        public bool IsAllSelectedVisible
        {
            get { return _isAllSelectedVisible; }
            set
            {
                _isAllSelectedVisible = value;
                OnPropertyChanged("IsAllSelectedVisible");
            }
        }

        /// <summary>
        /// Switching between full and partial mode rebuilds the row list. In partial mode the
        /// "select all" box becomes visible.
        /// </summary>
        public bool IsFullReportGeneration
        {
            get { return _isFullReportGeneration; }
            set
            {
                _isFullReportGeneration = value;
                OnPropertyChanged("IsFullReportGeneration");
                IsAllSelectedVisible = !value;

                CreateReportViewModelList();
            }
        }

        /// <summary>
        /// Applies the same mode change as IsFullReportGeneration but raises no notification for
        /// the mode property itself.
        /// </summary>
        public void SetIsFullReportGenerationWithoutPropertyChanged (bool value)
        {
            _isFullReportGeneration = value;
            IsAllSelectedVisible = !value;
            CreateReportViewModelList();
        }
        
        public DelegateCommand<object> PrintReportCommandDelegate { get; private set; }

        public bool CanDoPrintReportCommandDelegate(object arg)
        {
            return true;
        }

        public void DoPrintReportCommandDelegate(object obj)
        {
            
        }

        public DelegateCommand<object> PreviewReportCommandDelegate { get; private set; }

        public bool CanDoPreviewReportCommandDelegate(object arg)
        {
            return true;
        }

        public void DoPreviewReportCommandDelegate(object obj)
        {

            EventAggregator.GetEvent<GenerateGeneralReportEvent>().Publish(new GenerateGeneralReportEventArgs());
        }


        public DelegateCommand<object> ExportReportCommandDelegate { get; private set; }

        public bool CanDoExportReportCommandDelegate(object arg)
        {
            return true;
        }

       
        
        public bool CanBeExported
        {
            get { return canBeExported; }
            set
            {
                canBeExported = value;
                OnPropertyChanged("CanBeExported");
            }
        }

        public void DoExportReportCommandDelegate(object obj)
        {
            
            ExportReport();
        }
        
        public DelegateCommand<object> GenerateReportCommandDelegate { get; private set; }

        public bool CanDoGenerateReportCommandDelegate(object arg)
        {
            // Generation is blocked while a report is in progress. SetStartOnReport clears the
            // flag and the end and cancel handlers set it again.
            return CanBeGenerated;
        }
        
        private bool canBeGenerated = true;
        public bool CanBeGenerated
        {
            get { return canBeGenerated; }
            set
            {
                canBeGenerated = value;
                OnPropertyChanged("CanBeGenerated");
                GenerateReportCommandDelegate.RaiseCanExecuteChanged();
            }
        }

        public void DoGenerateReportCommandDelegate(object obj)
        {
            GenerateReport();
        }

        public SE_WPF_ModuleReportPresenter(IEventAggregator eventaggregator)
            : base(eventaggregator)
        {
            PrintReportCommandDelegate = new DelegateCommand<object>(DoPrintReportCommandDelegate, CanDoPrintReportCommandDelegate);
            PreviewReportCommandDelegate = new DelegateCommand<object>(DoPreviewReportCommandDelegate, CanDoPreviewReportCommandDelegate);
            ExportReportCommandDelegate = new DelegateCommand<object>(DoExportReportCommandDelegate, CanDoExportReportCommandDelegate);
            GenerateReportCommandDelegate = new DelegateCommand<object>(DoGenerateReportCommandDelegate, CanDoGenerateReportCommandDelegate);
            // Subscribe to newProject event raised by Presentation layer.
            EventAggregator.GetEvent<NewProjectCompletedEvent>().Subscribe(NewProjectHandler, ThreadOption.UIThread, false);
            EventAggregator.GetEvent<GeneralReportChangedEvent>().Subscribe(GeneralReportChangedEventHandler, ThreadOption.UIThread, false);
            EventAggregator.GetEvent<SelectedTaskChangedEvent2>().Subscribe(SelectedTaskChangedEvent2Handler, ThreadOption.UIThread, false);
            EventAggregator.GetEvent<GeneralReportUpdateEvent>().Subscribe(GenerateReportChangedEvent2Handler, ThreadOption.UIThread, false);
            EventAggregator.GetEvent<SolutionValidityChangedEvent>().Subscribe(SolutionValidityChangedEvent2Handler, ThreadOption.UIThread, false);

            Session.ProjectHasChanged += new EventHandler<ProjectHasChangedEventArgs>(Session_ProjectHasChanged);
        }

        /// <summary>
        /// Handles the ProjectHasChanged event of the Session control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="JaldeMex.CustomerSoftware.SRP.GUI.Controller.ProjectHasChangedEventArgs"/> instance containing the event data.</param>
        void Session_ProjectHasChanged(object sender, ProjectHasChangedEventArgs e)
        {
            // Regenerates only when the project really changed and the report task is the one
            // shown. Otherwise the list is rebuilt the next time the task is selected while the
            // solution is invalid.
            if (Session.IsCurrentProjectModified && _isSelectedTask)
            {
                ResetMemoryStream();
                Session.GuiController.RefreshReportGenerationBuilder();
                UpdateRadioButtonAvailablility();
                CreateReportViewModelList();
            }
        }

        private void NewProjectHandler(NewProjectCompletedEventArgs e)
        {
            ClearReport();
        }

        public virtual void DisableInterfaceHandler(DisableInterfaceEventArgs arg)
        {
            IsViewEnable = !arg.IsViewDisable;
        }

        private void GeneralReportChangedEventHandler(GeneralReportChangedEventArgs e)
        {
            ReportStream = e.GeneralReportStream;
        }

        private void SelectedTaskChangedEvent2Handler(SelectedTaskChangedEventArgs e)
        {
            var task = e.UserTask as IUserTask;
            if (task != null)
            {
                // Only the task with id "TaskId_Report" marks this screen active. An event with no
                // IUserTask leaves the flag unchanged.
                if (task.Id == "TaskId_Report")
                {
                    _isSelectedTask = true;
                    AvailableReportCultureInfo = new Collection<CultureInfoLanguage>(new List<CultureInfoLanguage>(Session.GuiController.AvailableReportCultureInfo.Values));
                    CurrentReportCultureInfo = Session.GuiController.CurrentReportCultureInfo;
                    
                    // The list is rebuilt only after the solution has been reported invalid, or on
                    // the first activation, because _validity starts false.
                    if (!_validity)
                    {
                        ResetMemoryStream();
                        Session.GuiController.RefreshReportGenerationBuilder();
                        UpdateRadioButtonAvailablility();
                        CreateReportViewModelList();
                        _validity = true;
                    }

                    Session.GuiController.ReinitDiagrammSnapshot();
                    return;
                }
                _isSelectedTask = false;
            }
 
        }

        private void SolutionValidityChangedEvent2Handler(SolutionValidityChangedEventArgs e)
        {
            // Only an invalid solution discards output. A valid one is recorded on the next task
            // activation, not here.
            if (e != null && !e.Validity)
            {
                ResetMemoryStream();
                _validity = e.Validity;
            }
        }

        /// <summary>
        /// Deletes the ".doc" and ".jpg" files next to each row's path and clears the preview. A
        /// row whose ReportItemModel is null would throw here.
        /// </summary>
        private void ResetMemoryStream()
        {
            if (AvailableReportInfo != null)
            {
                foreach (var t in AvailableReportInfo)
                {
                    if (!string.IsNullOrEmpty(t.ReportItemModel.Path))
                    {
                        if (File.Exists(t.ReportItemModel.Path + ".doc"))
                        {
                            File.Delete(t.ReportItemModel.Path + ".doc");
                        }
                        if (File.Exists(t.ReportItemModel.Path + ".jpg"))
                        {
                            File.Delete(t.ReportItemModel.Path + ".jpg");
                        }

                    }
                }
            }
            ReportStream = null;
        }
        private void GenerateReportChangedEvent2Handler(GeneralReportUpdateEventArgs e)
        {
            switch (e.Type)
            {
                case GeneralReportUpdateEventType.Start:
                    SetStartOnReport(e.ReportId);                    
                    break;
                case GeneralReportUpdateEventType.End:
                    SetEndOnReport(e.ReportId);
               
                    break;
                case GeneralReportUpdateEventType.Cancel:
                    SetCancelOnReport(e.ReportId);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Marks the matching row finished and shows it in the preview unless a finished report is
        /// already shown. It then asks the controller to continue generation.
        /// </summary>
        private void SetEndOnReport(Guid id)
        {
            ReportViewModel reportMatch = null;
            foreach (var t in AvailableReportInfo)
            {
                if (t.ReportItemModel.Id == id)
                {
                    reportMatch = t;
                    break;
                }
            }
            if (reportMatch != null)
            {
                reportMatch.CanBeStopped = false;
                reportMatch.TimeWatch.Stop();
                reportMatch.ReportItemModel.Status = ReportGenerationStatus.Finished;
                reportMatch.OnProperty();
                // LastReport keeps the report that was shown before this completion.
                LastReport = CurrentReport;
                if(CurrentReport == null || CurrentReport.Status != ReportGenerationStatus.Finished)
                {
                    CurrentReport = reportMatch;
                }
                TimeSpan ts = reportMatch.TimeWatch.Elapsed;
                // Hours are shown without days. For example, 1 day 2 h 3 min 4 s is shown as
                // "02:03:04".
                reportMatch.Time = String.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds);
            }

            CanBeGenerated = true;
            GenerateReport();
        }
        /// <summary>
        /// A cancelled row is unchecked, so it is left out of the next run and out of export.
        /// </summary>
        private void SetCancelOnReport(Guid id)
        {
            ReportViewModel reportMatch = null;
            foreach (var t in AvailableReportInfo)
            {
                if (t.ReportItemModel.Id == id)
                {
                    reportMatch = t;
                    break;
                }
            }
            if (reportMatch != null)
            {
                reportMatch.IsChecked = false;
                reportMatch.CanBeStopped = false;
                reportMatch.TimeWatch.Stop();
                reportMatch.ReportItemModel.Status = ReportGenerationStatus.Canceled;
                reportMatch.OnProperty();
                
                TimeSpan ts = reportMatch.TimeWatch.Elapsed;
                reportMatch.Time = String.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds);
            }

            CanBeGenerated = true;
            // Generation starts again after a cancel too. This lets the controller go on with any
            // remaining checked reports.
            GenerateReport();
        }
        /// <summary>
        /// Locks generation and starts the row's stopwatch. The stopwatch is never reset, so a
        /// rerun adds to the earlier time.
        /// </summary>
        private void SetStartOnReport(Guid reportId)
        {
            CanBeGenerated = false;
            foreach (var t in AvailableReportInfo)
            {
                if (t.ReportItemModel.Id == reportId)
                {
                    t.ReportItemModel.Status = ReportGenerationStatus.InProgress;
                    t.CanBeStopped = true;
                    t.OnProperty();
                    t.IsCancelAvailable = false;
                    t.TimeWatch.Start();
                }
            }
        }
        private void UpdateRadioButtonAvailablility()
        {
            // When the full report is missing or disabled, the screen is forced into partial mode
            // with every entry selected.
            bool isAvailable = Session.GuiController.ReportStatusList.Exists(x => x.Name == ReportItem.FullReportName && x.IsEnabled);

            if (!isAvailable)
            {
                IsFullReportGeneration = false;
                IsAllSelectedVisible = true;
                IsAllSelected = true;
            }
        }
        /// <summary>
        /// In full mode only the full report row is listed. In partial mode every other row is
        /// listed. Items left out are unchecked on the model so the controller skips them.
        /// </summary>
        private void CreateReportViewModelList()
        {
            if (Session.GuiController.ReportStatusList != null)
            {
                AvailableReportInfo = new ObservableCollection<ReportViewModel>();
                foreach (var t in Session.GuiController.ReportStatusList)
                {
                    if (IsFullReportGeneration)
                    {
                        if (t.Name == ReportItem.FullReportName)
                        {
                            
                            // New rows start checked. Their IsChecked setter marks each unfinished
                            // item Selected.
                            AvailableReportInfo.Add(new ReportViewModel { IsCancelAvailable = true, ReportItemModel = t, ReportName = t.Name, Enabled = t.IsEnabled, IsChecked = true });
                            
                        }
                        else
                        {
                            t.IsChecked = false;
                        }
                    }
                    else
                    {
                        if (t.Name != ReportItem.FullReportName)
                        {
                            AvailableReportInfo.Add(new ReportViewModel { IsCancelAvailable = true, ReportItemModel = t, ReportName = t.Name, Enabled = t.IsEnabled, IsChecked = true });
                        }
                        else
                        {
                            t.IsChecked = false;
                        }
                    }
                }
                // Re-checking everything through SetAllSelected unchecks disabled items even
                // though they are still listed.
                IsAllSelected = true;
                OnPropertyChanged("AvailableReportInfo");
            }
        }

        /// <summary>
        /// Only checked rows that have finished are exported. An empty list is passed on unchanged.
        /// </summary>
        private void ExportReport()
        {
            List<ReportItem> reportCheckedToExport = new List<ReportItem>();
            foreach (var t in AvailableReportInfo)
            {
                if (t.IsChecked && t.ReportItemModel.Status == ReportGenerationStatus.Finished)
                {
                    reportCheckedToExport.Add(t.ReportItemModel);
                }
            }
            Session.GuiController.ExportReport(reportCheckedToExport);
        }

        private void GenerateReport()
        {
            Session.GuiController.GendocReportBuilder_ReportGenerationStart();
        }
        
        private void SetAllSelected(bool value)
        {
            if (IsFullReportGeneration)
            {
                foreach (var t in AvailableReportInfo)
                {
                    // Disabled items and items belonging to the other mode are always unchecked,
                    // whatever value is passed.
                    if (t.ReportItemModel.IsEnabled && t.ReportItemModel.Name == ReportItem.FullReportName)
                    {
                        t.IsChecked = value;
                    }
                    else
                    {
                        t.IsChecked = false;
                    }
                }
            }
            else
            {
                foreach (var t in AvailableReportInfo)
                {
                    if (t.ReportItemModel.IsEnabled && t.ReportItemModel.Name != ReportItem.FullReportName)
                    {
                        t.IsChecked = value;
                    }
                    else
                    {
                        t.IsChecked = false;
                    }
                }
            }
            
        }

        #region privatemethod
        /// <summary>
        /// Returns an empty string when the dialog is cancelled. The current directory is restored
        /// because the save dialog can change it.
        /// </summary>
        static string BrowseDialog(string title)
        {
            string result = String.Empty;
            string oldDirectory = Environment.CurrentDirectory;
            FileDialog dlg = new SaveFileDialog();
            string reportDefaultName = SeLocExtension.GetStringFromKey("Report_DefaultName", SE_WPF_ModuleReportView.ReportViewResourceManager);
            if(Session.CurrentKernelProject.CurrentElectricalNetwork != null)
            {
                // The network name replaces the localized default file name whenever a network
                // exists.
                reportDefaultName = Session.CurrentKernelProject.CurrentElectricalNetwork.Name.Value;
            }
            
            dlg.Title = title;
            dlg.DefaultExt = "";
            dlg.FileName = reportDefaultName;
            dlg.Filter = "MS Word (*.doc)|*.doc|All Files (*.*)|*.*";
            bool? dialogResult = dlg.ShowDialog();
            if (dialogResult.HasValue && dialogResult.Value)
            {
                result = dlg.FileName;
            }
            Environment.CurrentDirectory = oldDirectory;
            return result;
        }
        
        private void ClearReport()
        {
            ReportStream = null;
        }

        #endregion


    }
}
