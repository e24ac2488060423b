using System;
using System.Collections.Specialized;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Wpf.Events;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Data;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.CustomerSoftware.SRP.CSEnvironment.Module.CSEnvironnementSettings;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.TrackingTools;
using System.Configuration;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
    /// <summary>
    /// This element manages a panel to track application usage.
    /// </summary>
    public class SE_WPF_ModuleTrackingPresenter : SRPBaseModuleViewModel, ISE_WPF_ModuleTrackingPresenter, IDisposable
    {
        #region Properties

        private const string TrackingSeparator = " -!T!X-";
        private ObservableCollection<object> calculatedComponents;
        private bool isCalculating;
        private CalculationState calculationResult;
        private object lastCalculatedComponent;

        public ObservableCollection<object> CalculatedComponents
        {
            get { return calculatedComponents; }
            set
            {
                calculatedComponents = value;
                OnPropertyChanged("CalculatedComponents");
            }
        }

        public bool IsCalculating
        {
            get { return isCalculating; }
            set
            {
                isCalculating = value;
                OnPropertyChanged("IsCalculating");
            }
        }

        public CalculationState CalculationResult
        {
            get { return calculationResult; }
            set
            {
                calculationResult = value;
                OnPropertyChanged("CalculationResult");
            }
        }

        public object LastCalculatedComponent
        {
            get { return lastCalculatedComponent; }
            set
            {
                lastCalculatedComponent = value;
                OnPropertyChanged("LastCalculatedComponent");
            }
        }

      #endregion

        private readonly PSTrackingController _Controller;
        private DateTime calculationStart;
        private DateTime reportGenerationStart;
        private string calculationTrackingMessage;

        /// <summary>
        /// constructor
        /// </summary>
        public SE_WPF_ModuleTrackingPresenter(IEventAggregator eventaggregator) : base(eventaggregator)
        {
            isCalculating = false;

          // Instantiate Tracking Controller
            _Controller = new PSTrackingController();

          // Test "enable tracking" option defined by user
            string sEnableTracking = ConfigurationManager.AppSettings["Tracking.ImprovementProgram"];
            // The setting must be present: a missing key gives null and ToUpperInvariant throws;
            // any value other than "true" in any case disables tracking.
            bool bEnableTracking = string.Equals(sEnableTracking.ToUpperInvariant(), "TRUE");
            // The user's opt-out always wins, even when the configuration enables tracking.
            bEnableTracking &= !CSEnvironnementSettings.Instance.IsTrackingDisabledByUser;

            if (bEnableTracking)
            {
            // Enable Tracking
                _Controller.EnableTracking();
            }
            else
            {
            // Disable Tracking
                _Controller.DisableTracking();
            }

          // Track start
            _Controller.LogApplicationStart();

            // Sent right after the start is logged, so pending tracking data goes out once per
            // launch, whether or not tracking is enabled.
            _Controller.SendDataToTrackingServer(DateTime.Now);

            EventAggregator.GetEvent<SaveProjectCompletedEvent>().Subscribe(SaveProjectCompletedEventHandler,ThreadOption.UIThread);
            EventAggregator.GetEvent<NewProjectCompletedEvent>().Subscribe(NewProjectHandler,ThreadOption.UIThread);
            EventAggregator.GetEvent<AppClosingEvent>().Subscribe(AppClosingEventHandler, ThreadOption.UIThread);
            // No thread option is given, unlike the other subscriptions, so this handler runs on
            // the default thread of the composite event.
            EventAggregator.GetEvent<StartCalculationEvent>().Subscribe(StartCalculationEventHandler);
            EventAggregator.GetEvent<GenerateGeneralReportEvent>().Subscribe(GenerateGeneralReportHandler, ThreadOption.UIThread);
            EventAggregator.GetEvent<GeneralReportChangedEvent>().Subscribe(GeneralReportChangedEventHandler, ThreadOption.UIThread);

            EventAggregator.GetEvent<EnableTrackingEvent>().Subscribe(EnableTrackingEventChangedEventHandler, ThreadOption.UIThread);
        }

        /// <summary>
        /// Follows option changes made while the application runs; the configuration value read at
        /// start-up is not checked again here.
        /// </summary>
        private void EnableTrackingEventChangedEventHandler(EnableTrackingEventArgs args)
        {
          // Track user option
            if (args.EnableTracking) _Controller.EnableTracking();
            else _Controller.DisableTracking();
        }

        private void SaveProjectCompletedEventHandler(SaveProjectCompletedEventArgs e)
        {
          // Track Project Save
            string projectReferenceGuid = Session.CurrentGuiProject.ProjectReferenceGuid.ToString();
            _Controller.LogProjectSaved(projectReferenceGuid);
        }

        private void NewProjectHandler(NewProjectCompletedEventArgs e)
        {
          // Track Project Open
            string projectReferenceGuid = Session.CurrentGuiProject.ProjectReferenceGuid.ToString();
            // The GUID is read before the outcome is tested, so the current project must exist
            // even when opening failed.
            if (e.IsCompletedSucceeded)
            {
              // Track Project Open with ProjectReferenceGuid
                _Controller.LogProjectLoaded(projectReferenceGuid);
            }
        }

        private void AppClosingEventHandler(AppClosingEventArgs e)
        {
          // Track Shut Down
            _Controller.LogApplicationExit();
            // Exit is logged before shutdown so the last entry is still recorded.
            _Controller.ShutdownTracking();
        }

        private void StartCalculationEventHandler(StartCalculationEventArgs arg)
        {
            if (CalculatedComponents != null)
            {
                // Detaches from the previous collection on every event so a new calculation never
                // leaves two subscriptions on the old list.
                CalculatedComponents.CollectionChanged -= CalculatedComponents_CollectionChanged;
            }

            if (!arg.IsCalculating)
            {
                // Built before the components are cleared; the counts come from the kernel
                // controller, so clearing does not change them.
                calculationTrackingMessage = BuildCalculationString(arg.HasSucceed);
     
                _Controller.LogCalculationEnd(calculationTrackingMessage);

                if (CalculatedComponents != null)
                {
                    CalculatedComponents.Clear();
                }
                IsCalculating = false;
                if (arg.HasSucceed)
                {
                    CalculationResult = CalculationState.CalculationPass;
                }
                else
                {
                    // The result counts as failed only if the message stack holds at least one
                    // error; otherwise it was not done at all.
                    bool isCalculationFailed = Session.GuiController.IsOneErrorInMessageStack() > 0;
                    if (isCalculationFailed)
                        CalculationResult = CalculationState.CalculationFail;
                    else
                        CalculationResult = CalculationState.CalculationNotDone;
                }
            }
            else
            {
              // Track Start Calculation with project number
                _Controller.LogCalculationStart(Session.CurrentGuiProject.ProjectReferenceGuid.ToString());
                // Starting point for the duration in BuildCalculationString; a finish event with
                // no prior start measures from DateTime.MinValue.
                calculationStart = DateTime.Now;

                CalculationResult = CalculationState.CalculationInProgress;
                CalculatedComponents = arg.CalculatedComponents;
                // The start event must supply a non-null collection, or this line throws.
                CalculatedComponents.CollectionChanged += CalculatedComponents_CollectionChanged;
            }
        }
        private void CalculatedComponents_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A reset or removal that empties the list keeps the previous last component rather
            // than clearing it.
            if (((ObservableCollection<object>)sender).Count != 0)
                LastCalculatedComponent = ((ObservableCollection<object>)sender)[((ObservableCollection<object>)sender).Count - 1];
        }

        /// <summary>
        /// Fields joined by TrackingSeparator in this order: GUID, outcome, critical, important and
        /// minor counts, duration, components, valid components, connections, power sources. The
        /// string ends with a separator.
        /// </summary>
        private string BuildCalculationString(bool HasSucceed)
        {
            string projectIdentifier = Session.CurrentGuiProject.ProjectReferenceGuid + TrackingSeparator;

            // Get data from controller
            string nrComponents = Session.KernelController.CurrentProject.NetworkCalculationController.NetworkComponentCalculationDictionary.Count + TrackingSeparator;
            string nrValidComponents = Session.KernelController.CurrentProject.NetworkCalculationController.ComponentsWithValidSolutionCount + TrackingSeparator;
            string nrConnections = Session.KernelController.CurrentProject.NetworkCalculationController.NetworkCalculationConnexionDictionary.Count + TrackingSeparator;
            string nrPS = Session.KernelController.CurrentProject.NetworkCalculationController.NetworkPowerSourceCalculationDictionary.Count + TrackingSeparator;

            // Calculate message counts
            var messages = Session.GuiController.ErrorsCollectionType1;
            string calculationSucceed = (HasSucceed ? "Succeed" : "failed") + TrackingSeparator;
            // TimeSpan text, so 1.5 seconds gives "00:00:01.5000000".
            string calculationDuration = DateTime.Now - calculationStart + TrackingSeparator;
            var countCritical = 0;
            var countImportant = 0;
            var countMinor = 0;

            foreach (var message in messages)
            {
                // Criticities other than these three are not counted in any field. The kernel's
                // messages carry Error, Warning and Information, read beside these names.
                if (message.Criticity == MessageCriticity.QualityAlarm || message.Criticity == MessageCriticity.Error) countCritical++;
                else if(message.Criticity == MessageCriticity.FunctionalAlarm || message.Criticity == MessageCriticity.Warning) countImportant++;
                else if (message.Criticity == MessageCriticity.Instruction || message.Criticity == MessageCriticity.Information) countMinor++;
            }
            var messageString = countCritical.ToString() + TrackingSeparator
                                       + countImportant.ToString() + TrackingSeparator
                                       + countMinor.ToString() + TrackingSeparator;

            return projectIdentifier + calculationSucceed + messageString + calculationDuration + nrComponents + nrValidComponents+nrConnections+nrPS;
        }

        /// <summary>
        /// Handle the GenerateGeneralReportEvent.
        /// </summary>
        /// <param name="e">
        /// The <see cref="GenerateGeneralReportEventArgs"/> instance containing the event data.
        /// </param>
        private void GenerateGeneralReportHandler(GenerateGeneralReportEventArgs e)
        {
            // Start to measure generation of general report.
            reportGenerationStart = DateTime.Now;

            string projectReferenceGuid = Session.CurrentGuiProject.ProjectReferenceGuid.ToString();
            _Controller.LogReportGenerationStart(projectReferenceGuid);
        }

        /// <summary>
        /// Handle the GeneralReportChangedEvent.
        /// </summary>
        /// <param name="e">
        /// The <see cref="GeneralReportChangedEventArgs"/> instance containing the event data.
        /// </param>
        private void GeneralReportChangedEventHandler(GeneralReportChangedEventArgs e)
        {
            string reportGenerationMessage = BuildGenerationString();
            _Controller.LogReportGenerationEnd(reportGenerationMessage);

            string networkMessage = BuildNetworkString();
            _Controller.LogNetworkFeatures(networkMessage);
        }

        private string BuildGenerationString()
        {
            var projectIdentifier = Session.CurrentGuiProject.ProjectReferenceGuid + TrackingSeparator;
            // Named for the calculation but measures from the report generation start set in
            // GenerateGeneralReportHandler.
            var calculationDuration = DateTime.Now - reportGenerationStart + TrackingSeparator;

            // The report count is the number of calculated network components, not a count of
            // reports.
            var nrReports = Session.KernelController.CurrentProject.NetworkCalculationController.NetworkComponentCalculationDictionary.Count + TrackingSeparator;

            return projectIdentifier + calculationDuration + nrReports;
        }

        private static string BuildNetworkString()
        {
            var currentNetwork = Session.KernelController.CurrentProject.CurrentElectricalNetwork;
            var switchboardItems = currentNetwork.LVSwitchboardDictionary.Values;
            var electricalComponents = currentNetwork.ElectricalComponents.Values;
            var functionalBlocks = currentNetwork.FunctionalBlocks.Values;
            var projectIdentifier = Session.CurrentGuiProject.ProjectReferenceGuid + TrackingSeparator;

            var appendix = "";

            // Each switchboard adds the same fixed entry, so only the number of switchboards is
            // recorded.
            for (int i = 0; i < switchboardItems.Count; i++)
            {
                appendix += BuildSpecificFeaturesForSwitchboard();
            }
            appendix = electricalComponents.Aggregate(appendix, (current, item) => current + BuildSpecificFeatures(item));
            appendix = functionalBlocks.Aggregate(appendix, (current, item) => current + BuildSpecificFeaturesForFB(item));

            // Separator appears twice here because projectIdentifier already ends with one,
            // leaving an empty field after the GUID.
            return projectIdentifier + TrackingSeparator + appendix;
        }

        private static string BuildSpecificFeatures(ElectricalNetworkComponent component)
        {
            // The literal matches TrackingSeparator, so the entry reads "FEATURES", separator,
            // component type, separator.
            string networkMessage = "FEATURES " + " -!T!X-" +component.ElectricalNetworkComponentType + TrackingSeparator;
            return networkMessage;
        }

        private static string BuildSpecificFeaturesForSwitchboard()
        {
            // Already ends with the separator, and another is added below, giving an empty field
            // after the name.
            string strFeature = "NetLVSwitchboard -!T!X-";
            strFeature += TrackingSeparator;
            return strFeature;
        }

        private static string BuildSpecificFeaturesForFB(FunctionalBlock functionalBlock)
        {
            string strFeature = functionalBlock.BlockType + TrackingSeparator;

            // Second separator leaves an empty field after the block type, matching the
            // switchboard entry.
            strFeature += TrackingSeparator;
            return strFeature;
        }

        #region IDisposable Members

        /// <summary>
        /// Without a finalizer the disposing flag is always true here.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                _Controller.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
