namespace JaldeMex.CustomerSoftware.SRP.CSEnvironment.Modules.View
{
   using System;
   using System.Collections.Generic;
   using System.Collections.ObjectModel;
   using System.Configuration;
   using System.Diagnostics;
   using System.Drawing.Printing;
   using System.Globalization;
   using System.Linq;
   using System.Printing;
   using System.Resources;
   using System.Threading;
   using System.Windows;
   using System.Windows.Input;
   using System.Xml;
   using Microsoft.Practices.Composite.Events;
   using Microsoft.Practices.Composite.Wpf.Events;
   using Microsoft.Win32;
   using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
   using JaldeMex.CustomerSoftware.Pace.Shell.Model;
   using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
   using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
   using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure;
   using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools;
   using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Data;
   using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.MyEcodialEvent;
   using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;
   using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent;
   using JaldeMex.CustomerSoftware.SRP.CSEnvironment.Module.ModuleHeader.View.Resources;
   using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
   using JaldeMex.CustomerSoftware.SRP.GUI.Controller.ExportUseCases;
   using JaldeMex.CustomerSoftware.SRP.GUI.Controller.ProjectUseCases;
   using JaldeMex.CustomerSoftware.SRP.GUI.Controller.GUIReportUsesCases;
   using JaldeMex.CustomerSoftware.SRP.GUI.Controller.SettingsUseCases;
   using JaldeMex.CustomerSoftware.SRP.Infrastructure.CommonTools;
   using JaldeMex.CustomerSoftware.SRP.Modules.Tools.EcodialUserSettings;

   public class SE_WPF_ModuleHeaderPresenter : SRPBaseModuleViewModel, ISE_WPF_ModuleHeaderPresenter, IDisposable
   {
      #region Fields
      private PrintWindow window;
      private bool windowVisibilityflag;
      private string defaultPrinter;
      private string defaultPaperName;
      private string defaulttempPaperName;
      private string currentProjectPathName;
      private string applicationName;
      private bool isElectricalNetworkTask;
      private bool doOwnAlarmTask;
      private string alarmMessage;
      private bool isProjectDirty;
      private CalculationState calculationResult;
      private ObservableCollection<object> calculatedComponents;
      private bool hasFailedWithError;
      private bool hasFailedWithWarning;
      private bool _isSolutionNotValid;
      private readonly string errorsMessage;
      private readonly string warningsMessage;
      private readonly string andMessage;
      private double _printScreenHeight;
      private double _printScreenWidth;
      private double _grdprintHeight;
      private double _grdprintWidth;
      private ObservableCollection<string> _printerList;
      private string _selectedPrinter;
      private ObservableCollection<string> _paperSizeList;
      private string _selectedPaperType;
      private ObservableCollection<string> _paperLayoutList;
      private bool _selectedPaperLayout;
      private int _printZoomValue;
      private bool _isZoomEnable;
      private bool _isFitToEnable;
      private int _printHeight;
      private int _printWidth;
      private ICommand iszoomselect;
      private ICommand isfittoselect;
      #endregion

      #region Properties
      public Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<object> AppSaveCommandDelegate
      {
         get;
         private set;
      }

      public void DoAppSaveCommandDelegate(object arg)
      {
         WPFHelpers.StartWaitCursor();

         string defaultProjectName = SeLocExtension.GetStringFromKey("SaveProject_SaveDefaultName", Session.GuiController.GuiResourceManager);
         GUIUseCaseSaveProject useCaseSaveProject = (GUIUseCaseSaveProject)Session.GuiController.GetUseCase(GuiUseCaseType.ProjectSaving);
         if (useCaseSaveProject != null)
         {
            // This is evaluated before the save, because saving changes the project path and the
            // modified flag. It is true only for an untouched project that still has the localized
            // default name.
            bool saveAsDone = Session.GuiController.ProjectPathName == defaultProjectName && !Session.IsCurrentProjectModified;

            // Launch use case
            bool useCaseIsSuccessful = useCaseSaveProject.LaunchUseCase(string.Empty, true, Session.GuiController.ProjectPathName == defaultProjectName && !Session.IsCurrentProjectModified);

            if (useCaseIsSuccessful)
            {
               CurrentProjectPathName = System.IO.Path.GetFileName(Session.GuiController.ProjectPathName);
            }

            // The dirty flag is refreshed even when the save fails or is cancelled, so the header
            // mirrors the session state.
            IsProjectDirty = Session.IsCurrentProjectModified;

            // The completion event is published only for that first "save as" case. A plain save
            // of a named project publishes nothing.
            if (saveAsDone)
            {
               (EventAggregator.GetEvent<SaveProjectCompletedEvent>()).Publish(new SaveProjectCompletedEventArgs(Session.GuiController.ProjectPathName));
            }
         }

         WPFHelpers.StopWaitCursor();
      }

      public bool CanDoAppSaveCommandDelegate(object arg)
      {
         return true;
      }

      public Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<object> AppSaveAsCommandDelegate
      {
         get;
         private set;
      }

      public void DoAppSaveAsCommandDelegate(object arg)
      {
         WPFHelpers.StartWaitCursor();

         GUIUseCaseSaveProject useCaseSaveProject = (GUIUseCaseSaveProject)Session.GuiController.GetUseCase(GuiUseCaseType.ProjectSaving);
         if (useCaseSaveProject != null)
         {
            // Launch use case
            bool useCaseIsSuccessful = useCaseSaveProject.LaunchUseCase(string.Empty, true, true);

            if (useCaseIsSuccessful)
            {
               CurrentProjectPathName = System.IO.Path.GetFileName(Session.GuiController.ProjectPathName);
            }

            // Unlike Save, Save As always publishes the completion event, whether or not the use
            // case succeeded.
            IsProjectDirty = Session.IsCurrentProjectModified;

            (EventAggregator.GetEvent<SaveProjectCompletedEvent>()).Publish(new SaveProjectCompletedEventArgs(Session.GuiController.ProjectPathName));
         }

         WPFHelpers.StopWaitCursor();
      }

      public Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<object> AppUndoCommandDelegate
      {
         get;
         private set;
      }

      public void DoAppUndoCommandDelegate(object arg)
      {
         Session.GuiController.Undo();
      }

      public static bool CanAppUndo(object arg)
      {
         return true;
      }

      public Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<object> AppCopyCommandDelegate
      {
         get;
         private set;
      }

