using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Collections.Generic;
using System.IO;

using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;

using JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram;
using JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Identification;
using JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Records;
using JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Controllers;
using JaldeMex.CustomerSoftware.IdqsFoundations.CSImprovementProgram;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.UserSettings;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.TrackingTools
{
    /// <summary>
    /// Singleton that sets up the tracking service, logs usage events and sends committed data to
    /// the tracking server at most once a day.
    /// </summary>
    public class PSTrackingController : IDisposable
    {
        //Variables definition

        private static PSTrackingController instance;                                                       
        private TrackingService trackingService;

        /// <summary>
        /// Tracking controllers manager
        /// </summary>
        private TrackingControllersManager<ICollection<FileInfo>> trackingCtrlerManager = null;

        /// <summary>
        /// Tracking Event Logger
        /// </summary>
        private TrackingLogger<ICollection<FileInfo>> trackingLogger = null;

        /// <summary>
        /// Tracking fonctions Parameters File
        /// </summary>
        private PSTrackingParametersFile trackingParametersFile = null;

        /// <summary>
        /// User choice to set if tracking active
        /// </summary>
        private bool trackingEnabled = false;
                
        /// <summary>
        /// Public static method for this singleton class
        /// </summary>
        public static PSTrackingController Instance
        {
            get
            {
                // Gérer les accès concurrents
                if (instance == null)
                {
                    // Double-checked lock: the inner null check stops two threads from each
                    // creating an instance.
                    lock (padlock)
                    {
                        if (instance == null)
                        {
                            instance = new PSTrackingController();
                        }
                    }
                }
                return instance;
            }
        }


        /// <summary>
        /// Reference Tracking file for file information
        /// </summary>
        public PSTrackingParametersFile TrackingParameters
        {
            get { return trackingParametersFile; }
            set { trackingParametersFile = value; }
        }
       
        
        
        
        /// <summary>
        /// Instance number of the application
        /// </summary>
        private int currentPSInstance = 1;

        //Constructor Definition
        /// <summary>
        /// Constructor of the CLASS PSTrackingController
        /// STEP 1: Initialize Tracking components
        /// STEP 2: Configure tracking
        /// </summary>
        public PSTrackingController()
        {
            initializeTracking();
            ConfigureTracking();            
        }

        /// <summary>
        /// Initialize Tracking State Machine
        /// </summary>
        private void initializeTracking()
        {
            //Construct application identity
            ApplicationIdentifier appId = new ApplicationIdentifier();
            appId.Country = ConfigurationManager.AppSettings["Application.Country"];
            currentPSInstance = 1;
            appId.InstanceNumber = currentPSInstance;
            
            appId.Name = ConfigurationManager.AppSettings["Application.Name"];
            
            // A missing setting falls back to "SRP"; country and version are left null when
            // absent.
            if (appId.Name == null)
                appId.Name = "SRP";
            
            appId.Version = ConfigurationManager.AppSettings["Application.Version"];

            //Construct tracking service to be able to log tracking data in a directory
            if (Session.UseProductionServices)
            {
                trackingService = new TrackingService(appId, TrackingServerType.TestProduction);
            }
            else
            {
                trackingService = new TrackingService(appId, TrackingServerType.Test);
            }

            //Construct tracking Controller to have States Machine
            trackingCtrlerManager = new TrackingControllersManager<ICollection<FileInfo>>(trackingService);
            trackingLogger = new TrackingLogger<ICollection<FileInfo>>(trackingService);

            //Handle the completion of the data sending
            trackingService.SentCompleted += OnSentCompleted;
        }

        /// <summary>
        /// Configure here the tracking tool
        /// 
        /// How it works: 
        /// 
        ///     - Step 1 : Set tracking path and folders
        ///     - Step 2 : Load the parameters file, or create a new one
        ///     - Step 3 : Define a size of data for committing
        ///     
        /// </summary>
        private void ConfigureTracking()
        {
            //Step 1
            //Application folder with "Improvement Program" Directory
            trackingService.RecordsService.TrackingPath = Path.Combine(UserSettingsResources<IEcodialSettings>.ApplicationConfigurationPath, "Improvement Program");
            trackingService.RecordsService.FilesSubdirectory = "Data";
            
            //Step 2
            string fileName = System.IO.Path.Combine(trackingService.RecordsService.TrackingPath, "Configuration");
            fileName = System.IO.Path.Combine(fileName, "Parameters.xml");
            // A missing or unreadable parameters file gives a new one with defaults, which is
            // written to the same path on the next save.
            trackingParametersFile = PSTrackingParametersFile.Load(fileName);
            if (trackingParametersFile == null)
            {
                trackingParametersFile = new PSTrackingParametersFile();
                trackingParametersFile.FileName = fileName;
            }

            // Stored data is capped at twenty times the measured bandwidth, e.g. 1048576 * 20 =
            // 20971520 with the default value.
            trackingService.RecordsService.SetStoredDataLimitSize(trackingParametersFile.MaxMeasuredBandwidth * 20);

            //Step 3
            TrackingController<ICollection<FileInfo>> localController = trackingCtrlerManager.CreateCommitControllerBasedOnDataSize(8192L);
            trackingCtrlerManager.AddController(localController);
        }

        // This function disable tracking, it commits all received data and force saving of parameters file
        public void DisableTracking()
        {
            // Pending data is committed and parameters saved before the flag is cleared.
            trackingService.Commit();
            SaveParameters();
            trackingEnabled = false;
        }

        public void EnableTracking()
        {
            //Enable PS tracking service
            trackingService.StartService();

            //Authorize PS Tracking
            trackingEnabled = true;
        }

        // Called publically when appropriate
        public void LogApplicationStart()
        {
            //Method of TrackingCLass
            trackingLogger.LogFunctionCall("ApplicationStart", currentPSInstance.ToString(CultureInfo.InvariantCulture.NumberFormat));
        }

        // Called publically when appropriate
        public void LogApplicationExit()
        {
            //Method of TrackingCLass
            trackingLogger.LogFunctionCall("ApplicationExit", currentPSInstance.ToString(CultureInfo.InvariantCulture.NumberFormat));
        }

        // Called publically when appropriate
        public void LogProjectSaved(string ProjectId)
        {
            trackingLogger.LogFunctionCall("ProjectSaved", ProjectId);
        }

        // Called publically when appropriate
        public void LogProjectLoaded(string ProjectId)
        {
            trackingLogger.LogFunctionCall("ProjectLoaded", ProjectId);
        }

        // Called publically when appropriate
        public void LogCalculationStart(string projectRef)
        {
            trackingLogger.LogFunctionCall("CalculationStart", projectRef);
        }

        // Called publically when appropriate
        public void LogCalculationEnd(string calculationResult)
        {
            trackingLogger.LogFunctionCall("CalculationEnd", calculationResult);
        }

        // Called publically when appropriate
        public void LogReportGenerationStart(string ProjectId)
        {
            trackingLogger.LogFunctionCall("ReportGenerationStart", ProjectId);
        }

        // Called publically when appropriate
        public void LogReportGenerationEnd(string generationResult)
        {
            trackingLogger.LogFunctionCall("ReportGenerationEnd", generationResult);
        }

        public void LogNetworkFeatures(string networkFeatures)
        {
            trackingLogger.LogFunctionCall("NetworkFeatures", networkFeatures);
        }

        public void SaveParameters()
        {
            trackingParametersFile.Save();
        }

        public void LogSoftwareAndHardwareConfiguration()
        {
            // Runs once per parameters file: the StatisticsLogged flag is saved straight away so
            // later calls skip this block.
            if (trackingEnabled && !trackingParametersFile.StatisticsLogged)
            {
                HardwareConfiguration hardwareConfiguration = TrackingStatistics.RetrieveHardwareConfiguration();
                trackingLogger.LogHardwareConfiguration(hardwareConfiguration);

                SoftwareConfiguration softwareConfiguration = TrackingStatistics.RetrieveSoftwareConfiguration();
                trackingLogger.LogSoftwareConfiguration(softwareConfiguration);

                trackingParametersFile.StatisticsLogged = true;
                SaveParameters();
                trackingService.Commit();
                trackingService.SendAsync();
            }
        }

        public void SendDataToTrackingServer(DateTime date)
        {
            if (trackingEnabled)
            {
                LogSoftwareAndHardwareConfiguration();

                trackingService.Commit();

                // The next date is set to midnight of the following day, e.g. a send at 15:30 on
                // one day allows the next one from 00:00 the next day, whatever the time.
                if (date >= trackingParametersFile.NextDataSendingDate)
                {
                    trackingService.SendAsync();
                    trackingParametersFile.NextDataSendingDate = date.Date.AddDays(1);
                }
            }
            // Parameters are saved even when tracking is disabled.
            SaveParameters();
        }

        public void ShutdownTracking()
        {
            DisableTracking();
        }

        public void ClearAllLocalDataAndSave()
        {
            SaveParameters();
        }

        //MAnage the sending after the commit of data
        private void OnSentCompleted(object sender, SentCompletedEventArgs e)
        {
            if (!e.IsCancelled)
            {
                bool isSuccess = !e.Result.Failure;
            }
        }

        //Dispose of Obsolete data
        private void Dispose(bool disposing)
        {
            //Dispose of internal resource to free memory
            if (disposing)
            {
                //Manage by IDQS Object ressources
                trackingService.Dispose();
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// Lock object for the creation of the singleton instance
        /// </summary>
        private static readonly object padlock = new object();

       
    }

}
