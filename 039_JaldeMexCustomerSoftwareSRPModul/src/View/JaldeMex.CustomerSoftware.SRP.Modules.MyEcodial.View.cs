using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml.Linq;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Wpf.Commands;
using Microsoft.Practices.Composite.Wpf.Events;
using JaldeMex.CustomerSoftware.IdqsFoundations.ContactManagement;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Events;
using JaldeMex.CustomerSoftware.Pace.QuestionForms;
using JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Helpers;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller.Resources;
using static JaldeMex.CustomerSoftware.SRP.GUI.Controller.Session;
using JaldeMex.CustomerSoftware.SRP.Infrastructure.CommonTools;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Data;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleFBGrid.View.Data;
using JaldeMex.CustomerSoftware.SRP.Modules.Tools;
using JaldeMex.SRP.ExcelWrapper;
using ElectricalEquipment = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
    /// <summary>
    /// Presenter for ModuleFBGrid
    /// <remarks>
    /// The goal of this presenter is to manage the events (Prism Events) that it's needed for managing the ModuleFBGrid
    /// </remarks>
    /// </summary>
    public class SE_WPF_ModuleFBGridPresenter : SRPBaseModuleViewModel, ISE_WPF_ModuleFBGridPresenter, IDisposable
    {
        #region Private Readonly Constant Fields

        private readonly string CONST_ResultLockShortLabel;
        private readonly string CONST_RcdResultLockShortLabel;
        private readonly string CONST_ManualChoice;
        private readonly string CONST_NonApplicableCellValue;
        #endregion
        #region Private Static Fields

        /// <summary>
        /// Parsed grid description roots, keyed by full file path, shared by every presenter
        /// instance so each file is loaded from disk once per process. The cached XElement is
        /// returned as is, so the same tree is used by every instance.
        /// </summary>
        private static readonly Dictionary<string, XElement> xmlCache = new Dictionary<string, XElement>();

        #endregion

        #region Private Fields

        private bool isInit;
        private ProgressBar _calculationProgressBar;
        private AdornerLayer mainAdornerLayer;
        private DialogAdorner dailogAdorner;
        private BackgroundWorker _workerProcess;
        private DialogWindow _exportWindow;

        private readonly Dictionary<string, GridComponentTypeData> componentTypeDictionnary = new Dictionary<string, GridComponentTypeData>();
        private ObservableCollection<GridComponentTypeData> componentTypeListData = new ObservableCollection<GridComponentTypeData>();

        private bool doShowEntries = true;

        private Guid mainExploitationModeId;
        private readonly XElement xElement;

        #endregion

        #region Public Properties

        public DelegateCommand<object> SelectTypeCommandDelegate { get; private set; }

        public void DoSelectTypeCommandDelegate(object obj)
        {
            if (obj is GridComponentTypeData)
            {
                SelectTypeCommandAction((obj as GridComponentTypeData).ComponentType);
            }
            else if (obj is Type)
            {
                this.SelectTypeCommandAction(obj as Type);
            }
        }

        public Guid SelectedComponentGuid { get; set; }

        private Type GridSelectedType { get; set; }

        private Type selectedComponentType;

        private bool anyResults;

        public bool AnyResults
        {
            get
            {
                return anyResults;
            }

            set
            {
                anyResults = value;
                OnPropertyChanged("AnyResults");
            }
        }

        private ShematicSelectionChangedEventArgs lastShematicSelectionArgs;

        public ObservableCollection<GridComponentTypeData> ComponentTypeListData
        {
            get
            {
                return componentTypeListData;
            }

            set
            {
                componentTypeListData = value;
                OnPropertyChanged("ComponentTypeListData");
            }
        }

        private bool anyDatas;

        public bool AnyDatas
        {
            get
            {
                return anyDatas;
            }

            set
            {
                anyDatas = value;
                OnPropertyChanged("AnyDatas");
            }
        }

        public bool DoShowEntries
        {
            get
            {
                return doShowEntries;
            }

            set
            {
                doShowEntries = value;
                OnPropertyChanged("DoShowEntries");
            }
        }

        private bool doShowResults;
        public bool DoShowResults
        {
            get
            {
                return doShowResults;
            }

            set
            {
                doShowResults = value;
                OnPropertyChanged("DoShowResults");
            }
        }

        private GridComponentTypeData currentComponentTypeData;
        public GridComponentTypeData CurrentComponentTypeData
        {
            get
            {
                return currentComponentTypeData;
            }
            set
            {
                if (!ReferenceEquals(currentComponentTypeData, value))
                {
                    // Before InitDataGrid has run, a selection pushed from the view is ignored and
                    // the backing field is left unchanged. InitDataGrid clears isInit around
                    // UpdateSelectorCurrentType so its own selection change does not come back
                    // here.
                    if (!isInit)
                    {
                        return;
                    }
                    currentComponentTypeData = value;
                    // The field is assigned before DoSelectTypeCommandDelegate so that
                    // UpdateSelectorCurrentType sees the new value. That call also sets the field
                    // again and raises the change notification a second time.
                    DoSelectTypeCommandDelegate(CurrentComponentTypeData);
                    OnPropertyChanged("CurrentComponentTypeData");
                }
            }
        }

        private int currentIndexComponentTypeData;

        public int CurrentIndexComponentTypeData
        {
            get
            {
                return currentIndexComponentTypeData;
            }
            set
            {
                currentIndexComponentTypeData = value;
                OnPropertyChanged("CurrentIndexComponentTypeData");
            }
        }

        #endregion

        #region Constructor
        public SE_WPF_ModuleFBGridPresenter(IEventAggregator eventaggregator)
            : base(eventaggregator)
        {
            isInit = false;
            SelectTypeCommandDelegate = new DelegateCommand<object>(this.DoSelectTypeCommandDelegate);
            CONST_NonApplicableCellValue = JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools.SeLocExtension.GetStringFromKey("Grid_NonApplicable", SE_WPF_ModuleFBGridView.FBGridViewResourceManager);
            CONST_ResultLockShortLabel = JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools.SeLocExtension.GetStringFromKey("Grid_ResultLockShortLabel", SE_WPF_ModuleFBGridView.FBGridViewResourceManager);
            CONST_RcdResultLockShortLabel = JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools.SeLocExtension.GetStringFromKey("Grid_RcdResultLockShortLabel", SE_WPF_ModuleFBGridView.FBGridViewResourceManager);
            CONST_ManualChoice = JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools.SeLocExtension.GetStringFromKey("Grid_ResultManualChoiceHyperlink", SE_WPF_ModuleFBGridView.FBGridViewResourceManager);
            mainExploitationModeId = Guid.Empty;
            xElement = ReadDescriptionFile();
            DoShowEntries = true;
            DoShowResults = false;
            InitComponentTypeList(); // Globalement ici on appel une fois la collection pour tous les modèles.
            EventAggregator.GetEvent<SubViewChangedEvent>().Subscribe(SubViewChangedEventHandler, ThreadOption.UIThread);
            EventAggregator.GetEvent<NewProjectCompletedEvent>().Subscribe(NewProjectHandler, ThreadOption.UIThread, false);
            EventAggregator.GetEvent<AppClosingEvent>().Subscribe(AppClosingHandler, ThreadOption.UIThread, false);
            EventAggregator.GetEvent<ShematicSelectionChangedEvent>().Subscribe(ShematicSelectionChangedHandler, ThreadOption.UIThread, false);
            EventAggregator.GetEvent<AddComponentEvent>().Subscribe(AddComponentEventHandler, ThreadOption.UIThread, false);
            EventAggregator.GetEvent<RemoveComponentEvent>().Subscribe(RemoveComponentEventHandler, ThreadOption.UIThread, false);
            EventAggregator.GetEvent<SelectedExploitationModeChangedEvent>().Subscribe(SelectedExpModeChangedEventHandler, ThreadOption.UIThread);
            EventAggregator.GetEvent<SwitchEntryResultEvent>().Subscribe(SwitchEntryResultEventHandler, ThreadOption.UIThread, false);
            EventAggregator.GetEvent<ConnectionChangedEvent>().Subscribe(ConnectionChangedEventHandler, ThreadOption.UIThread, false);
            EventAggregator.GetEvent<ExportToExcelGridResultEvent>().Subscribe(ExcelExportServiceProvider, ThreadOption.UIThread, false);
        }
        #endregion

        #region Update components

        private void ExcelExportServiceProvider(ExportToExcelGridResultEventArgs args)
        {
            string installationDxfContent = JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools.SeLocExtension.GetStringFromKey("ExcelExport_MessageContent", SE_WPF_ModuleFBGridView.FBGridViewResourceManager);
            string instructionExcelResultsNotAvailable = JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools.SeLocExtension.GetStringFromKey("ExcelExport_MessageInstruction", SE_WPF_ModuleFBGridView.FBGridViewResourceManager);
            switch (args.TypeOfExport)
            {
                case ExportToExcelGridResultEnum.CurrentGridWithEntries:
                    // With no tab selected yet, the first tab that has entries is selected and
                    // exported with entries, whatever the entries or results mode.
                    if (CurrentComponentTypeData != null)
                    {
                        if (doShowEntries)
                        {
                            if (CurrentComponentTypeData.GridListEntries.Count() >= 1)
                            {
                                this.ExportGridData(new List<GridComponentTypeData> { CurrentComponentTypeData }, true);
                            }
                            else
                            {
                                ShowMessage(GuiControllerResource.ExcelExport_NoDataToExport);
                            }
                        }
                        else
                        {
                            if (CurrentComponentTypeData.GridListResults.Count() >= 1)
                            {
                                // Results are exported only while the solution is valid. Otherwise
                                // the user can choose to run the calculation, and the export is
                                // not retried afterwards.
                                if (GuiController.SolutionValidity)
                                {
                                    this.ExportGridData(new List<GridComponentTypeData> { CurrentComponentTypeData }, false);
                                }
                                else
                                {
                                    var result = ShowMessage(instructionExcelResultsNotAvailable, installationDxfContent);

                                    if (result == DialogButtonResult.Yes)
                                    {
                                        RunCalculation();
                                    }
                                }
                            }
                            else
                            {
                                ShowMessage(GuiControllerResource.ExcelExport_NoDataToExport);
                            }
                        }
                    }
                    else
                    {
                        if (this.InitCurrentSelectedTabData())
                        {
                            this.ExportGridData(new List<GridComponentTypeData> { CurrentComponentTypeData }, true);
                        }
                        else
                        {
                            ShowMessage(GuiControllerResource.ExcelExport_NoDataToExport);
                        }

                    }

                    break;
                case ExportToExcelGridResultEnum.AllGridWithEntries:
                    var list = GetTabData(true);
                    if (list.Count >= 1)
                    {
                        this.ExportGridData(list, true);
                    }
                    else
                    {
                        ShowMessage(GuiControllerResource.ExcelExport_NoDataToExport);
                    }

                    break;
                case ExportToExcelGridResultEnum.AllGridWithResults:
                    var resultList = GetTabData(false);
                    if (resultList.Count >= 1)
                    {
                        if (GuiController.SolutionValidity)
                        {
                            this.ExportGridData(resultList, false);
                        }
                        else
                        {
                            var result = ShowMessage(instructionExcelResultsNotAvailable, installationDxfContent);

                            if (result == DialogButtonResult.Yes)
                            {
                                RunCalculation();
                            }
                        }

                    }
                    else
                    {
                        ShowMessage(GuiControllerResource.ExcelExport_NoDataToExport);
                    }

                    break;
                case ExportToExcelGridResultEnum.Nothing:
                case ExportToExcelGridResultEnum.NoExportGridData:
                    break;
                default:
                    // An unknown enum value throws. Nothing, or NoExportGridData (the presenter's value when
                    // the export window closed without a choice), exports nothing.
                    throw new ArgumentOutOfRangeException("args", "TypeOfExport in args cannot be empty or without valid value");
            }
        }

        private void RunCalculation()
        {
            EventAggregator.GetEvent<RunCalculationEvent>().Publish(new RunCalculationEventArgs());
        }

        private List<GridComponentTypeData> GetTabData(bool showEntries)
        {
            List<GridComponentTypeData> listToExport = new List<GridComponentTypeData>();
            var list = componentTypeDictionnary.Values.ToList();
            // Both branches of this conditional filter on GridListEntries, so the showEntries flag
            // has no effect here. Tab types with no rows are left out, and an empty project gives
            // an empty list.
            listToExport.AddRange(showEntries ? list.Where(gridComponentTypeData => gridComponentTypeData.GridListEntries.Count >= 1) : list.Where(gridComponentTypeData => gridComponentTypeData.GridListEntries.Count >= 1));
            return listToExport;
        }

        // Export the Grid Data: launches the background process and initializes the progress window
        private void ExportGridData(List<GridComponentTypeData> list, bool showEntries)
        {
            var saveProjectPath = BrowseDialog();
            // An empty path means the save dialog was cancelled.
            if (saveProjectPath.Length != 0)
            {
                try
                {
                    // A null ProgID lookup means Excel is not registered as a COM server, so
                    // automation cannot start.
                    if (Type.GetTypeFromProgID("Excel.Application") != null)
                    {
                        if (VerifyFileState(saveProjectPath))
                        {
                            InitializeBackGroundWorker();
                            InitializeProgressWindow(list, showEntries, saveProjectPath);
                        }
                        else
                        {
                            ShowMessage(GuiControllerResource.InvalidOperationException);
                        }
                    }
                    else
                    {
                        ShowMessage(GuiControllerResource.ExcelComponentMissing);
                    }
                }
                catch (Exception exception)
                {
                    ShowMessage(exception.Message);
                }
                finally
                {
                    // The wait cursor is stopped here on every path, including right after the
                    // worker has started. RunWorkerCompleted also stops it when the export ends.
                    WPFHelpers.StopWaitCursor();
                }
            }
        }

        // Initializes Background worker: events handling
        private void InitializeBackGroundWorker()
        {
            // A new worker is created for each export. An earlier one is not disposed here, and
            // Dispose only releases the latest.
            _workerProcess = new BackgroundWorker();
            _workerProcess.DoWork += WorkerProcessDoWork;
            _workerProcess.RunWorkerCompleted += WorkerProcessRunWorkerCompleted;

            // Subscribe to ProgressChanged
            _workerProcess.ProgressChanged += WorkerProcessProgressChanged;

            _workerProcess.WorkerReportsProgress = true;
            // Cancellation is not supported, which is why WindowClosing blocks the close while the
            // worker is busy.
            _workerProcess.WorkerSupportsCancellation = false;
        }

        // Delegate for the ProgressBar
        private delegate void UpdateProgressBarDelegate(
            DependencyProperty dp, Object value);
        // Progress bar value changed
        private void WorkerProcessProgressChanged(
            Object sender, ProgressChangedEventArgs e)
        {
            // The ProgressChanged event is raised on the thread that started RunWorkerAsync, which
            // is the UI thread. The invoke on CurrentDispatcher therefore runs synchronously on
            // that same thread.
            UpdateProgressBarDelegate updProgress =
                    new UpdateProgressBarDelegate(
                        _calculationProgressBar.SetValue);
            double progressVal = Convert.ToDouble(e.ProgressPercentage);
            Dispatcher.CurrentDispatcher.Invoke(updProgress,
                System.Windows.Threading.DispatcherPriority.Background,
                new object[] { ProgressBar.ValueProperty, progressVal });
        }

        // Background process completed
        private void WorkerProcessRunWorkerCompleted(Object sender,
            RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (e.Error != null)
                {
                    ShowMessage(e.Error.Message);
                }
                else if (e.Cancelled)
                {
                    ShowMessage(GuiControllerResource.ExportToDxfNotSucceed);
                }
                else if (e.Result != null)
                {
                    ExportOperationResult resultExport = e.Result as ExportOperationResult;
                    // A status of true shows the shared success message. A status of false shows
                    // the text carried in Result.
                    ShowMessage((resultExport.Status) ? GuiControllerResource.ExportToDxfSucceed : resultExport.Result);
                }
            }
            finally
            {
                // The adorner is removed only when an export window exists. The view is re-enabled
                // by WindowClosing, which Close raises once the worker is no longer busy.
                if (_exportWindow != null)
                {
                    mainAdornerLayer.Remove(dailogAdorner);
                    _exportWindow.Close();
                }

                WPFHelpers.StopWaitCursor();
            }
        }

        // Background worker process: Fills the excel with the data
        private void WorkerProcessDoWork(Object sender, DoWorkEventArgs e)
        {
            try
            {
                // The UI culture captured on the calling thread is passed in, because the worker
                // thread does not inherit it.
                WorkerData workerData = e.Argument as WorkerData;
                if (workerData != null)
                {
                    // Since it's an independent thread, the culture must be set accordingly
                    // to get the file from the localized folder
                    // Get xls model
                    var templateFile = ParameterFilesManager.GetLocalizedTranslatedResource("Export_Template.xls", workerData.ExportCulture).FullName;

                    // Get the project information
                    string projectInformationPath = ParameterFilesManager.GetLocalizedHMIFile("ProjectInformation.xml").FullName;
                    ExcelExportServiceProvider exportService = new ExcelExportServiceProvider(projectInformationPath, templateFile);
                    // Project information is read from GuiController on the worker thread.
                    var projectInformation = GetProjectInformation();

                    // Export data
                    e.Result = exportService.ExportTheData(workerData.WorkBookData, projectInformation, workerData.FilePath, this._workerProcess);
                }
            }
            catch (Exception ex)
            {
                // Every failure is turned into a false result, so e.Error in the completion
                // handler stays null for errors thrown here.
                e.Result = new ExportOperationResult(false, ex.Message);
            }
        }

        private Dictionary<string, string> GetProjectInformation()
        {
            Dictionary<string, string> dico = new Dictionary<string, string>();
            // Every key is pre-filled with an empty string so that the exporter always finds all
            // thirteen fields.
            dico.Add("cName", string.Empty);
            dico.Add("cWebsite", string.Empty);
            dico.Add("cStreet", string.Empty);
            dico.Add("cCity", string.Empty);
            dico.Add("cZipcode", string.Empty);
            dico.Add("cPhonenumber", string.Empty);
            dico.Add("aMobile", string.Empty);
            dico.Add("aName", string.Empty);
            dico.Add("aPhonenumber", string.Empty);
            dico.Add("pCustomerName", string.Empty);
            dico.Add("pName", string.Empty);
            dico.Add("pPlace", string.Empty);
            dico.Add("pRevision", string.Empty);
            Question<Person> qUserUser = ((QuestionForm)GUIController.CurrentGuiProject.Settings).SingleQuestion<Person>(QuestionFormsId.UserFieldId);
            if (qUserUser.SelectedValues.Count > 0)
            {
                Person user = qUserUser.SelectedValues[0].Value;
                // Company details are filled only when a user with a name is set.
                if (user != null && !string.IsNullOrEmpty(user.Name))
                {
                    Question<Company> qCompany = ((QuestionForm)GUIController.CurrentGuiProject.Settings).SingleQuestion<Company>(QuestionFormsId.CompanyFieldId);
                    if (qCompany.SelectedValues != null && qCompany.SelectedValues.Count > 0)
                    {
                        Company company = qCompany.SelectedValues[0].Value;
                        if (company != null)
                        {
                            dico["cName"] = company.Name;
                            dico["cWebsite"] = company.Website == null ? string.Empty : company.Website.Uri;
                            if (company.AddressCollection != null && company.AddressCollection.Count > 0 && company.AddressCollection.ContainsKey("WORK"))
                            {
                                // The address fields are filled only when a "WORK" entry exists,
                                // as for phones.
                                dico["cStreet"] = company.AddressCollection["WORK"].Street;
                                dico["cCity"] = company.AddressCollection["WORK"].Locality;
                                dico["cZipcode"] = company.AddressCollection["WORK"].ZipCode;
                            }

                            if (company.PhoneCollection != null && company.PhoneCollection.Count > 0 && company.PhoneCollection.ContainsKey("WORK"))
                            {
                                dico["cPhonenumber"] = company.PhoneCollection["WORK"].Number;
                            }
                        }
                    }

                    dico["aName"] = user.Name;
                    if (user.PhoneCollection != null && user.PhoneCollection.Count > 0 && user.PhoneCollection.ContainsKey("WORK"))
                    {
                        dico["aPhonenumber"] = user.PhoneCollection["WORK"].Number;
                    }

                    if (user.PhoneCollection != null && user.PhoneCollection.Count > 0 && user.PhoneCollection.ContainsKey("MOBILE"))
                    {
                        dico["aMobile"] = user.PhoneCollection["MOBILE"].Number;
                    }
                }
            }

            dico["pCustomerName"] = GUIController.CurrentGuiProject.ProjectSettingsData.ProjectCustomerName;
            dico["pName"] = GUIController.CurrentGuiProject.ProjectSettingsData.ProjectName;
            dico["pPlace"] = GUIController.CurrentGuiProject.ProjectSettingsData.ProjectPlace;
            dico["pRevision"] = GUIController.CurrentGuiProject.ProjectSettingsData.ProjectRevision;
            return dico;
        }

        // Initializes progress window
        private void InitializeProgressWindow(List<GridComponentTypeData> list, bool showEntries, string saveProjectPath)
        {
            _exportWindow = null;

            // SRP window
            Window win = Application.Current.MainWindow;
            FrameworkElement mainContent = (FrameworkElement)win.Content;
            // The main view is disabled and covered by an adorner while the export runs. Both are
            // undone when the window closes.
            GuiController.DisableView(true);
            mainAdornerLayer = AdornerLayer.GetAdornerLayer(mainContent);
            dailogAdorner = new DialogAdorner(mainContent);
            mainAdornerLayer.Add(dailogAdorner);
            try
            {
                string strTemp = SeLocExtension.GetStringFromKey("RDA_MessageExporting", GuiController.GuiResourceManager);
                _calculationProgressBar = new ProgressBar
                {
                    Minimum = 0,
                    Maximum = 100,
                    Width = 300,
                    Margin = new Thickness(0, 20, 0, 20),
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                };

                DialogInformation dialogInformationExport = new DialogInformation
                {
                    Title = GuiControllerResource.ExcelExport_Title,
                    Instruction = strTemp,
                    Icon = DialogIcon.Information,
                    CustomContent = _calculationProgressBar
                };

                ExcelExportDataProvider provider = new ExcelExportDataProvider(list, showEntries);
                var workBookData = provider.GetWorkBookData();
                _exportWindow = new DialogWindow(Application.Current.MainWindow, dialogInformationExport);
                _exportWindow.Closing += WindowClosing;
                _exportWindow.Show();
                // Pending Background-priority work is flushed so that the progress window is drawn
                // before the wait cursor and the worker start.
                WPFHelpers.WaitForPriority(DispatcherPriority.Background);
                WPFHelpers.StartWaitCursor();

                // The worker gets the data already built on the UI thread, together with the file
                // path and the UI culture.
                _workerProcess.RunWorkerAsync(new WorkerData(workBookData, showEntries, saveProjectPath, Thread.CurrentThread.CurrentUICulture));
            }
            catch (Exception exception)
            {
                ShowMessage(exception.Message);

                // The window is closed only if it was opened. If the failure came before the
                // window was created, the adorner is removed and the view is enabled here.
                if (_exportWindow != null)
                {
                    mainAdornerLayer.Remove(dailogAdorner);
                    _exportWindow.Close();
                }
                else
                {
                    mainAdornerLayer.Remove(dailogAdorner);
                    GuiController.DisableView(false);
                }

                WPFHelpers.StopWaitCursor();
            }
        }

        void WindowClosing(object sender, CancelEventArgs e)
        {
            if (_workerProcess.IsBusy)
            {
                // The close is refused while the worker runs, so the progress window cannot be
                // dismissed by hand mid-export.
                e.Cancel = true;
                return;
            }

            e.Cancel = false;
            GuiController.DisableView(false);
        }

        #endregion
        private bool InitCurrentSelectedTabData()
        {
            foreach (var componentType in ComponentTypeListData)
            {
                if (componentType.GridListEntries.Count >= 1)
                {
                    CurrentComponentTypeData = componentType;
                    return true;
                }
            }
            return false;
        }
        private static DialogButtonResult ShowMessage(string message, string content = null)
        {
            var infoModeChoice = new DialogInformation
            {
                Title = GuiControllerResource.ExcelExport_Title,
                Content = content,
                Instruction = message,
                ExclusiveOptions = false,
                Icon = DialogIcon.Information
            };
            // Without content, a single OK button is shown. With content, Yes and No buttons are
            // offered, and the caller acts on Yes.
            if (string.IsNullOrEmpty(content))
            {
                infoModeChoice.AddButtonItem(new DialogButtonItem { Caption = SeLocExtension.GetStringFromKey("RDA_MessageBoxOk", GuiController.GuiResourceManager), Result = DialogButtonResult.OK });
            }
            else
            {
                infoModeChoice.AddButtonItem(new DialogButtonItem { Caption = SeLocExtension.GetStringFromKey("RDA_MessageBoxYes", SE_WPF_ModuleFBGridView.FBGridViewResourceManager), Result = DialogButtonResult.Yes });
                infoModeChoice.AddButtonItem(new DialogButtonItem { Caption = SeLocExtension.GetStringFromKey("RDA_MessageBoxNo", SE_WPF_ModuleFBGridView.FBGridViewResourceManager), Result = DialogButtonResult.No });
            }

            return MessageDialogBox.ShowDialog(infoModeChoice);
        }

        private static bool VerifyFileState(string fileName)
        {
            try
            {
                if (File.Exists(fileName))
                {
                    // The file is opened with FileShare.None to detect whether another process,
                    // such as Excel, holds it. A file that does not exist yet is accepted.
                    Stream stream = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.None);
                    stream.Close();

                    return true;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        private static string BrowseDialog()
        {
            string strSaveFileName = string.Empty;
            // The current directory is saved and restored around the save dialog, which can change
            // it.
            string freezedEnvironmentDirectory = Environment.CurrentDirectory;
            var fileDialog = new Microsoft.Win32.SaveFileDialog();
            string fileTitle = SeLocExtension.GetStringFromKey("SaveProject_SaveTitle", GuiController.GuiResourceManager);
            string projectFileFilter = SeLocExtension.GetStringFromKey("SaveProject_SaveFilter", GuiController.GuiResourceManager);
            string projectName;
            if (!string.IsNullOrEmpty(GuiController.ProjectPathName))
            {
                projectName = Path.GetFileNameWithoutExtension(GuiController.ProjectPathName);
            }
            else
            {
                projectName = SeLocExtension.GetStringFromKey("SaveProject_SaveDefaultName", GuiController.GuiResourceManager);
            }

            fileDialog.Title = fileTitle;
            fileDialog.DefaultExt = "";
            fileDialog.FileName = projectName; //Name of file
            // Configure save file dialog box
            fileDialog.Filter = projectFileFilter + "(*.xls)|*.xls";

            var result = fileDialog.ShowDialog();

            if (result == true)
            {
                strSaveFileName = fileDialog.FileName;
                // ".xls" is appended when the chosen name lacks it. For example, "Plan" becomes
                // "Plan.xls".
                if (!strSaveFileName.ToLower(CultureInfo.CurrentCulture).EndsWith(".xls", StringComparison.OrdinalIgnoreCase))
                {
                    strSaveFileName += ".xls";
                }
            }

            Environment.CurrentDirectory = freezedEnvironmentDirectory;

            return strSaveFileName;
        }
        #region Handlers

        private void LVSwitchboardDictionary_NetworkItemRemoved(object sender, NetworkItemEventArgs<NetLVSwitchboard> e)
        {
            RemoveDataGridElement(e.NetworkItem.Id, typeof(NetLVSwitchboard));
        }

        private void LVSwitchboardDictionary_NetworkItemAdded(object sender, NetworkItemEventArgs<NetLVSwitchboard> e)
        {
            AddComponent(e.NetworkItem, -1);
        }

        private void SubViewChangedEventHandler(SubViewChangedEventArgs e)
        {
            if (e.SubViewType == SubViewType.Grid)
            {
                SwitchEntryToResultAction();
                if (lastShematicSelectionArgs != null)
                {
                    ShematicSelectionChangedAction(lastShematicSelectionArgs);
                }
            }
        }

        private void NewProjectHandler(NewProjectCompletedEventArgs args)
        {
            // After a failed new project the grid is left as it was. On success, the grid is
            // rebuilt before the switchboard events of the new network are hooked.
            if (args.IsCompletedSucceeded)
            {
                ClearGrid();
                InitDataGrid(null);
                // Handlers are added per project and never removed, so an earlier network stays
                // subscribed for as long as it is alive.
                GUIController.CurrentKernelProject.CurrentElectricalNetwork.LVSwitchboardDictionary.NetworkItemAdded += LVSwitchboardDictionary_NetworkItemAdded;
                GUIController.CurrentKernelProject.CurrentElectricalNetwork.LVSwitchboardDictionary.NetworkItemRemoved += LVSwitchboardDictionary_NetworkItemRemoved;
            }
        }

        private void ShematicSelectionChangedHandler(ShematicSelectionChangedEventArgs args)
        {
            // The latest selection is stored even while the grid is hidden, so that
            // SubViewChangedEventHandler can replay it when the grid is shown.
            lastShematicSelectionArgs = args;
            // For low load performance, the grid is updated only if the tab is visible
            if (GuiController.IsSubViewDisplayed(SubViewType.Grid))
            {
                ShematicSelectionChangedAction(args);
            }
        }

        private void ShematicSelectionChangedAction(ShematicSelectionChangedEventArgs args)
        {
            // A null selection only clears AnyDatas.
            if (args == null)
            {
                AnyDatas = false;
                return;
            }
            AnyDatas = true;
            // Load or sinewave distribution blocks, load blocks (to their load), and interconnection or
            // coupler blocks holding exactly one component, are mapped to that component. Any other block falls through
            // to the component and switchboard lists.
            if (args.SelectedCircuits.Count > 0 &&
                GuiController.KernelController.CurrentProject.CurrentElectricalNetwork.FunctionalBlocks.ContainsKey(args.SelectedCircuits[0]))
            {
                FunctionalBlock selectedFb = GuiController.KernelController.CurrentProject.CurrentElectricalNetwork.GetFunctionalBlock(args.SelectedCircuits[0]);
                if (selectedFb is Kernel.ElectricalTopology.FunctionalBlocks.DistributionBlock)
                {
                    Kernel.ElectricalTopology.FunctionalBlocks.DistributionBlock distributionBlock = (Kernel.ElectricalTopology.FunctionalBlocks.DistributionBlock)selectedFb;
                    if (distributionBlock.BlockType == FunctionalBlockTypeEnumeration.Load
                        || distributionBlock.BlockType == FunctionalBlockTypeEnumeration.Sinewave)
                    {
                        selectedComponentType = distributionBlock.DistributionItem.ElectricalComponent.GetType();
                        SelectedComponentGuid = distributionBlock.DistributionItem.ElectricalComponent.Id;
                        AnyDatas = true;
                        UpdateSelectorCurrentType(selectedComponentType);
                        SelectComponent(SelectedComponentGuid, selectedComponentType);
                        return;
                    }
                }
                else if (selectedFb is Kernel.ElectricalTopology.FunctionalBlocks.AbstractLoadBlock)
                {
                    var load = ((Kernel.ElectricalTopology.FunctionalBlocks.AbstractLoadBlock)selectedFb).LoadItem.ElectricalComponent;
                    selectedComponentType = load.GetType();
                    SelectedComponentGuid = load.Id;
                    UpdateSelectorCurrentType(selectedComponentType);
                    SelectComponent(SelectedComponentGuid, selectedComponentType);
                    return;
                }
                else if (selectedFb is Kernel.ElectricalTopology.FunctionalBlocks.InterconnectionBlock ||
                    selectedFb is Kernel.ElectricalTopology.FunctionalBlocks.CouplerBlock)
                {
                    if (selectedFb.ElectricalComponents.Count == 1)
                    {
                        var itemsArray = selectedFb.ElectricalComponents.Values.First();
                        selectedComponentType = itemsArray.ElectricalComponent.GetType();
                        SelectedComponentGuid = itemsArray.ElectricalComponent.Id;
                        AnyDatas = true;
                        UpdateSelectorCurrentType(selectedComponentType);
                        SelectComponent(SelectedComponentGuid, selectedComponentType);
                        return;
                    }
                }
            }
            // Components take precedence over switchboards. Only the first selected item of each
            // list is used.
            if (args.SelectedComponents != null && args.SelectedComponents.Count > 0)
            {
                if (GUIController.CurrentKernelProject.CurrentElectricalNetwork != null)
                {
                    var elecNetwork =
                        GUIController.CurrentKernelProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(
                            args.SelectedComponents[0]);

                    selectedComponentType = GetComponentType(elecNetwork);
                    SelectedComponentGuid = args.SelectedComponents[0];
                    AnyDatas = true;
                    UpdateSelectorCurrentType(selectedComponentType);
                    SelectComponent(SelectedComponentGuid, selectedComponentType);
                    return;
                }
            }
            else if (args.SelectedSwitchBoards != null && args.SelectedSwitchBoards.Count > 0)
            {
                if (GUIController.CurrentKernelProject.CurrentElectricalNetwork != null)
                {
                    var networkSwitchBoard =
                        GUIController.CurrentKernelProject.CurrentElectricalNetwork.GetNetLVSwitchboard(
                            args.SelectedSwitchBoards[0]);

                    selectedComponentType = GetComponentType(networkSwitchBoard);
                    SelectedComponentGuid = args.SelectedSwitchBoards[0];
                    AnyDatas = true;
                    UpdateSelectorCurrentType(selectedComponentType);
                    SelectComponent(SelectedComponentGuid, selectedComponentType);
                }
            }
        }

        private void AddComponentEventHandler(AddComponentEventArgs args)
        {
            Dictionary<Guid, object> list = args.AddedComponents;
            foreach (Guid guid in list.Keys)
            {
                var networkElement = list[guid];
                if (networkElement is ElectricalNetworkComponent)
                {
                    AddComponent((ElectricalNetworkComponent)list[guid], -1);
                }
                else if (networkElement is NetLVSwitchboard)
                {
                    AddComponent((NetLVSwitchboard)list[guid], -1);
                }
            }
        }

        private void RemoveComponentEventHandler(RemoveComponentEventArgs args)
        {
            Dictionary<Guid, Type> list = args.RemovedGuidsTypes;
            Type obj;
            foreach (Guid guid in list.Keys)
            {
                // TryGetValue cannot fail here, because every key comes from the same dictionary.
                list.TryGetValue(guid, out obj);
                Type type = obj;
                RemoveDataGridElement(guid, type);
            }
        }

        private void SwitchEntryResultEventHandler(SwitchEntryResultEventArgs args)
        {
            // The flags are always kept opposite. The grid is switched only while it is visible,
            // and SubViewChangedEventHandler catches up later.
            DoShowEntries = args.ShowEntries;
            DoShowResults = !args.ShowEntries;

            if (GuiController.IsSubViewDisplayed(SubViewType.Grid))
            {
                SwitchEntryToResultAction();
            }
        }

        public void AppClosingHandler(AppClosingEventArgs args)
        {
            foreach (var component in ComponentTypeListData)
            {
                component.CloseAction();
            }
        }

        public void ConnectionChangedEventHandler(ConnectionChangedEventArgs args)
        {
            UpdatePhaseConnection(args.FbFrom);
            UpdatePhaseConnection(args.FbTo);
        }

        private void SelectTypeCommandAction(Type gridSelectedType)
        {
            // Selecting the current type again still refreshes the IsSelectedType flags of the
            // tabs.
            if (ReferenceEquals(this.selectedComponentType, gridSelectedType))
            {
                UpdateSelectorCurrentType(gridSelectedType);
                return;
            }
            selectedComponentType = gridSelectedType;
            UpdateSelectorCurrentType(gridSelectedType);
        }

        private void SwitchEntryToResultAction()
        {
            foreach (var componentTypeData in componentTypeListData)
            {
                componentTypeData.SwitchEntryToResultAction(doShowEntries);
            }
        }
        #endregion

        public void InitDataGrid(Type type)
        {
            if (xElement == null)
            {
                return;
            }

            mainExploitationModeId = GUIController.CurrentShematic.CurrentExploitationMode;
            // The grids are rebuilt only when no type is selected yet or the requested type
            // differs from the current one. A project is rebuilt from scratch only after ClearGrid
            // has reset GridSelectedType to null.
            if (GridSelectedType == null || !ReferenceEquals(type, GridSelectedType))
            {
                if (GuiController.KernelController.CurrentProject != null)
                {
                    ICollection<NetworkItem> list = GetAllComponents();
                    UpdateDataGrids(list);
                    GridSelectedType = type;
                }
            }
            // isInit is false while the selector is updated so that a two-way bound view pushing
            // CurrentComponentTypeData back cannot enter DoSelectTypeCommandDelegate again. It is
            // set to true afterwards so that later user tab changes are accepted.
            isInit = false;
            UpdateSelectorCurrentType(type);
            isInit = true;
            // The dispatcher is drained down to Render priority so that the rebuilt grids are laid
            // out before the caller continues.
            WPFHelpers.WaitForPriority(DispatcherPriority.Render);
        }

        #region Private Methods
        private IEnumerable<ElectricalPropertyData> CreateComponentPropertiesItems(Type componentType)
        {
            string comtype = ElectricalPropertyTools.GetShortNameFromType(componentType);
            List<ElectricalPropertyData> electricalPropertyDatas = new List<ElectricalPropertyData>();
            // Only Component elements whose name attribute equals the short type name contribute
            // properties. A Component without a name attribute throws a NullReferenceException
            // when its Value is read.
            foreach (XElement tmp_xElement in xElement.Descendants("Component"))
            {
                if (tmp_xElement == null)
                {
                    continue;
                }
                string propName = tmp_xElement.Attribute("name").Value;
                if (!comtype.Equals(propName))
                {
                    continue;
                }
                var q = from comp in tmp_xElement.Descendants("Property")
                        select comp;
                foreach (var prop_el in q)
                {
                    // Each optional attribute that is absent is passed on as null.
                    var tmprop_name = prop_el.Attribute("name");
                    string xProp_name = tmprop_name == null ? null : tmprop_name.Value;
                    var tmpsection = prop_el.Attribute("section");
                    string xSection = tmpsection == null ? null : tmpsection.Value;
                    var tmpsource = prop_el.Attribute("source");
                    string xsource = tmpsource == null ? null : tmpsource.Value;
                    var tmpIsCircuitGP = prop_el.Attribute("IsCircuitGP");
                    string xIsCircuitGP = tmpIsCircuitGP == null ? null : tmpIsCircuitGP.Value;
                    var tmpOnlyWithBlockType = prop_el.Attribute("OnlyWithBlockType");
                    string xOnlyWithBlockType = tmpOnlyWithBlockType == null ? null : tmpOnlyWithBlockType.Value;
                    var tmpOnlyFirstComponentOfCircuit = prop_el.Attribute("OnlyFirstComponentOfCircuit");
                    string xOnlyFirstComponentOfCircuit = tmpOnlyFirstComponentOfCircuit == null ? null : tmpOnlyFirstComponentOfCircuit.Value;

                    var tmpStartGroup = prop_el.Attribute("StartGroup");
                    string xStartGroup = tmpStartGroup == null ? null : tmpStartGroup.Value;
                    var tmpGroupName = prop_el.Attribute("GroupName");
                    string xGroupName = tmpGroupName == null ? null : tmpGroupName.Value;
                    var tmpHyperlink = prop_el.Attribute("HyperLink");
                    string xHyperlink = tmpHyperlink == null ? null : tmpHyperlink.Value;
                    var tmpOnlineHelpLink = prop_el.Attribute("OnlineHelpLink");
                    string xOnlineHelpLink = tmpOnlineHelpLink == null ? null : tmpOnlineHelpLink.Value;
                    var tmpOnlyFirstComponentOfTypeInCircuit = prop_el.Attribute("OnlyFirstComponentOfTypeInCircuit");
                    string xOnlyFirstComponentOfTypeInCircuit = tmpOnlyFirstComponentOfTypeInCircuit == null ? null : tmpOnlyFirstComponentOfTypeInCircuit.Value;

                    electricalPropertyDatas.Add(new ElectricalPropertyData(xProp_name, xSection, xsource, xIsCircuitGP, xOnlyWithBlockType, xOnlyFirstComponentOfCircuit, xStartGroup, xGroupName, xHyperlink, xOnlineHelpLink, xOnlyFirstComponentOfTypeInCircuit));
                }
            }
            return electricalPropertyDatas;
        }

        private void CreatePropertyData(NetworkItem element, IEnumerable<ElectricalPropertyData> listePropertiesData, GridPropertiesData gridDataEntries, GridPropertiesData gridDataResults)
        {
            foreach (ElectricalPropertyData electricalPropertyData in listePropertiesData)
            {
                object propertyFromName = ElectricalPropertyTools.GetPropertyFromName(element, electricalPropertyData, mainExploitationModeId);
                electricalPropertyData.InitializeDataSource(propertyFromName);
                electricalPropertyData.NonApplicableCellValue = CONST_NonApplicableCellValue;

                // Cells of a network component are keyed by its inner electrical component Id.
                // Switchboards use their own Id. SelectComponent and RemoveDataGridElement rely on
                // this same key.
                Guid id = Guid.Empty;
                if (element is ElectricalNetworkComponent)
                {
                    id = ((ElectricalNetworkComponent)element).ElectricalComponent.Id;
                }
                else if (element is NetLVSwitchboard)
                {
                    id = element.Id;
                }
                electricalPropertyData.ComponentGuid = id;
                // A property found on the element counts as initialized. Any other property goes
                // through InitNotFoundPropertyData, which fills the known special cells.
                bool isInit = (propertyFromName != null);

                // Two cases (electricalPropertyData.Name or electricalPropertyData.HyperLink)
                if (!isInit)
                {
                    isInit = InitNotFoundPropertyData(element, electricalPropertyData);
                }

                if (isInit)
                {
                    // The SectionId of "Result" chooses the results grid. InitNotFoundPropertyData
                    // sets it for the lock and manual choice cells before this check runs.
                    if (electricalPropertyData.SectionId == "Result")
                    {
                        gridDataResults.ComponentProperties.Add(electricalPropertyData);
                    }
                    else
                    {
                        gridDataEntries.ComponentProperties.Add(electricalPropertyData);
                    }
                }
            }
        }

        /// <summary>
        /// For NOEntry and NOResult properties, the value is initialized here.
        /// </summary>
        /// <param name="element"> Needed when HyperLink is presents </param>
        /// <param name="electricalPropertyData"> </param>
        /// <returns> A value indicating whether this property is initiliazed (added to the grid). </returns>
        private bool InitNotFoundPropertyData(NetworkItem element, ElectricalPropertyData electricalPropertyData)
        {
            // PhaseConnection Cell
            if (electricalPropertyData.Name == "PhaseConnection")
            {
                // Type for PhaseConnections
                electricalPropertyData.PropertyCellType = ElectricalPropertyCellType.ComboBox;
                var connection = new Connection();
                electricalPropertyData.DefaultShortlabel = connection.PhaseConnection.ShortLabel;
            }
            // End of PhaseConnection Cell

            // ResultLock Cell
            if (electricalPropertyData.Name == "ResultLock")
            {
                // hard coded CellType
                electricalPropertyData.PropertyCellType = ElectricalPropertyCellType.ResultLock;
                electricalPropertyData.DefaultShortlabel = CONST_ResultLockShortLabel;
                electricalPropertyData.SectionId = "Result";
                electricalPropertyData.Component = element;
                electricalPropertyData.DataSource = element.OwnerElectricalNetwork; // hard coded DataSource
            }
            // End of ResultLock Cell

            // RcdResultLock Cell
            if (electricalPropertyData.Name == "RcdResultLock")
            {
                // hard coded CellType
                electricalPropertyData.PropertyCellType = ElectricalPropertyCellType.RcdResultLock;
                electricalPropertyData.DefaultShortlabel = CONST_RcdResultLockShortLabel;
                electricalPropertyData.SectionId = "Result";
                electricalPropertyData.Component = element;
                electricalPropertyData.DataSource = element.OwnerElectricalNetwork; // hard coded DataSource
            }
            // End of RcdResultLock Cell

            // ManualChoice HyperLink Cell
            if (electricalPropertyData.Name == "ManualChoiceHyperlink")
            {
                // hard coded CellType
                electricalPropertyData.PropertyCellType = ElectricalPropertyCellType.ManualChoiceHyperlink;
                electricalPropertyData.DefaultShortlabel = CONST_ManualChoice;
                electricalPropertyData.SectionId = "Result";
                electricalPropertyData.Component = element;
                electricalPropertyData.DataSource = element.OwnerElectricalNetwork; // hard coded DataSource
            }
            // End of ManualChoice HyperLink

            return true;
        }

        private void UpdatePhaseConnection(FunctionalBlock functionalBlock)
        {
            if (functionalBlock == null)
            {
                return;
            }

            ICollection<ElectricalNetworkComponent> list = functionalBlock.SortedElectricalComponents();
            foreach (ElectricalNetworkComponent electricalComponent in list)
            {
                if (electricalComponent is NetLoad)
                {
                    // A load whose phase connection changed is removed and then inserted again at
                    // the same index. This keeps its row position while every cell is rebuilt. An
                    // index of -1, meaning not found, appends the row instead. The tab stays, though the row was its last.
                    GridComponentTypeData componentTypeData;
                    int index = componentTypeDictionnary.TryGetValue(ElectricalPropertyTools.GetShortNameFromType(GetComponentType(electricalComponent)), out componentTypeData) ? componentTypeData.RemoveElement(electricalComponent.ElectricalComponent.Id) : -1;
                    AddComponent(electricalComponent, index);
                }
            }
        }

        /// <summary>
        /// Clears all preferencies associated to the tabs.
        /// </summary>
        private void ClearGrid()
        {
            GridSelectedType = null;
            SelectedComponentGuid = Guid.Empty;
            AnyDatas = false;
            foreach (var componentType in ComponentTypeListData)
            {
                componentType.ClearGrid();
            }
        }

        private void SelectComponent(Guid selectedComponentGuid, Type componentType)
        {
            if (componentType == null)
            {
                return;
            }
            string comType = ElectricalPropertyTools.GetShortNameFromType(componentType);
            foreach (GridComponentTypeData gridComponentTypeData in componentTypeDictionnary.Values)
            {
                if (ElectricalPropertyTools.GetShortNameFromType(gridComponentTypeData.ComponentType) == comType)
                {
                    gridComponentTypeData.SelectComponent(selectedComponentGuid);
                }
                else
                {
                    gridComponentTypeData.SelectComponent(Guid.Empty);
                }
            }
        }

        /// <summary>
        /// Fills the datagrid with all project set components
        /// </summary>
        /// <param name="list"> List of network components or network switchboards </param>
        private void UpdateDataGrids(ICollection<NetworkItem> list)
        {
            if (list.Count > 0)
            {
                AnyDatas = true;
            }
            else
            {
                AnyDatas = false;
            }
            foreach (var item in list)
            {
                AddComponent(item, -1);
            }
        }

        /// <summary>
        /// Fills the datagridelement with the element entries/results
        /// </summary>
        /// <param name="networkItem"> component  </param>
        /// <param name="componentTypeData"> grid component type data </param>
        /// <param name="index">Index where to insert the component inside the grid; if -1 Add the component</param>
        private void AddDataGridElement(NetworkItem networkItem, GridComponentTypeData componentTypeData, int index)
        {
            // IsSelectedType is refreshed on every add, because a type created lazily in
            // AddComponent must reflect the tab that is currently chosen.
            componentTypeData.IsSelectedType = ElectricalPropertyTools.GetShortNameFromType(this.selectedComponentType) == ElectricalPropertyTools.GetShortNameFromType(componentTypeData.ComponentType);
            Type type = null;
            if (networkItem is ElectricalNetworkComponent)
            {
                type = ((ElectricalNetworkComponent)networkItem).ElectricalComponent.GetType();
            }
            else if (networkItem is NetLVSwitchboard)
            {
                type = networkItem.GetType();
            }
            IEnumerable<ElectricalPropertyData> listProperties = CreateComponentPropertiesItems(type);
            if (listProperties == null)
            {
                return;
            }
            Guid componentGuid;
            if (networkItem is ElectricalNetworkComponent)
            {
                // Hyperlink cells without an owner are bound to this network component.
                // Switchboards skip this step.
                InsertPropertyForGroup(listProperties, networkItem);
                componentGuid = ((ElectricalNetworkComponent)networkItem).ElectricalComponent.Id;
            }
            else if (networkItem is NetLVSwitchboard)
            {
                componentGuid = networkItem.Id;
            }
            else
            {
                return;
            }

            // Already in grid
            if (componentTypeData.FindElementFromGuid(componentGuid, true) != null)
            {
                return;
            }
            GridPropertiesData componentDataEntries = new GridPropertiesData(networkItem, componentGuid);
            GridPropertiesData componentDataResults = new GridPropertiesData(networkItem, componentGuid);
            CreatePropertyData(networkItem, listProperties, componentDataEntries, componentDataResults);
            // Index 0 is taken as the name cell, so the description file must list at least one
            // property for every type that is exported. InitNotFoundPropertyData always returns
            // true, so every listed property lands in one of the two lists. Entries therefore need
            // a non-Result property and results a Result property, or the indexer throws.
            componentDataEntries.ComponentProperties[0].DataSource = networkItem; // HMIName Cell Data
            componentDataResults.ComponentProperties[0].DataSource = networkItem; // HMIName Cell Data
            componentTypeData.AddEntry(componentDataEntries, index);
            componentTypeData.AddResult(componentDataResults, index);
            componentTypeData.SwitchEntryToResultAction(DoShowEntries);
        }

        private int RemoveDataGridElement(Guid removedGuid, Type t)
        {
            // -1 is returned when the type has no tab, so that AddComponent then appends rather
            // than inserts.
            int i = -1;
            GridComponentTypeData gridComponentTypeData = null;
            foreach (string key in componentTypeDictionnary.Keys)
            {
                if (key == ElectricalPropertyTools.GetShortNameFromType(t))
                {
                    componentTypeDictionnary.TryGetValue(key, out gridComponentTypeData);
                    break;
                }
            }
            if (gridComponentTypeData != null)
            {
                i = gridComponentTypeData.RemoveElement(removedGuid);

                // When the selected tab loses its last entry, the selection moves to the first
                // non-empty type in dictionary order. If every type is empty, the selection stays
                // where it is.
                if (gridComponentTypeData.IsSelectedType && gridComponentTypeData.GridListEntries.Count == 0)
                {
                    SelectFirstNotEmptyType();
                }
            }

            return i;
        }

        private void SelectFirstNotEmptyType()
        {
            GridComponentTypeData gridComponentTypeData;
            foreach (string key in componentTypeDictionnary.Keys)
            {
                componentTypeDictionnary.TryGetValue(key, out gridComponentTypeData);
                if (gridComponentTypeData.GridListEntries.Count > 0)
                {
                    SelectTypeCommandAction(gridComponentTypeData.ComponentType);
                    break;
                }
            }
        }

        private void InitComponentTypeList()
        {
            InitAddComponentTypeList(typeof(ElectricalEquipment.HVNetworkFeeder));
            InitAddComponentTypeList(typeof(ElectricalEquipment.LVNetworkFeeder));
            InitAddComponentTypeList(typeof(ElectricalEquipment.SynchronousGenerator));
            InitAddComponentTypeList(typeof(ElectricalEquipment.MVSwitchgear));
            InitAddComponentTypeList(typeof(ElectricalEquipment.PowerTransformer));
            InitAddComponentTypeList(typeof(ElectricalEquipment.Cable));
            InitAddComponentTypeList(typeof(ElectricalEquipment.InternationalIec.BtsLink));
            InitAddComponentTypeList(typeof(ElectricalEquipment.InternationalIec.BtsDistribution));
            InitAddComponentTypeList(typeof(ElectricalEquipment.InternationalIec.BtsLighting));
            InitAddComponentTypeList(typeof(NetLVSwitchboard));
            InitAddComponentTypeList(typeof(ElectricalEquipment.Busbar));
            InitAddComponentTypeList(typeof(ElectricalEquipment.CircuitBreaker));
            InitAddComponentTypeList(typeof(ElectricalEquipment.FuseCombinationUnit));
            InitAddComponentTypeList(typeof(ElectricalEquipment.Switch));
            InitAddComponentTypeList(typeof(ElectricalEquipment.LVLVPowerTransformer));
            InitAddComponentTypeList(typeof(ElectricalEquipment.PassiveLoad));
            InitAddComponentTypeList(typeof(ElectricalEquipment.Lighting));
            InitAddComponentTypeList(typeof(ElectricalEquipment.Socket));
            InitAddComponentTypeList(typeof(ElectricalEquipment.InternationalIec.MVCable));
            InitAddComponentTypeList(typeof(ElectricalEquipment.InternationalIec.MVProtection));
            InitAddComponentTypeList(typeof(ElectricalEquipment.InternationalIec.Ups));
        }

        private void InitAddComponentTypeList(Type type)
        {
            GridComponentTypeData componentTypeData = new GridComponentTypeData { ComponentType = type, MainExploitationModeId = mainExploitationModeId };
            // Dictionary.Add throws on a duplicate short name, so every type in
            // InitComponentTypeList must map to a distinct short name.
            componentTypeDictionnary.Add(ElectricalPropertyTools.GetShortNameFromType(type), componentTypeData);
            this.ComponentTypeListData.Add(componentTypeData);
        }

        private void AddComponent(NetworkItem networkItem, int index)
        {
            object electricalComponentFromNetworkItem = GetElectricalComponentFromNetworkItem(networkItem);
            // This throws if the item is neither an ElectricalNetworkComponent nor a
            // NetLVSwitchboard, because the helper returns null in that case.
            Type type = electricalComponentFromNetworkItem.GetType();
            GridComponentTypeData componentTypeData = null;
            bool isInDictionnary = false;

            foreach (string key in componentTypeDictionnary.Keys)
            {
                if (key == ElectricalPropertyTools.GetShortNameFromType(type))
                {
                    isInDictionnary = true;
                    componentTypeDictionnary.TryGetValue(key, out componentTypeData);
                    break;
                }
            }
            // Types outside the fixed list of InitComponentTypeList get a tab created on first
            // use. Tabs are keyed by short type name, so two types that share a short name share
            // one tab.
            if (!isInDictionnary)
            {
                componentTypeData = new GridComponentTypeData
                {
                    ComponentType = type,
                    MainExploitationModeId = mainExploitationModeId
                };
                componentTypeDictionnary.Add(ElectricalPropertyTools.GetShortNameFromType(type), componentTypeData);
                this.ComponentTypeListData.Add(componentTypeData);
            }
            if (componentTypeData != null)
            {
                AddDataGridElement(networkItem, componentTypeData, index);
            }
        }

        private void UpdateSelectorCurrentType(Type currentType)
        {
            if (currentType == null)
            {
                return;
            }

            GridSelectedType = currentType;
            foreach (GridComponentTypeData gridComponentTypeData in this.ComponentTypeListData)
            {
                if (ElectricalPropertyTools.GetShortNameFromType(gridComponentTypeData.ComponentType) ==
                    ElectricalPropertyTools.GetShortNameFromType(currentType))
                {
                    // The backing field is written directly to bypass the setter, which would call
                    // DoSelectTypeCommandDelegate again and recurse. The change notification is
                    // raised by hand.
                    currentComponentTypeData = gridComponentTypeData;
                    OnPropertyChanged("CurrentComponentTypeData");
                    gridComponentTypeData.IsSelectedType = true;
                }
                else
                {
                    gridComponentTypeData.IsSelectedType = false;
                }
            }
        }

        private void SelectedExpModeChangedEventHandler(SelectedExploitationModeChangedEventArgs args)
        {
            UpdateOnlyEmploitationModeValues(args.NewModeExploitationIdentifier);
        }

        private void UpdateOnlyEmploitationModeValues(Guid newEploitationModeGuid)
        {
            mainExploitationModeId = newEploitationModeGuid;
            foreach (var gridComponentTypeData in ComponentTypeListData)
            {
                gridComponentTypeData.UpdateOnlyEmploitationModeValues(mainExploitationModeId);
            }
        }

        private static ICollection<NetworkItem> GetAllComponents()
        {
            ICollection<NetLVSwitchboard> listSwitchboard =
                GuiController.KernelController.CurrentProject.CurrentElectricalNetwork.LVSwitchboardDictionary.Values;
            ICollection<ElectricalNetworkComponent> listComponent =
                GuiController.KernelController.CurrentProject.CurrentElectricalNetwork.ElectricalComponents.Values;
            ICollection<NetworkItem> list = new ObservableCollection<NetworkItem>();
            foreach (NetLVSwitchboard switchboard in listSwitchboard)
            {
                list.Add(switchboard);
            }
            foreach (ElectricalNetworkComponent component in listComponent)
            {
                list.Add(component);
            }
            return list;
        }

        private static void InsertPropertyForGroup(IEnumerable<ElectricalPropertyData> list, NetworkItem component)
        {
            foreach (ElectricalPropertyData propertyData in list)
            {
                if (propertyData.IsHyperLink && propertyData.Component == null)
                {
                    propertyData.Component = component;
                }
            }
        }

        private static XElement ReadDescriptionFile()
        {
            XElement xmlRoot = null;
            string fileName = ParameterFilesManager.GetLocalizedHMIFile("ElectricalComponentProperties_ForGrid.param").FullName;
            // If the description file is missing, xElement stays null and InitDataGrid does
            // nothing, so the grids remain empty.
            if (string.IsNullOrEmpty(fileName))
            {
                return xmlRoot;
            }

            if (!File.Exists(fileName))
            {
                return xmlRoot;
            }

            // The cache is a plain static dictionary with no locking, so it must only be used from
            // the UI thread.
            if (xmlCache.Keys.Contains(fileName))
            {
                xmlRoot = xmlCache[fileName];
            }
            else
            {
                xmlRoot = XElement.Load(fileName);
                xmlCache.Add(fileName, xmlRoot);
            }
            return xmlRoot;
        }

        private static object GetElectricalComponentFromNetworkItem(NetworkItem networkItem)
        {
            if (networkItem is ElectricalNetworkComponent)
            {
                return ((ElectricalNetworkComponent)networkItem).ElectricalComponent;
            }
            if (networkItem is NetLVSwitchboard)
            {
                return networkItem;
            }
            // The null returned here makes AddComponent throw for any other item type.
            return null;
        }
        #endregion

        #region Public Methods
        public static Type GetComponentType(object component)
        {
            Type type = null;
            // Returns null for a null component. For a network component it returns the type of
            // the inner equipment, so that it matches the tab keys.
            if (component == null)
            {
                return type;
            }
            if (component is ElectricalNetworkComponent)
            {
                type = ((ElectricalNetworkComponent)component).ElectricalComponent.GetType();
            }
            else
            {
                type = component.GetType();
            }
            return type;
        }

        public static string GetLabelFromType(object component)
        {
            // "Grid_Net" is prefixed to the text after the last dot of ToString(). For example, a
            // type printing as "A.B.Cable" uses the key "Grid_NetCable".
            string typeLabel = component.ToString();
            int lastPoint = typeLabel.LastIndexOf('.');
            typeLabel = lastPoint > -1 ? typeLabel.Substring(lastPoint + 1) : typeLabel;
            return SeLocExtension.GetStringFromKey("Grid_Net" + typeLabel, SE_WPF_ModuleFBGridView.FBGridViewResourceManager);
        }
        #endregion

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Only the worker is released. The event subscriptions and the export window are not
            // touched here.
            if (disposing && _workerProcess != null)
            {
                _workerProcess.Dispose();
            }
        }
    }
}