      public void DoAppCopyCommandDelegate(object arg)
      {
         Session.GuiController.CopySelectedCircuits();
      }

      public static bool CanAppCopy(object arg)
      {
         return true;
      }

      public Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<object> AppPasteCommandDelegate
      {
         get;
         private set;
      }

      public void DoAppPasteCommandDelegate(object arg)
      {
         Session.GuiController.PasteCopiedCircuits();
      }

      public static bool CanAppPaste(object arg)
      {
         return true;
      }

      public Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<object> OpenHelpCommandDelegate
      {
         get;
         private set;
      }

      /// <summary>
      /// Do the open help command delegate.
      /// </summary>
      /// <param name="arg">argument</param>
      public void DoOpenHelpCommandDelegate(object arg)
      {
         List<string> pdfViewers = GetPdfViewers();

         // A PDF reader is installed
         if (pdfViewers.Count > 0)
         {
            string preferencesFilePathWithoutCulture = ElectricalResourcesResources.Instance.HelpFilesDirectory + @"{0}\EcodialAdvanceCalculation_Help.pdf";
            // The current UI culture name picks the help subfolder, for example "fr-FR" gives
            // HelpFilesDirectory + "fr-FR\EcodialAdvanceCalculation_Help.pdf".
            string preferencesFilePath = string.Format(System.Globalization.CultureInfo.InvariantCulture, preferencesFilePathWithoutCulture, Thread.CurrentThread.CurrentUICulture.Name);

            // Launch help file
            Process.Start(new ProcessStartInfo(preferencesFilePath) { UseShellExecute = true });
         }
         else // No PDF reader is installed
         {
            DialogInformationExt dialogInformation = new DialogInformationExt
            {
               Title = SeLocExtension.GetStringFromKey("RDA_MessageBoxTitle", Session.GuiController.GuiResourceManager),
               Instruction = SeLocExtension.GetStringFromKey("Pdf_NoViewerInstalled", SE_WPF_ModuleHeaderView.HeaderViewResourceManager),
               Icon = DialogIcon.Error
            };

            dialogInformation.AddButtonItem(new DialogButtonItem
            {
               Caption = SeLocExtension.GetStringFromKey("RDA_MessageBoxOk", Session.GuiController.GuiResourceManager),
               Result = DialogButtonResult.OK
            });

            Session.GuiController.ShowSynchronousErrorMessage(dialogInformation);
         }
      }

      /// <summary>
      /// Gets the available PDF viewers.
      /// </summary>
      /// <returns>List of PDF viewers.</returns>
      private static List<string> GetPdfViewers()
      {
         // Handlers listed under .pdf\OpenWithList are collected first. If that subkey is absent,
         // the default value of the .pdf key is used. An unregistered extension yields an empty
         // list.
         List<string> pdfViewers = new List<string>();
         RegistryKey pdfReg = Registry.ClassesRoot.OpenSubKey(".pdf");
         if (pdfReg != null)
         {
            RegistryKey openWithList = pdfReg.OpenSubKey("OpenWithList");
            if (openWithList != null)
            {
               // Blank subkey names are skipped.
               pdfViewers.AddRange(openWithList.GetSubKeyNames().Where(pdfViewer => !string.IsNullOrEmpty(pdfViewer)));
            }
            else if (pdfReg.GetValueNames().Any())
            {
               string value = Convert.ToString(pdfReg.GetValue(string.Empty), CultureInfo.InvariantCulture);
               if (!string.IsNullOrEmpty(value))
               {
                  pdfViewers.Add(value);
               }
            }
         }

         return pdfViewers;
      }

      /// <summary>
      /// Can open help.
      /// </summary>
      /// <param name="arg">argument</param>
      /// <returns>true, true</returns>
      public static bool CanOpenHelp(object arg)
      {
         return true;
      }

      public Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<object> PrintSetupCommandDelegate
      {
         get;
         private set;
      }

