using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Pace.Shell.Controls;
using JaldeMex.CustomerSoftware.Pace.Shell.Model;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Tools.Interop;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Data;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.MyEcodialEvent;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.UserSettings;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Properties;
using JaldeMex.CustomerSoftware.SRP.CSEnvironment.Module.CSEnvironnementSettings;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller.ProjectUseCases;
using JaldeMex.CustomerSoftware.SRP.Infrastructure.CommonTools;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Controls;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Data;
using System.Windows.Data;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Wpf.Events;
using Unity;
using WinDropPlus.Services;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication
{
    /// <summary>
    /// Interaction logic for Shell.xaml
    /// </summary>
    public partial class Shell : IShellView, INotifyPropertyChanged
    {
        private readonly IEventAggregator eventAggregator;
        private static bool IsClosing;
        private bool isViewEnable;
        private static bool IsKeyUpSubscribed = true;

        public bool IsViewEnable
        {
            get { return isViewEnable; }
            set
            {
                isViewEnable = value;
                OnPropertyChanged("IsViewEnable");
            }
        }

        /// <summary>
        /// Instantiates all components.
        /// </summary>
        public Shell(IEventAggregator eventAggregator, IUnityContainer container)
        {
            InitializeComponent();
            
            Session.HideUncompleteBlocsInCurrentRelease = Settings.Default.HideUncompleteBlocsInCurrentRelease;
            Session.AreDebugInformationAvailable = Settings.Default.AreDebugInformationAvailable;
            Session.Are431MvComponentAvailable = Settings.Default.Are431MvComponentAvailable;
            Session.IsNeutralFileAvailable = Settings.Default.IsNeutralFileAvailable;
            Session.UseProductionServices = Settings.Default.UseProductionServices;
            Session.AreDebugShortCircuitInformationsAvailable = Settings.Default.AreDebugShortCircuitInformationsAvailable;
            Session.MaxFunctionalBlocksPerReport = Settings.Default.MaxFunctionalBlocksPerReport;

            // The keys are 0, 1, 2 and so on, in the order listed in the setting. For example,
            // "fr-FR,en-GB" gives 0 for fr-FR and 1 for en-GB. An unknown culture name throws here
            // and stops the shell from starting.
            int cultureIndex = 0;
            string availableLanguages = Settings.Default.AvailableLanguages;
            // Entries are not trimmed, so a space after a comma becomes part of the culture name.
            // An empty entry, such as one left by a trailing comma, gives the invariant culture.
            string[] availableLanguage = availableLanguages.Split(",".ToCharArray());

            foreach (string language in availableLanguage)
            {
                // Dictionary.Add throws if an index already exists. This can happen if
                // AvailableReportCulture already holds entries when a second Shell is built.
                Session.AvailableReportCulture.Add(cultureIndex, new CultureInfo(language));
                cultureIndex++;
            }
            
            this.eventAggregator = eventAggregator;

            // Create a new guiController and Kernelcontroller.
            // Session.GuiController
            Session.CreateGuiController(eventAggregator, container);

            // Session.KernelController
            Session.CreateKernelController();

            // Register use cases on kernelController.
            Session.RegisterKernelControllerUseCaseSteps();

            // load RSS current information
            UpdateRssInformation();

            // The task layout: each task and the screens it shows. A screen module takes the view that the layout
            // made for its task as its own (the container hands out that instance for the view's type).
            UserTaskManager.Load(new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ModulesConfiguration.xml")));
            foreach (IUserView view in UserTaskManager.Tasks.SelectMany(task => task.AvailableViews))
            {
                container.RegisterInstance(view.Module.GetType(), view.Module);
            }

            Session.GuiController.InitRda(UserTaskManager);
            
        }

        private void Shell_Loaded(object sender, RoutedEventArgs e)
        {
            Session.ViewDispatcher = Dispatcher;
            IsKeyUpSubscribed = true;

            // Class handlers apply to every TextBox, ComboBox and CheckBox in the application, not
            // only those inside this window. They are registered on each Loaded event with no
            // guard, so a second Loaded adds the handler again.
            EventManager.RegisterClassHandler(typeof(TextBox), FrameworkElement.KeyDownEvent, new KeyEventHandler(UpdateBinding_KeyDown));
            EventManager.RegisterClassHandler(typeof(ComboBox), FrameworkElement.KeyDownEvent, new KeyEventHandler(UpdateBinding_KeyDown));
            EventManager.RegisterClassHandler(typeof(CheckBox), FrameworkElement.KeyDownEvent, new KeyEventHandler(UpdateBinding_KeyDown));

            KeyDown += Shell_KeyDown;

            // PublisherThread means the dialog is shown on the thread that publishes the error.
            // Publishers must therefore raise this event on the UI thread.
            eventAggregator.GetEvent<ErrorPopupMessageEvent>().Subscribe(ErrorPopupMessageHandler, ThreadOption.PublisherThread);
            DisableInterfaceEvent disableInterfaceEvent = eventAggregator.GetEvent<DisableInterfaceEvent>();
            disableInterfaceEvent.Subscribe(DisableInterfaceHandler, ThreadOption.PublisherThread);
            // The false argument subscribes with a weak reference, so these handlers only stay
            // alive while the Shell itself is kept alive.
            eventAggregator.GetEvent<WinformOverlapEvent>().Subscribe(WinformOverlapEventHandler, ThreadOption.UIThread, false);
            eventAggregator.GetEvent<SelectedTaskChangedEvent2>().Subscribe(SelectedTaskChangedEvent2Handler, ThreadOption.UIThread, false);
            eventAggregator.GetEvent<CloseStartPageEvent>().Subscribe(CloseStartPageEventHandler, ThreadOption.UIThread, false);
            eventAggregator.GetEvent<NewProjectCompletedEvent>().Subscribe(NewProjectCompletedEventHandler, ThreadOption.UIThread, false);
            eventAggregator.GetEvent<SaveProjectCompletedEvent>().Subscribe(SaveProjectCompletedEventHandler, ThreadOption.UIThread, false);
            eventAggregator.GetEvent<OpenProjectCompletedEvent>().Subscribe(OpenProjectCompletedEventHandler, ThreadOption.UIThread, false);

            // Window icon on the title bar
            Uri icon = new Uri("pack://application:,,,/Resource/IconMyEcodial.ico",
                UriKind.RelativeOrAbsolute);
            Icon = BitmapFrame.Create(icon);

            // Window title
            Title = ConfigurationManager.AppSettings["Application.Name"] + " "
                                            + ConfigurationManager.AppSettings["Application.Version"] + " "
                                            + ConfigurationManager.AppSettings["Application.Country"];
            SizeChanged += Shell_SizeChanged;
        }

        private void OpenProjectCompletedEventHandler(OpenProjectCompletedEventArgs obj)
        {
            AddProjectNameToTitle();
        }

        private void SaveProjectCompletedEventHandler(SaveProjectCompletedEventArgs obj)
        {
            AddProjectNameToTitle();
        }

        private void NewProjectCompletedEventHandler(NewProjectCompletedEventArgs obj)
        {
            AddProjectNameToTitle();
        }

        private void AddProjectNameToTitle()
        {
            // Window title
            Title = ConfigurationManager.AppSettings["Application.Name"] + " "
                                            + ConfigurationManager.AppSettings["Application.Version"] + " "
                                            + ConfigurationManager.AppSettings["Application.Country"] + " "
                                            + Path.GetFileName(Session.GuiController.ProjectPathName);
        }

        /// <summary>
        /// Shell_s the KeyDown.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        private void Shell_KeyDown(object sender, KeyEventArgs e)
        {
            // Modifiers must be exactly Control; Ctrl+Shift+S and similar combinations are
            // ignored. F1 works with any modifiers.
            if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.S)
            {
                Session.GuiController.SaveProject();
            }
            else if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.O)
            {
                Session.GuiController.OpenProject();
            }
            else if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.P)
            {
                Session.GuiController.CallPrintPreviewEvent();
            }
            else if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.N)
            {
                Session.GuiController.NewProject();
            }
            else if (e.Key == Key.F1)
            {
                Session.GuiController.OpenHelp();
            }
        }

        /// <summary>
        /// Shell_s the size changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.SizeChangedEventArgs"/> instance containing the event data.</param>
        private void Shell_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.HeightChanged)
            {
                // The size is clamped back to the minimum. This covers cases where the window ends
                // up smaller than MinHeight or MinWidth.
                if (ActualHeight < MinHeight)
                {
                    Height = MinHeight;
                }
            }

            if (e.WidthChanged)
            {
                if (ActualWidth < MinWidth)
                {
                    Width = MinWidth;
                }
            }
        }

        private void ErrorPopupMessageHandler(ErrorPopupMessageEventArgs messageEvent)
        {
            ErrorPopupMessageHandlerDispatcher(messageEvent);
        }

        /// <summary>
        /// Error the popup message handler dispatcher.
        /// </summary>
        /// <param name="messageEvent">The <see cref="ErrorPopupMessageEventArgs"/> instance containing the event data.</param>
        private static void ErrorPopupMessageHandlerDispatcher(ErrorPopupMessageEventArgs messageEvent)
        {
            // Clears IsKeyUpSubscribed while the modal dialog is open. A Return key press that
            // dismisses the dialog then does not also push a binding update through
            // UpdateBinding_KeyDown.
            IsKeyUpSubscribed = false;
            // The cast throws if the event carries a DialogInformation of any other type.
            var dialog = (DialogInformationExt)messageEvent.DialogInformation;
            // The focused element is captured before the dialog opens, because the dialog takes
            // keyboard focus.
            var focusedElement = Keyboard.FocusedElement as FrameworkElement;
            DialogButtonResult result = MessageDialogBox.ShowDialog(dialog);
            dialog.DialogResult = result;

            // Lets queued input and layout work drain at ApplicationIdle before Return handling is
            // turned back on. Any key event still pending from closing the dialog is therefore
            // seen while the flag is still false.
            WPFHelpers.WaitForPriority(DispatcherPriority.ApplicationIdle);
            IsKeyUpSubscribed = true;
            
            // Focus is only given back to controls bound to ElectricalPropertyData. The
            // GuiController's remembered element is used when the element captured before the
            // dialog no longer qualifies.
            if (focusedElement != null && focusedElement.DataContext is ElectricalPropertyData)
            {
                Keyboard.Focus(focusedElement);
            }
            else
            {
                var focusedElementInGuiController = Session.GuiController.FocusedElement as FrameworkElement;

                if (focusedElementInGuiController != null && focusedElementInGuiController.DataContext is ElectricalPropertyData)
                {
                    Keyboard.Focus(focusedElementInGuiController);
                }
            }
        }

        /// <summary>
        /// Closes the app.
        /// </summary>
        private void CloseApp()
        {
            // IsClosing is static and is never reset, so after one accepted close every later
            // request returns here at once, and the WM_CLOSE hook stops intercepting.
            if (IsClosing)
            {
                return;
            }

            var useCase = (GUIUseCaseCloseApp)Session.GuiController.GetUseCase(GuiUseCaseType.CloseApp);

            // Cancel
            if (useCase != null)
            {
                // A false result leaves IsClosing unset and the window open, so the user can
                // cancel and try again. If GetUseCase returns null, nothing happens and the window
                // never closes through this path.
                bool launchUseCase = useCase.LaunchUseCase();
                if (launchUseCase)
                {
                    // IsClosing must be set before CloseApplication runs, because a close it
                    // raises comes back through WindowProc and CloseApp and would otherwise start
                    // the close use case a second time.
                    IsClosing = true;
                    CloseApplication();
                }
            }
        }

        /// <summary>
        /// Applications the close executed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="re">The <see cref="System.Windows.Input.ExecutedRoutedEventArgs"/> instance containing the event data.</param>
        private void ApplicationCloseExecuted(object sender, ExecutedRoutedEventArgs re)
        {
            CloseApp();
        }

        /// <summary>
        /// Determines whether this instance [can application close] the specified sender.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.CanExecuteRoutedEventArgs"/> instance containing the event data.</param>
        private void CanApplicationClose(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Disables the interface handler.
        /// </summary>
        /// <param name="arg">The arg.</param>
        public virtual void DisableInterfaceHandler(DisableInterfaceEventArgs arg)
        {
            if (arg.IsViewDisable)
            {
                DisableShellWindowControls();
            }
            else
            {
                EnableShellWindowControls();
            }
        }

        /// <summary>
        /// Handles the winform overlap command.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="re">The <see cref="System.Windows.Input.ExecutedRoutedEventArgs"/> instance containing the event data.</param>
        private void cmdWinformOverlapExecuted(object sender, ExecutedRoutedEventArgs re)
        {
            Session.GuiController.OverlapWindow((bool)re.Parameter);
        }

        /// <summary>
        /// Winforms the overlap event handler.
        /// </summary>
        /// <param name="e">The e.</param>
        private void WinformOverlapEventHandler(WinformOverlapEventArgs e)
        {
            if (e.IsOverlappingWinform)
            {
                DisableShellWindowControls();
            }
            else
            {
                EnableShellWindowControls();
            }
        }

        /// <summary>
        /// Handles the selected task changed event.
        /// </summary>
        /// <param name="e">The <see cref="SelectedTaskChangedEventArgs"/> instance containing the event data.</param>
        private void SelectedTaskChangedEvent2Handler(SelectedTaskChangedEventArgs e)
        {
            EnableShellWindowControls();
        }

        /// <summary>
        /// The start page closed after a project was created or opened: the shell's controls are usable again.
        /// </summary>
        private void CloseStartPageEventHandler(Infrastructure.TaskManagerEvent.CloseStartPageEventArgs e)
        {
            EnableShellWindowControls();
        }

        /// <summary>
        /// Disables the shell window controls.
        /// </summary>
        protected override void DisableShellWindowControls()
        {
            // Windows Forms hosts draw above WPF content, so they are hidden as well as disabled.
            // Otherwise an overlay would still show them on top.
            List<ContainerElementViewControl> containerElementViewControls = TreeHelper.FindVisualChildren<ContainerElementViewControl>(this);

            foreach (var containerElementView in containerElementViewControls)
            {
                List<WindowsFormsContainer> windowsFormsContainers = TreeHelper.FindVisualChildren<WindowsFormsContainer>(containerElementView);

                foreach (var windowsFormsContainer in windowsFormsContainers)
                {
                    windowsFormsContainer.Hide();
                }

                // Disable the active view.
                containerElementView.IsEnabled = false;
            }
        }

        /// <summary>
        /// Enables the shell window controls.
        /// </summary>
        protected override void EnableShellWindowControls()
        {
            List<ContainerElementViewControl> containerElementViewControls = TreeHelper.FindVisualChildren<ContainerElementViewControl>(this);

            foreach (var containerElementView in containerElementViewControls)
            {
                List<WindowsFormsContainer> windowsFormsContainers = TreeHelper.FindVisualChildren<WindowsFormsContainer>(containerElementView);

                foreach (var windowsFormsContainer in windowsFormsContainers)
                {
                    windowsFormsContainer.Restore();
                }

                // Enable all views. 
                containerElementView.IsEnabled = true;
            }
        }
        
        /// <summary>
        /// Cancmds the winform overlap.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.CanExecuteRoutedEventArgs"/> instance containing the event data.</param>
        private void CancmdWinformOverlap(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Description in interface IShellView UICompositeApplication
        /// This function has been implemented for the modal win forms navigation.
        /// </summary>
        public void ShowView()
        {
            // The window is shown minimized first. The mode for hardware acceleration is then
            // applied once the window has been created.
            WindowState = WindowState.Minimized;
            Show();

            UIController.ManageHardwareAcceleration(this, CSEnvironnementSettings.Instance.IsHardwareAccelerated);
        }
        
        /// <summary>
        /// Window s the source initialized.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Window_SourceInitialized(object sender, EventArgs e)
        {
            IntPtr handle = new WindowInteropHelper(this).Handle;
            HwndSource.FromHwnd(handle).AddHook(WindowProc);
        }

        /// <summary>
        /// Windows the proc.
        /// </summary>
        /// <param name="hwnd">The hwnd.</param>
        /// <param name="msg">The MSG.</param>
        /// <param name="wParam">The w param.</param>
        /// <param name="lParam">The l param.</param>
        /// <param name="handled">if set to <c>true</c> [handled].</param>
        /// <returns>IntPtr.</returns>
        private IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch (msg)
            {
                // Reached for the title-bar close button and Alt+F4 as well as the Close command.
                // While IsClosing is false the message is marked handled, so the window stays open
                // and CloseApp decides. Once CloseApp has set IsClosing, the message passes
                // through and the window closes normally.
                case 0x10: // WM_CLOSE 
                    if (IsClosing == false)
                    {
                        CloseApp();
                        handled = true;
                    }
                    break;
                case 0x0024: // WM_GETMINMAXINFO
                    // Marking the message handled lets NativeMethods supply the maximized size and
                    // position for this borderless window instead of the default handling.
                    NativeMethods.WmGetMinMaxInfo(hwnd, lParam);
                    handled = true;
                    break;
            }

            // Zero is returned for both handled messages, which is the expected result for
            // WM_CLOSE and WM_GETMINMAXINFO.
            return IntPtr.Zero;
        }

        /// <summary>
        /// Updates the binding_ key down.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        private static void UpdateBinding_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Return commits the binding early; every other key passes through untouched.
            if (e.Key != Key.Return)
            {
                return;
            }

            if (IsKeyUpSubscribed)
            {
                var textBox = sender as TextBox;
                // Multi-line text boxes keep Return as a newline and are not committed.
                if (textBox != null && textBox.AcceptsReturn)
                {
                    return;
                }

                // OriginalSource may be an inner element of the control, for example the editable
                // text box of a ComboBox. Validate then takes the TextBox branch for it.
                Validate((FrameworkElement)e.OriginalSource);
                // The key stays unhandled, so default buttons and other handlers still see Return
                // after the source has been updated.
                e.Handled = false;
            }
        }

        /// <summary>
        /// Validates the specified framework element.
        /// </summary>
        /// <param name="frameworkElement">The framework element.</param>
        private static void Validate(FrameworkElement frameworkElement)
        {
            BindingExpression bindingExpression = null;
            if (frameworkElement is TextBox)
            {
                // ElectricalPropertyTextBox updates its own binding first. Its Text binding, if it
                // has one, is then pushed as well.
                if (frameworkElement is ElectricalPropertyTextBox)
                {
                    (frameworkElement as ElectricalPropertyTextBox).UpdateTextBoxBinding();
                }

                bindingExpression = frameworkElement.GetBindingExpression(TextBox.TextProperty);
            }
            if (frameworkElement is ComboBox)
            {
                bindingExpression = frameworkElement.GetBindingExpression(Selector.SelectedValueProperty);
            }
            if (frameworkElement is CheckBox)
            {
                bindingExpression = frameworkElement.GetBindingExpression(ToggleButton.IsCheckedProperty);
            }

            // Controls with no binding on the matching property are skipped.
            if (bindingExpression != null)
            {
                bindingExpression.UpdateSource();
            }
        }


        #region INotifyPropertyChanged implementation

        /// <summary>
        /// Occurs when [property changed].
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Verifies the name of the property.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public void VerifyPropertyName(String propertyName)
        {
            if (TypeDescriptor.GetProperties(this)[propertyName] == null)
            {
                Debug.Fail("Property does not exist");
            }
        }

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        /// <summary>
        /// Update RSS feed information from ressource file.
        /// </summary>
        private static void UpdateRssInformation()
        {
            var rssDocument = new System.Xml.XmlDocument();

            rssDocument.Load(ElectricalResourcesResources.ParametersDirectory + "SyndicationUris.xml");

            string country = ConfigurationManager.AppSettings["Application.Country"];
            
            // The country code is placed straight into the XPath string, so a quote in it breaks
            // the query. When no node matches, DefaultCountry on the root is used.
            System.Xml.XmlNode countryNode = rssDocument.SelectSingleNode("Datas/News/Country[@Code='" + country + "']");

            if (countryNode == null)
            {
                string defaultCountry = rssDocument.DocumentElement.Attributes["DefaultCountry"].InnerText;
                countryNode = rssDocument.SelectSingleNode("Datas/News/Country[@Code='" + defaultCountry + "']");
            }

            // Falls back to the DefaultCulture of the country when the UI culture has no
            // RssWebsite entry. A missing default node throws NullReferenceException at this point
            // or at the final assignment.
            System.Xml.XmlNode cultureNode = countryNode.SelectSingleNode("RssWebsite[@Culture='" + CultureInfo.CurrentUICulture.Name + "']");

            if (cultureNode == null)
            {
                string defaultCulture = countryNode.Attributes["DefaultCulture"].InnerText;
                cultureNode = countryNode.SelectSingleNode("RssWebsite[@Culture='" + defaultCulture + "']");
            }

            System.Xml.XmlNode rssFeedNode = rssDocument.SelectSingleNode("Datas/News/RssFeed");
            // A missing RssFeed node gives an empty syndication URI.
            string syndicationUri = rssFeedNode != null ? rssFeedNode.InnerText : string.Empty;
            string rssPath = string.Empty;
            if (rssFeedNode != null)
            {
                // For example, with culture fr-FR and country FR the query becomes
                // "?culture=fr-FR&country=FR".
                syndicationUri += "?culture=" + CultureInfo.CurrentCulture + "&country=" + ConfigurationSettings.AppSettings["Application.Country"];
            }

            // Update Customer Care Node HTML Link.
            System.Xml.XmlNode customerCareNode = rssDocument.SelectSingleNode("Datas/CustomerCare");
            if (customerCareNode != null)
            {
                CSEnvironnementSettings.Instance.StartPageSettings.CustomerCare = customerCareNode.InnerText;
            }

            // Update HTO Link Node HTML Link.
            System.Xml.XmlNode htoLinkNode = rssDocument.SelectSingleNode("Datas/HTOLink");
            if (htoLinkNode != null)
            {
                CSEnvironnementSettings.Instance.StartPageSettings.HTOLink = htoLinkNode.InnerText;
            }

            // rssPath is always empty here, so only the culture node's text is stored.
            CSEnvironnementSettings.Instance.StartPageSettings.RssWebAdress = cultureNode.InnerText + rssPath;
            CSEnvironnementSettings.Instance.StartPageSettings.SyndicationUri = syndicationUri;

            // Save new setting.
            CSEnvironnementSettings.Instance.Save();
        }
    }
}