      public void DoPrintSetupCommandDelegate(object obj)
      {
         WPFHelpers.StartWaitCursor();

         PrintSetupDialog printSetDialog = new PrintSetupDialog();
         // Margins and orientation are copied into the printer's default page settings before the
         // dialog is given that object. The dialog edits it, and only an OK result pushes the
         // values to the controller.
         Session.GuiController.PrintSetupStructure.PrinterSettings.DefaultPageSettings.Margins = Session.GuiController.PrintSetupStructure.Margins;
         Session.GuiController.PrintSetupStructure.PrinterSettings.DefaultPageSettings.Landscape = Session.GuiController.PrintSetupStructure.Landscape;
         printSetDialog.PageSettings = Session.GuiController.PrintSetupStructure.PrinterSettings.DefaultPageSettings;
         // The stored paper size is applied after PageSettings is assigned, so the dialog opens on
         // it.
         printSetDialog.PageSettings.PaperSize = Session.GuiController.PrintSetupStructure.PaperSize;
         printSetDialog.PrintZoom = Session.GuiController.PrintSetupStructure.PrintZoom;
         if (printSetDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
         {
            Session.GuiController.UpdateSettings(printSetDialog.PrintZoom, printSetDialog.PageSettings.PaperSize, printSetDialog.PageSettings.Landscape, printSetDialog.PageSettings.Margins);
         }

         WPFHelpers.StopWaitCursor();
      }

      public Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<object> PrintCommandDelegate
      {
         get;
         private set;
      }

      public void DoPrintCommandDelegate(object obj)
      {
         this.CallPritPreviewWindow(false);
      }

      private void CallPritPreviewWindow(object obj)
      {
         try
         {   
            GUIDiagramUseCasePrint useCasePrint = (GUIDiagramUseCasePrint)Session.GuiController.GetUseCase(GuiUseCaseType.PrintSchematic);
            if (useCasePrint != null)
            {
               // The flag stays false while the printer, paper and layout lists are filled. The
               // setters they trigger then do not redraw a window that is not shown yet. It is set
               // to true only just before ShowDialog.
               this.windowVisibilityflag = false;
               Mouse.OverrideCursor = Cursors.Arrow;
               // IsFitToEnable is assigned after IsZoomEnable and would override it anyway. Both
               // come from the same UsePrintingZoom flag, so they stay consistent.
               this.IsZoomEnable = Session.GuiController.PrintSetupStructure.PrintZoom.UsePrintingZoom;
               this.IsFitToEnable = !Session.GuiController.PrintSetupStructure.PrintZoom.UsePrintingZoom;
               this.PrintZoomValue = (int)Session.GuiController.PrintSetupStructure.PrintZoom.PrintingZoom;
               this.PrintWidth = Session.GuiController.PrintSetupStructure.PrintZoom.SheetsAcross;
               this.PrintHeight = Session.GuiController.PrintSetupStructure.PrintZoom.SheetsDown;
               // The preview takes 75% of the virtual screen height and 80% of its width. For
               // example, a 1080 px high desktop gives 810.
               this.PrintScreenHeight = 0.75 * SystemParameters.VirtualScreenHeight;
               this.PrintScreenWidth = 0.8 * SystemParameters.VirtualScreenWidth;
               // The height never drops below 570. A 700 px desktop would give 525, which is
               // raised to 570.
               if (PrintScreenHeight < 570)
               {
                  PrintScreenHeight = 570;
               }
               this.FillListofPrinter();
               this.FillListOfLayOut();
               // The window is created after the lists are filled. While window is still null,
               // SelectedPaperType changes do not write a paper size into PrintSetupStructure.
               this.window = new PrintWindow();

               this.window.DataContext = this;
               this.window.Owner = Application.Current.MainWindow;
               this.windowVisibilityflag = true;
               this.window.ShowDialog();
               Mouse.OverrideCursor = Cursors.Arrow;
            }
         }
         catch (Exception)
         {
            Session.GuiController.CallShowWarning();
         }
      }

      private void FillListofPrinter()
      {
         this.PrinterList.Clear();
         foreach (string printer in PrinterSettings.InstalledPrinters)
         {
            this.PrinterList.Add(printer);
         }

         // The local print server's default queue is kept as the fallback printer. It is also the
         // target of the reset command.
         var defaultPrinterQueue = new LocalPrintServer();
         this.defaultPrinter = defaultPrinterQueue.DefaultPrintQueue.FullName;
         // With the flag false, the first printer selection keeps the paper chosen from the stored
         // settings in FillListOfPaper. It is not replaced by the printer's own default paper.
         this.printerComboFlag = false;
         // A stored printer name that is missing or no longer installed falls back to the system
         // default printer.
         if (Session.GuiController.PrintSetupStructure.PrinterSettings.PrinterName != null)
         {
            if (this.PrinterList.Contains(Session.GuiController.PrintSetupStructure.PrinterSettings.PrinterName))
            {
               this.SelectedPrinter = Session.GuiController.PrintSetupStructure.PrinterSettings.PrinterName;
            }
            else
            {
               this.SelectedPrinter = this.defaultPrinter;
            }
         }
         else
         {
            this.SelectedPrinter = this.defaultPrinter;
         }

         this.printerComboFlag = true;
      }

      private void FillListOfLayOut()
      {
          bool isLandscape = Session.GuiController.PrintSetupStructure.PrinterSettings.DefaultPageSettings.Landscape;
          this.PaperLayoutList.Clear();
          this.PaperLayoutList.Add(PrintWindowResource.CmbPageType1);
          this.PaperLayoutList.Add(PrintWindowResource.CmbPageType2);
          // SelectedPaperLayout is a landscape flag (true means landscape), not an index into
          // PaperLayoutList.
          this.SelectedPaperLayout = isLandscape;
      }

      private void FillDefaultPaper()
      {
         if (this.defaulttempPaperName != null)
         {
            this.SelectedPaperType = this.defaulttempPaperName;
         }
      }

      private void FillListOfPaper()
      {
         Mouse.OverrideCursor = Cursors.Arrow;
         this.PaperSizeList.Clear();
         PrinterSettings settingsPrinter = new PrinterSettings();
         settingsPrinter.PrinterName = this.SelectedPrinter;
         // For a printer name that is not valid, the list stays empty and no paper is selected.
         // The fields below are still updated from this settings object.
         if (settingsPrinter.IsValid)
         {
            foreach (PaperSize paperName in settingsPrinter.PaperSizes)
            {
               // Only sizes whose Kind is a defined PaperKind member are listed. Printer-specific
               // sizes with other Kind values are left out of the combo.
               if (Enum.IsDefined(paperName.Kind.GetType(), paperName.Kind))
               {
                  this.PaperSizeList.Add(paperName.PaperName);
               }
            }

            if (Session.GuiController.PrintSetupStructure.PrinterSettings.DefaultPageSettings.PaperSize.PaperName != null && Session.GuiController.PrintSetupStructure.PrinterSettings.DefaultPageSettings.PaperSize.PaperName.Length != 0)
            {
               if (this.PaperSizeList.Contains(Session.GuiController.PrintSetupStructure.PrinterSettings.DefaultPageSettings.PaperSize.PaperName))
               {
                  this.SelectedPaperType = Session.GuiController.PrintSetupStructure.PrinterSettings.DefaultPageSettings.PaperSize.PaperName;
               }
               else
               {
                  this.SelectedPaperType = settingsPrinter.DefaultPageSettings.PaperSize.PaperName;
               }
            }
            else
            {
               this.SelectedPaperType = settingsPrinter.DefaultPageSettings.PaperSize.PaperName;
            }
         }

         // defaultPaperName records the paper shown after loading. defaulttempPaperName records
         // the printer's own default paper, which FillDefaultPaper and the reset command return
         // to.
         this.defaultPaperName = this.SelectedPaperType;
         this.defaulttempPaperName = settingsPrinter.DefaultPageSettings.PaperSize.PaperName;
      }

      public Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<object> OpenStartPageCommandDelegate
      {
         get;
         private set;
      }

      public void DoOpenStartPageCommandDelegate(object obj)
      {
         Session.GuiController.OpenStartPage();
      }

      public Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<object> OpenSettingsCommandDelegate
      {
         get;
         private set;
      }

      public void DoOpenSettingsCommandDelegate(object arg)
      {
         GUIUseCaseModifySettings useCaseModifySettings = (GUIUseCaseModifySettings)Session.GuiController.GetUseCase(GuiUseCaseType.ModifySettings);
         if (useCaseModifySettings != null)
         {
            useCaseModifySettings.LaunchUseCase();
         }

         WPFHelpers.StopWaitCursor();
      }

      public static bool CanOpenSettings(object arg)
      {
         return true;
      }

      public Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<object> AppImport34CommandDelegate
      {
         get;
         private set;
      }

      public bool CanDoAppImport34CommandDelegate(object arg)
      {
         return true;
      }

      public void DoAppImport34CommandDelegate(object arg)
      {
         XmlDocument xmlSynDocument = new XmlDocument();
         xmlSynDocument.Load(ElectricalResourcesResources.ParametersDirectory + "SyndicationUris.xml");

         XmlNode node;

         // The syndication file holds one URL per server. The session flag picks the production or
         // the integration entry, and a missing node opens nothing.
         if (Session.UseProductionServices)
         {
            node = xmlSynDocument.SelectSingleNode("Datas/Import34/Url[@Server='Prod']");
         }
         else
         {
            node = xmlSynDocument.SelectSingleNode("Datas/Import34/Url[@Server='Integ']");
         }

         if (node != null)
         {
            // Name, country and version are joined with "%20" here, while the ID import joins them
            // with "+". Both encode a space in the query.
            string version = ConfigurationManager.AppSettings["Application.Name"] + "%20" + ConfigurationSettings.AppSettings["Application.Country"] + "%20" + ConfigurationManager.AppSettings["Application.Version"];
            string url = node.InnerText + "?language=" + System.Globalization.CultureInfo.CurrentCulture + "&version=" + version;
            if (!string.IsNullOrEmpty(url))
            {
               Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
            }
         }
      }

      public Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<object> AppImportIdCommandDelegate
      {
         get;
         private set;
      }

      public bool CanDoAppImportIdCommandDelegate(object arg)
      {
         return true;
      }

      public void DoAppImportIdCommandDelegate(object arg)
      {
         XmlDocument xmlSynDocument = new XmlDocument();
         xmlSynDocument.Load(ElectricalResourcesResources.ParametersDirectory + "SyndicationUris.xml");

         XmlNode node;

         if (Session.UseProductionServices)
         {
            node = xmlSynDocument.SelectSingleNode("Datas/ImportId/Url[@Server='Prod']");
         }
         else
         {
            node = xmlSynDocument.SelectSingleNode("Datas/ImportId/Url[@Server='Integ']");
         }

         if (node != null)
         {
            string version = ConfigurationManager.AppSettings["Application.Name"] + "+" + ConfigurationSettings.AppSettings["Application.Country"] + "+" + ConfigurationManager.AppSettings["Application.Version"];
            string url = node.InnerText + "?language=" + System.Globalization.CultureInfo.CurrentCulture + "&version=" + version;
            // Any country other than FR gets the INT identifier.
            switch (ConfigurationSettings.AppSettings["Application.Country"])
            {
               case "INT":
                  url += "&idversion=IdSpecLarge20120206-INT";
                  break;
               case "FR":
                  url += "&idversion=IdSpecLarge20120206-FR";
                  break;
               default:
                  url += "&idversion=IdSpecLarge20120206-INT";
                  break;
            }

            if (!string.IsNullOrEmpty(url))
            {
               Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
            }
         }
      }

      public Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<object> AppExportDxfCommandDelegate
      {
         get;
         private set;
      }

      public void DoAppExportDxfCommandDelegate(object arg)
      {
         // Save as
         string defaultProjectName = SeLocExtension.GetStringFromKey("SaveProject_SaveDefaultName", Session.GuiController.GuiResourceManager);

         // Export DXF
         GUIUseCaseExportDxf exportDxfUseCase = (GUIUseCaseExportDxf)Session.GuiController.GetUseCase(GuiUseCaseType.ExportDxf);
         if (exportDxfUseCase != null)
         {
            // The third argument is true only for an untouched project that still has the default
            // name, as in Save.
            exportDxfUseCase.LaunchUseCase(string.Empty, true, Session.GuiController.ProjectPathName == defaultProjectName && !Session.IsCurrentProjectModified);
         }
      }

      public bool CanDoAppExportDxfCommandDelegate(object arg)
      {
         return true;
      }


      public Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<object> AppExportRapsodieCommandDelegate
      {
         get;
         private set;
      }

      public void DoAppExportRapsodieCommandDelegate(object arg)
      {
         WPFHelpers.StartWaitCursor();

         // Save as
         string defaultProjectName = SeLocExtension.GetStringFromKey("SaveProject_SaveDefaultName", Session.GuiController.GuiResourceManager);

         // Export RAPSODIE
         GUIUseCaseExportRapsodie exportRapsodieUseCase = (GUIUseCaseExportRapsodie)Session.GuiController.GetUseCase(GuiUseCaseType.ExportRapsodie);
         if (exportRapsodieUseCase != null)
         {
            exportRapsodieUseCase.LaunchUseCase(string.Empty, true, Session.GuiController.ProjectPathName == defaultProjectName && !Session.IsCurrentProjectModified);
         }

         WPFHelpers.StopWaitCursor();
      }

      public bool CanDoAppExportRapsodieCommandDelegate(object arg)
      {
         return true;
      }


      public Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<object> AppExportNeutralFIleCommandDelegate { get; private set; }

      public Visibility EnableNeutralFileExport
      {
         // Visibility follows the session flag on each read. The setter is empty, so bindings
         // cannot change it.
         get { return Session.IsNeutralFileAvailable ? Visibility.Visible : Visibility.Collapsed; }
         private set { }
      }

      public void DoAppExportNeutralFileCommandDelegate(object arg)
      {
         // Save as
         string defaultProjectName = SeLocExtension.GetStringFromKey("SaveProject_SaveDefaultName", Session.GuiController.GuiResourceManager);

         // Export neutral file
         GUIUseCaseExportNeutralFile exportNeutralFileUseCase = (GUIUseCaseExportNeutralFile)Session.GuiController.GetUseCase(GuiUseCaseType.ExportNeutralFile);
         if (exportNeutralFileUseCase != null)
         {
            exportNeutralFileUseCase.LaunchUseCase(string.Empty, true, Session.GuiController.ProjectPathName == defaultProjectName && !Session.IsCurrentProjectModified);
         }
      }

      public bool CanDoAppExportNeutralFileCommandDelegate(object arg)
      {
         // The neutral-file export is enabled only for a valid solution.
         // SolutionValidityChangedHandler raises CanExecuteChanged so the button follows.
         return Session.GuiController.SolutionValidity;
      }


      public Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<object> ShowHideAlarmCommandDelegate
      {
         get;
         private set;
      }

      #endregion

      #region DoMethods
      private void DoShowHideAlarmCommandDelegate(object obj)
      {
         // The alarm panel state is toggled from the controller's current flag, not from a local
         // copy.
         Session.GuiController.ShowHideAlarm(!Session.GuiController.IsAlarmDisplayed);
      }

      #endregion

      #region Members
      public string CurrentProjectPathName
      {
         get
         {
            return this.currentProjectPathName;
         }

         set
         {
            this.currentProjectPathName = value;
            this.OnPropertyChanged("CurrentProjectPathName");
            this.OnPropertyChanged("CurrentProjectFullName");
         }
      }

      public string CurrentProjectFullName
      {
         get
         {
            return Session.GuiController.ProjectPathName;
         }
      }

      public string ApplicationName
      {
         get
         {
            return this.applicationName;
         }

         set
         {
            this.applicationName = value;
            this.OnPropertyChanged("ApplicationName");
         }
      }

      public bool IsElectricalNetworkTask
      {
         get
         {
            return this.isElectricalNetworkTask;
         }

         set
         {
            this.isElectricalNetworkTask = value;
            this.OnPropertyChanged("IsElectricalNetworkTask");
         }
      }

      public bool DoOwnAlarmTask
      {
         get
         {
            return this.doOwnAlarmTask;
         }

         set
         {
            this.doOwnAlarmTask = value;
            this.OnPropertyChanged("DoOwnAlarmTask");
         }
      }

      public string AlarmMessage
      {
         get
         {
            return this.alarmMessage;
         }

         set
         {
            this.alarmMessage = value;
            this.OnPropertyChanged("AlarmMessage");
         }
      }

      public bool IsProjectDirty
      {
         get
         {
            return this.isProjectDirty;
         }

         set
         {
            this.isProjectDirty = value;
            this.OnPropertyChanged("IsProjectDirty");
         }
      }

      public CalculationState CalculationResult
      {
         get
         {
            return this.calculationResult;
         }

         set
         {
            this.calculationResult = value;
            this.OnPropertyChanged("CalculationResult");
         }
      }

      public ObservableCollection<object> CalculatedComponents
      {
         get
         {
            return this.calculatedComponents;
         }

         set
         {
            this.calculatedComponents = value;
            this.OnPropertyChanged("CalculatedComponents");
         }
      }

      public bool HasFailedWithError
      {
         get
         {
            return this.hasFailedWithError;
         }

         set
         {
            this.hasFailedWithError = value;
            this.OnPropertyChanged("HasFailedWithError");
         }
      }

      public bool HasFailedWithWarning
      {
         get
         {
            return this.hasFailedWithWarning;
         }

         set
         {
            this.hasFailedWithWarning = value;
            this.OnPropertyChanged("HasFailedWithWarning");
         }
      }

      public bool IsSolutionNotValid
      {
         get { return _isSolutionNotValid; }
         set
         {
            _isSolutionNotValid = value;
            OnPropertyChanged("IsSolutionNotValid");
         }
      }

      #endregion

      #region Private Members
      /// <summary>
      /// Presenter Constructor.
      /// </summary>
      /// <param name="eventaggregator">eventaggregator</param>
      public SE_WPF_ModuleHeaderPresenter(IEventAggregator eventaggregator)
         : base(eventaggregator)
      {
         this.OpenStartPageCommandDelegate = new Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<object>(this.DoOpenStartPageCommandDelegate);

         this.AppSaveCommandDelegate = new Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<object>(this.DoAppSaveCommandDelegate, this.CanDoAppSaveCommandDelegate);
         this.AppSaveAsCommandDelegate = new Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<object>(this.DoAppSaveAsCommandDelegate);
         this.AppUndoCommandDelegate = new Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<object>(this.DoAppUndoCommandDelegate, CanAppUndo);
         this.AppCopyCommandDelegate = new Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<object>(this.DoAppCopyCommandDelegate, CanAppCopy);
         this.AppPasteCommandDelegate = new Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<object>(this.DoAppPasteCommandDelegate, CanAppPaste);
         this.OpenHelpCommandDelegate = new Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<object>(this.DoOpenHelpCommandDelegate, CanOpenHelp);

         this.AppExportRapsodieCommandDelegate = new Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<object>(this.DoAppExportRapsodieCommandDelegate, this.CanDoAppExportRapsodieCommandDelegate);
         this.AppImport34CommandDelegate = new Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<object>(this.DoAppImport34CommandDelegate, this.CanDoAppImport34CommandDelegate);
         this.AppImportIdCommandDelegate = new Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<object>(this.DoAppImportIdCommandDelegate, this.CanDoAppImportIdCommandDelegate);
         this.AppExportDxfCommandDelegate = new Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<object>(this.DoAppExportDxfCommandDelegate, this.CanDoAppExportDxfCommandDelegate);
         this.AppExportNeutralFIleCommandDelegate = new Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<object>(this.DoAppExportNeutralFileCommandDelegate, this.CanDoAppExportNeutralFileCommandDelegate);
         this.OpenSettingsCommandDelegate = new Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<object>(this.DoOpenSettingsCommandDelegate, CanOpenSettings);

         this.PrintSetupCommandDelegate = new Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<object>(this.DoPrintSetupCommandDelegate);
         this.PrintCommandDelegate = new Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<object>(this.DoPrintCommandDelegate);

         this.ShowHideAlarmCommandDelegate = new Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<object>(this.DoShowHideAlarmCommandDelegate);

         // The title is built as name, version, country. The import URLs use name, country,
         // version.
         this.ApplicationName = ConfigurationManager.AppSettings["Application.Name"] + " " + ConfigurationSettings.AppSettings["Application.Version"] + " " + ConfigurationManager.AppSettings["Application.Country"];

         var newProjectEvent = eventaggregator.GetEvent<NewProjectCompletedEvent>();
         newProjectEvent.Subscribe(this.NewProjectHandler, ThreadOption.UIThread);

         // The task shown, whether the task selector or the program chose it.
         var selectedTaskEvent = EventAggregator.GetEvent<SelectedTaskChangedEvent2>();
         selectedTaskEvent.Subscribe(this.SelectedTaskChangedHandler, ThreadOption.UIThread);

         this.EventAggregator.GetEvent<SolutionValidityChangedEvent>().Subscribe(this.SolutionValidityChangedHandler);

         this.EventAggregator.GetEvent<StartCalculationEvent>().Subscribe(StartCalculationEventHandler);

         this.EventAggregator.GetEvent<StartDiscriminationMessageEvent>().Subscribe(this.StartDiscriminationMessageEventHandler);

         EventAggregator.GetEvent<ShortcutSaveProjectCompletedEvent>().Subscribe(ShortcutSaveProjectPageHandler, ThreadOption.UIThread);
         EventAggregator.GetEvent<ShortcutHelpCompletedEvent>().Subscribe(ShortcutHelpHandler, ThreadOption.UIThread);

         Session.ProjectHasChanged += Session_ProjectHasChanged;

         ResourceManager headerViewResourceManager = SE_WPF_ModuleHeaderView.HeaderViewResourceManager;
         this.errorsMessage = SeLocExtension.GetStringFromKey("HeaderStatus_Errors", headerViewResourceManager);
         this.warningsMessage = SeLocExtension.GetStringFromKey("HeaderStatus_Warnings", headerViewResourceManager);
         this.andMessage = SeLocExtension.GetStringFromKey("HeaderStatus_And", headerViewResourceManager);

         this.PrinterList = new ObservableCollection<string>();
         this.PaperLayoutList = new ObservableCollection<string>();
         this.PaperSizeList = new ObservableCollection<string>();

         this.DocumentPrint = new Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<object>(this.DoDocumentPrintCommand, this.CanDoDocumentPrintCommand);
         this.ResetPrint = new Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<object>(this.DoResetPrintCommand, this.CanDoResetPrintCommand);

         var printPreviewEvent = EventAggregator.GetEvent<PrintPreviewEvent>();
         printPreviewEvent.Subscribe(this.CallPritPreviewWindow, ThreadOption.UIThread);

         this.IsZoomSelect = new RelayCommand(this.ZoomEnable);
         this.IsFitToSelect = new RelayCommand(this.FitToEnable);
      }

      #region
      private void NewProjectHandler(NewProjectCompletedEventArgs arg)
      {
         // The header is updated only when creating the project succeeded. The alarm text from the
         // previous project is then cleared.
         if (arg.IsCompletedSucceeded)
         {
            CurrentProjectPathName = System.IO.Path.GetFileName(arg.CurrentProjectPathName);

            ClearHeader();
         }
      }

      /// <summary>
      /// This is the handler to do in case the Zoom Radio button is checked
      /// </summary>
      public void ZoomEnable()
      {
         this.IsZoomEnable = true;
         this.IsFitToEnable = false;
         Session.GuiController.PrintSetupStructure.PrintZoom.UsePrintingZoom = this.IsZoomEnable;
         // The preview is redrawn only while the window is open and not in the middle of a reset
         // or initial fill.
         if (this.IsZoomEnable && this.window != null && this.windowVisibilityflag)
         {
            this.window.Printpreview();
         }
      }

      /// <summary>
      /// This is the handler to do when the FitTo Radio Button is checked
      /// </summary>
      public void FitToEnable()
      {
         this.IsZoomEnable = false;
         this.IsFitToEnable = true;
         Session.GuiController.PrintSetupStructure.PrintZoom.UsePrintingZoom = this.IsZoomEnable;
         if (this.IsFitToEnable && this.window != null && this.windowVisibilityflag)
         {
            this.window.Printpreview();
         }
      }

      private void SelectedTaskChangedHandler(SelectedTaskChangedEventArgs arg)
      {
         // Both flags are true only for the electrical network task id, matched exactly.
         this.IsElectricalNetworkTask = ((IUserTask)arg.UserTask).Id == "TaskId_ElectricalNetwork";
         this.DoOwnAlarmTask = ((IUserTask)arg.UserTask).Id == "TaskId_ElectricalNetwork";
      }
      #endregion

      #region Shortcut

      private void ShortcutSaveProjectPageHandler(ShortcutSaveProjectCompletedEventArgs e)
      {
         this.DoAppSaveCommandDelegate(null);
      }

      private void ShortcutHelpHandler(ShortcutHelpCompletedEventArgs e)
      {
         this.DoOpenHelpCommandDelegate(null);
      }
      #endregion

      #region Print Properties

      public double GrdprintHeight
      {
         get
         {
            return this._grdprintHeight;
         }

         set
         {
            this._grdprintHeight = value;
            this.OnPropertyChanged("GrdprintHeight");
         }
      }

      public double GrdprintWidth
      {
         get
         {
            return this._grdprintWidth;
         }

         set
         {
            this._grdprintWidth = value;
            this.OnPropertyChanged("GrdprintWidth");
         }
      }

      public double PrintScreenHeight
      {
         get
         {
            return this._printScreenHeight;
         }

         set
         {
            this._printScreenHeight = value;
            this.OnPropertyChanged("PrintScreenHeight");
         }
      }

      public double PrintScreenWidth
      {
         get
         {
            return this._printScreenWidth;
         }

         set
         {
            this._printScreenWidth = value;
            this.OnPropertyChanged("PrintScreenWidth");
         }
      }

      /// <summary>
      /// Gets or sets PrinterList.
      /// </summary>
      public ObservableCollection<string> PrinterList
      {
         get
         {
            return this._printerList;
         }

         set
         {
            this._printerList = value;
            this.OnPropertyChanged("PrinterList");
         }
      }

      /// <summary>
      /// Gets or sets SelectedPrinter.
      /// </summary>
      public string SelectedPrinter
      {
         get
         {
            return this._selectedPrinter;
         }

         set
         {
            this._selectedPrinter = value;
            this.OnPropertyChanged("SelectedPrinter");
            if (this._selectedPrinter != null)
            {
               // The chosen printer is written into the shared print settings before its paper
               // sizes are reloaded.
               Session.GuiController.PrintSetupStructure.PrinterSettings.PrinterName = this.SelectedPrinter;
               this.FillListOfPaper();
               // Only a user-driven printer change, made while the flag is true, switches the
               // paper to the new printer's default. Programmatic selections leave the paper
               // FillListOfPaper chose.
               if (this.printerComboFlag)
               {
                  this.FillDefaultPaper();
               }
            }
         }
      }

      public ObservableCollection<string> PaperSizeList
      {
         get
         {
            return this._paperSizeList;
         }

         set
         {
            this._paperSizeList = value;
            this.OnPropertyChanged("PaperSizeList");
         }
      }

      /// <summary>
      /// Gets or sets SelectedPaperType.
      /// </summary>
      public string SelectedPaperType
      {
         get
         {
            return this._selectedPaperType;
         }

         set
         {
            this._selectedPaperType = value;
            this.OnPropertyChanged("SelectedPaperType");
            // Changes are only written back and previewed once a print window exists.
            if (this.window != null && this._selectedPaperType != null)
            {
               // The paper is looked up by name in the stored printer's size list. If no size has
               // that name, FirstOrDefault stores null as the page paper size.
               Session.GuiController.PrintSetupStructure.PrinterSettings.DefaultPageSettings.PaperSize = Session.GuiController.PrintSetupStructure.PrinterSettings.PaperSizes.Cast<PaperSize>().FirstOrDefault(e => e.PaperName == this.SelectedPaperType);
               if (this.windowVisibilityflag)
               {
                  this.window.Printpreview();
               }
            }
         }
      }

      public ObservableCollection<string> PaperLayoutList
      {
         get
         {
            return this._paperLayoutList;
         }

         set
         {
            this._paperLayoutList = value;
            this.OnPropertyChanged("PaperLayoutList");
         }
      }

      /// <summary>
      /// Gets or sets SelectedPaperLayout.
      /// </summary>
      public bool SelectedPaperLayout
      {
         get
         {
            return this._selectedPaperLayout;
         }

         set
         {
            this._selectedPaperLayout = value;
            this.OnPropertyChanged("SelectedPaperLayout");
            // Both the page settings and the structure's own Landscape flag are kept in step.
            // Print setup reads the latter back into the page settings.
            Session.GuiController.PrintSetupStructure.PrinterSettings.DefaultPageSettings.Landscape = this._selectedPaperLayout;
            Session.GuiController.PrintSetupStructure.Landscape = this._selectedPaperLayout;
            if (this.window != null && this.windowVisibilityflag)
            {
               this.window.Printpreview();
            }
         }
      }

      /// <summary>
      /// Gets or sets PrintZoomValue.
      /// </summary>
      public int PrintZoomValue
      {
         get
         {
            return this._printZoomValue;
         }

         set
         {
            this._printZoomValue = value;
            this.OnPropertyChanged("PrintZoomValue");
            Session.GuiController.PrintSetupStructure.PrintZoom.PrintingZoom = this._printZoomValue;
            if (this.window != null && this.windowVisibilityflag)
            {
               this.window.Printpreview();
            }
         }
      }

      /// <summary>
      /// Gets or sets IsZoomEnable.
      /// </summary>
      public bool IsZoomEnable
      {
         get
         {
            return this._isZoomEnable;
         }

         set
         {
            this._isZoomEnable = value;
            this.OnPropertyChanged("IsZoomEnable");
         }
      }

      /// <summary>
      /// Gets/Sets the FitTo Radio button property
      /// </summary>
      public bool IsFitToEnable
      {
         get
         {
            return this._isFitToEnable;
         }

         set
         {
            this._isFitToEnable = value;
            // Setting FitTo always forces Zoom to the opposite value. Setting IsZoomEnable alone
            // does not update FitTo, so the two setters are not symmetric.
            this.IsZoomEnable = !value;
            this.OnPropertyChanged("IsFitToEnable");
         }
      }

      /// <summary>
      /// Gets or sets PrintHeight of the number of pages down.
      /// </summary>
      public int PrintHeight
      {
         get
         {
            return this._printHeight;
         }

         set
         {
            // Sheet counts of zero or less are clamped to 1.
            if (value <= 0)
            {
               value = 1;
            }

            this._printHeight = value;
            // A value of 99 or more is stored in the field only. It is not pushed to
            // PrintZoom.SheetsDown, does not redraw the preview and raises no change notice. For
            // example, 0 becomes 1 and is applied, while 120 leaves the stored sheet count
            // unchanged.
            if (this._printHeight < 99)
            {
               Session.GuiController.PrintSetupStructure.PrintZoom.SheetsDown = this._printHeight;
               if (this.window != null && this.windowVisibilityflag)
               {
                  this.window.Printpreview();
               }

               this.OnPropertyChanged("PrintHeight");
            }
         }
      }

      /// <summary>
      /// Gets or sets PrintWidth of the number of pages across.
      /// </summary>
      public int PrintWidth
      {
         get
         {
            return this._printWidth;
         }

         set
         {
            // Same clamp as PrintHeight: zero or negative becomes 1.
            if (value <= 0)
            {
               value = 1;
            }

            this._printWidth = value;
            // Values of 99 or more stay in the field only, without updating
            // PrintZoom.SheetsAcross, redrawing or notifying.
            if (this._printWidth < 99)
            {
               Session.GuiController.PrintSetupStructure.PrintZoom.SheetsAcross = this._printWidth;
               if (this.window != null && this.windowVisibilityflag)
               {
                  this.window.Printpreview();
               }

               this.OnPropertyChanged("PrintWidth");
            }
         }
      }

      /// <summary>
      /// Gets or sets Relay Command for Zoom Radio button functionality
      /// </summary>
      public ICommand IsZoomSelect
      {
         get { return this.iszoomselect; }
         set { this.iszoomselect = value; }
      }

      /// <summary>
      /// Gets or sets Relay Command for FitTo Radio button functionality
      /// </summary>
      public ICommand IsFitToSelect
      {
         get { return this.isfittoselect; }
         set { this.isfittoselect = value; }
      }

      /// <summary>
      /// Delegate Command which reset all the properties to default values.
      /// </summary>
      public Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<object> ResetPrint { get; set; }

      /// <summary>
      /// Command Handler for ResetPrint command.
      /// Resets the print configurations to default values.
      /// </summary>
      /// <param name="obj">command parameter</param>
      private void DoResetPrintCommand(object obj)
      {
         try
         {
            // Every print property setter below redraws the preview while this flag is set.
            // Clearing it here lets the reset change many values with one redraw at the end.
            this.windowVisibilityflag = false;
            if (!this.IsZoomEnable)
            {
               this.IsZoomEnable = true;
               this.IsFitToEnable = false;
               // The window's FitTo control is reset only when fit-to was active. A zoom-mode
               // preview is left untouched.
               this.window.ResetFitTo();
               Session.GuiController.PrintSetupStructure.PrintZoom.UsePrintingZoom = this.IsZoomEnable;
            }

            if (this.PrintHeight != 1)
            {
               this.PrintHeight = 1;
            }

            if (this.PrintWidth != 1)
            {
               this.PrintWidth = 1;
            }

            if (this.PrintZoomValue != 100)
            {
               // Reset returns to 100% zoom on one sheet across and down.
               this.PrintZoomValue = 100;
            }

            if (this.SelectedPaperLayout != false)
            {
               // Reset returns to portrait.
               this.SelectedPaperLayout = false;
            }

            if (this.SelectedPrinter != this.defaultPrinter)
            {
               // With the flag cleared, the SelectedPrinter setter reloads the paper list for the
               // default printer but skips FillDefaultPaper. The paper is then set once, below,
               // against the reset default.
               this.printerComboFlag = false;
               this.SelectedPrinter = this.defaultPrinter;
               this.printerComboFlag = true;
            }

            if (this.SelectedPaperType != this.defaulttempPaperName)
            {
               this.SelectedPaperType = this.defaulttempPaperName;
            }

            // The flag is raised again before the single redraw. Later edits in the window then
            // refresh the preview as usual.
            this.windowVisibilityflag = true;
            if (this.window != null && this.windowVisibilityflag)
            {
               this.window.Printpreview();
            }
         }
         catch (Exception)
         {
            Session.GuiController.CallShowWarning();
         }
      }

      /// <summary>
      /// Authorization handler for ResetPrint command.
      /// </summary>
      /// <param name="arg">command parameter</param>
      /// <returns>true</returns>
      public bool CanDoResetPrintCommand(object arg)
      {
         return true;
      }

      /// <summary>
      /// Delegate Command for document print.
      /// </summary>
      public Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<object> DocumentPrint { get; set; }

      /// <summary>
      /// Command handler for the Document print command.
      /// </summary>
      /// <param name="obj">command parameter</param>
      private void DoDocumentPrintCommand(object obj)
      {
         try
         {
            Mouse.OverrideCursor = Cursors.Arrow;
            // This command is bound inside the print window, so window has been created by the
            // time it runs.
            this.window.SchematicPrint();
         }
         catch (Exception)
         {
            Session.GuiController.CallShowWarning();
         }
      }

      /// <summary>
      /// Authorization handler for document print command. 
      /// </summary>
      /// <param name="arg">command parameter.</param>
      /// <returns>true</returns>
      public bool CanDoDocumentPrintCommand(object arg)
      {
         return true;
      }

      #endregion Print Properties

      private void StartDiscriminationMessageEventHandler(StartDiscriminationMessageEventArgs arg)
      {
         this.CheckCalculationStatus();
      }

      private void StartCalculationEventHandler(StartCalculationEventArgs arg)
      {
         // The status is only recounted once a calculation has finished.
         if (!arg.IsCalculating)
         {
            this.CheckCalculationStatus();
         }
      }

      private void SolutionValidityChangedHandler(SolutionValidityChangedEventArgs e)
      {
         // An invalid solution recounts errors and warnings. A valid one clears the header.
         if (!e.Validity)
         {
            this.CheckCalculationStatus();
            IsSolutionNotValid = true;
         }
         else
         {
            this.ClearHeader();
            IsSolutionNotValid = false;
         }

         // The export command is re-queried after every validity change, because its CanExecute
         // reads SolutionValidity.
         this.AppExportNeutralFIleCommandDelegate.RaiseCanExecuteChanged();
      }

      private void CheckCalculationStatus()
      {
         int numberOfErrors = Session.GuiController.IsOneErrorInMessageStack();
         int numberOfWarnings = Session.GuiController.IsOneWarningInMessageStack();
         // The warning count depends on the discrimination and cascading alarm settings. Each of
         // the three combinations that has at least one enabled uses its own counter. With both
         // disabled, the general count read above is kept.
         if (EcodialUserSettings.Instance.Alarms.IsDiscrimination && EcodialUserSettings.Instance.Alarms.IsCascading)
         {
            numberOfWarnings = Session.GuiController.IsOneWarningInMessageStack1();
         }
         else if (EcodialUserSettings.Instance.Alarms.IsDiscrimination && !EcodialUserSettings.Instance.Alarms.IsCascading)
         {
            numberOfWarnings = Session.GuiController.IsOneWarningInMessageStack2();
         }
         else if (!EcodialUserSettings.Instance.Alarms.IsDiscrimination && EcodialUserSettings.Instance.Alarms.IsCascading)
         {
            numberOfWarnings = Session.GuiController.IsOneWarningInMessageStack3();
         }

         // Errors take precedence. HasFailedWithWarning is cleared even when warnings also exist,
         // and the warnings appear only in the text, for example "2 errors and 3 warnings".
         if (numberOfErrors > 0)
         {
            this.HasFailedWithError = true;
            this.HasFailedWithWarning = false;
            if (numberOfWarnings > 0)
            {
               // The InvariantCulture format keeps the counts as plain digits. The words come from
               // the localized header resources, trimmed so the single spaces in the format are
               // the only separators.
               this.AlarmMessage = string.Format(
                  CultureInfo.InvariantCulture,
                  "{0} {1} {2} {3} {4}",
                  new object[] { numberOfErrors, this.errorsMessage.Trim(), this.andMessage.Trim(), numberOfWarnings, this.warningsMessage.Trim() });
            }
            else
            {
               this.AlarmMessage = string.Format(
                  CultureInfo.InvariantCulture,
                  "{0} {1}",
                  numberOfErrors,
                  this.errorsMessage.Trim());
            }
         }
         else if (numberOfWarnings > 0)
         {
            this.HasFailedWithError = false;
            this.HasFailedWithWarning = true;
            this.AlarmMessage = string.Format(
               CultureInfo.InvariantCulture,
               "{0} {1}",
               numberOfWarnings,
               this.warningsMessage.Trim());
         }
         else
         {
            this.ClearHeader();
         }
      }

      private void Session_ProjectHasChanged(object sender, ProjectHasChangedEventArgs e)
      {
         // Null arguments and events without a change are ignored.
         if ((e != null) && e.HasChanged)
         {
            IsProjectDirty = Session.IsCurrentProjectModified;
         }
      }

      public void Dispose()
      {
         this.Dispose(true);
         GC.SuppressFinalize(this);
      }

      private void Dispose(bool disposing)
      {
         // Only the print window is released here. The event subscriptions made in the constructor
         // are left in place.
         if (disposing && this.window != null)
         {
            this.window.Dispose();
         }
      }

      /// <summary>
      /// Call that when no calculation currently running to clear header message
      /// </summary>
      private void ClearHeader()
      {
         this.HasFailedWithError = false;
         this.HasFailedWithWarning = false;
         // Both flags and the text are cleared together, so the header shows no stale counts.
         this.AlarmMessage = string.Empty;
      }
      #endregion Private Members

      /// <summary>
      /// Starts true, so printer changes are treated as user changes unless a caller clears it
      /// around its own assignment.
      /// </summary>
      private bool printerComboFlag = true;
   }
}
