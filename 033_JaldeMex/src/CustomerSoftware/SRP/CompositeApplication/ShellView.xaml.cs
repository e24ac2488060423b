namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;
    using Microsoft.Practices.Composite.Events;
    using Microsoft.Practices.Composite.Wpf.Events;
    using Microsoft.Practices.Unity;
    using JaldeMex.CustomerSoftware.Pace.Shell.Controls;
    using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Properties;
    using JaldeMex.CustomerSoftware.SRP.CompositeApplication.CommandLine;
    using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure;
    using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Tools;
    using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
    using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent;
    using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.MyEcodialEvent;
    using System.ComponentModel;
    using System.Configuration;
    using JaldeMex.CustomerSoftware.SRP.CSEnvironment.Module.CSEnvironnementSettings;

    /// <summary>
    /// Implements the main window interface and provides overridable methods for
    /// initializing the shell UI.
    /// </summary>
    /// <remarks>
    /// Note: the Window class and its descendants do not directly support the
    /// ICommandSource interface. The ICommandSource interface is used to indicate
    /// whether a given element is a 'designated command control'.
    /// 
    /// This means that you cannot specify a Window as the target of a command
    /// binding. To use command binding for a window, place a button, a menu or a
    /// toolbar in a window, and set the target property of the binding to the name
    /// of the button or menu or toolbar.
    /// </remarks>
    public partial class Shell : Tools.BorderLessWindow, IShellView, INotifyPropertyChanged
    {
        private readonly IEventAggregator eventAggregator;
        private static bool IsClosing = false;
        private static bool IsKeyUpSubscribed = true;

        private bool isViewEnable;
        public bool IsViewEnable
        {
            get
            {
                return this.isViewEnable;
            }
            set
            {
                this.isViewEnable = value;
                // The change is raised on every set, even when the value did not change.
                this.OnPropertyChanged("IsViewEnable");
            }
        }

        public Shell(IEventAggregator eventAggregator, IUnityContainer container)
        {
            InitializeComponent();

            // Initialise session variables informations
            Session.HideUncompleteBlocsInCurrentRelease = Settings.Default.HideUncompleteBlocsInCurrentRelease;
            Session.AreDebugInformationAvailable = Settings.Default.AreDebugInformationAvailable;
            Session.UseProductionServices = Settings.Default.UseProductionServices;
            Session.AreDebugShortCircuitInformationsAvailable = Settings.Default.AreDebugShortCircuitInformationsAvailable;
            Session.MaxFunctionalBlocksPerReport = Settings.Default.MaxFunctionalBlocksPerReport;
            int cultureNumber = 0;
            // Report cultures are keyed 0, 1, 2 … in the order given in the comma-separated
            // setting; "fr-FR,en-GB" gives 0 → fr-FR and 1 → en-GB. An empty entry or an unknown
            // culture name makes the CultureInfo constructor throw during construction.
            foreach (string culture in Settings.Default.AvailableLanguages.Split(",".ToCharArray()))
            {
                Session.AvailableReportCulture.Add(cultureNumber, new System.Globalization.CultureInfo(culture));
                cultureNumber++;
            }
            this.eventAggregator = eventAggregator;

            // The GUI controller is created before the kernel controller and before the use-case
            // steps are registered. Shell_Loaded and the key handlers rely on
            // Session.GuiController being set by this point.
            Session.CreateGuiController(eventAggregator, container);
            Session.CreateKernelController();
            Session.RegisterKernelControllerUseCaseSteps();
            //Initialise data
            UpdateRssInformation();
        }

        private void Shell_Loaded(object sender, RoutedEventArgs e)
        {
            Session.ViewDispatcher = this.Dispatcher;
            Shell.IsKeyUpSubscribed = true;

            // Class handlers apply to every TextBox, ComboBox and CheckBox in the process, not
            // only those inside this window. They are registered again on each Loaded event and
            // cannot be removed.
            EventManager.RegisterClassHandler(typeof(TextBox), UIElement.KeyDownEvent, new System.Windows.Input.KeyEventHandler(UpdateBinding_KeyDown));
            EventManager.RegisterClassHandler(typeof(ComboBox), UIElement.KeyDownEvent, new System.Windows.Input.KeyEventHandler(UpdateBinding_KeyDown));
            EventManager.RegisterClassHandler(typeof(CheckBox), UIElement.KeyDownEvent, new System.Windows.Input.KeyEventHandler(UpdateBinding_KeyDown));

            this.KeyDown += new KeyEventHandler(Shell_KeyDown);

            Session.GuiController.InitRda();

            // These handlers run on the publisher's thread, so publishers must raise these events
            // from the UI thread.
            eventAggregator.GetEvent<ErrorPopupMessageEvent>().Subscribe(this.ErrorPopupMessageHandler, ThreadOption.PublisherThread);

            eventAggregator.GetEvent<DisableInterfaceEvent>().Subscribe(this.DisableInterfaceHandler, ThreadOption.PublisherThread);
            // keepSubscriberReferenceAlive is false, so these subscriptions hold only weak
            // references to the shell's handlers.
            eventAggregator.GetEvent<WinformOverlapEvent>().Subscribe(this.WinformOverlapEventHandler,ThreadOption.UIThread,false);
            eventAggregator.GetEvent<SelectedTaskChangedEvent2>().Subscribe(this.SelectedTaskChangedEvent2Handler, ThreadOption.UIThread, false);

            Uri iconUri = new Uri("pack://application:,,,/Resource/IconMyEcodial.ico", UriKind.RelativeOrAbsolute);
            this.Icon = BitmapFrame.Create(iconUri);

            // A missing setting becomes an empty string in the concatenation, leaving extra spaces
            // in the title.
            this.Title = System.Configuration.ConfigurationManager.AppSettings["Application.Name"] + " " + System.Configuration.ConfigurationManager.AppSettings["Application.Version"] + " " +
                         System.Configuration.ConfigurationManager.AppSettings["Application.Country"];

            this.SizeChanged += new SizeChangedEventHandler(Shell_SizeChanged);
        }

        /// <summary>
        /// Overrides the default keydown event for shell to manage shortcut on shell
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void Shell_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl must be the only modifier pressed; Ctrl+Shift+S and similar combinations are
            // ignored.
            if ((Keyboard.Modifiers == ModifierKeys.Control) && (e.Key == Key.S))
            {
                Session.GuiController.SaveProject();
            }
            else if ((Keyboard.Modifiers == ModifierKeys.Control) && (e.Key == Key.O))
            {
                Session.GuiController.OpenProject();
            }
            else if ((Keyboard.Modifiers == ModifierKeys.Control) && (e.Key == Key.P))
            {
                Session.GuiController.PrintProject();
            }
            else if ((Keyboard.Modifiers == ModifierKeys.Control) && (e.Key == Key.N))
            {
                Session.GuiController.NewProject();
            }
            else if (e.Key == Key.F1)
            {
                Session.GuiController.OpenHelp();
            }
        }

        private void Shell_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The window is pushed back up to its minimum whenever it shrinks below it. Each
            // dimension is checked only when that dimension actually changed.
            if ((e.HeightChanged && this.ActualHeight < this.MinHeight))
            {
                this.Height = this.MinHeight;
            }
            if (e.WidthChanged && this.ActualWidth < this.MinWidth)
            {
                this.Width = this.MinWidth;
            }

        }
        /// <summary>
        /// Allows the user to display the error popup message
        /// </summary>
        /// <param name="messageEvent">messageEvent</param>
        private void ErrorPopupMessageHandler(ErrorPopupMessageEventArgs messageEvent)
        {
            ErrorPopupMessageHandlerDispatcher(messageEvent);
        }

        private static void ErrorPopupMessageHandlerDispatcher(ErrorPopupMessageEventArgs messageEvent)
        {
            // While the dialog is open, Enter presses are not turned into binding updates. The
            // Enter that confirms the dialog would otherwise also validate the field that had
            // focus underneath it.
            Shell.IsKeyUpSubscribed = false;
            JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Data.DialogInformationExt dialogInformation = (JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Data.DialogInformationExt)messageEvent.DialogInformation;

            FrameworkElement focusedElement = System.Windows.Input.Keyboard.FocusedElement as FrameworkElement;

            JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.DialogButtonResult result = JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.MessageDialogBox.ShowDialog(dialogInformation);
            dialogInformation.DialogResult = result;
            // Restoring control focused at the end of Dispatcher queue working
            // to avoid general application problem : Double form validation closing
            JaldeMex.CustomerSoftware.SRP.Infrastructure.CommonTools.WPFHelpers.WaitForPriority(DispatcherPriority.ApplicationIdle);
            Shell.IsKeyUpSubscribed = true;

            // Focus is returned only to elements bound to ElectricalPropertyData: first the
            // element focused before the dialog, otherwise the element the GUI controller records
            // as focused. In every other case focus stays wherever the dialog left it.
            if ((focusedElement != null) && (focusedElement.DataContext is JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Data.ElectricalPropertyData))
            {
                Keyboard.Focus(focusedElement);
            }
            else
            {
                FrameworkElement frameworkElement = Session.GuiController.FocusedElement as FrameworkElement;
                if ((frameworkElement != null) && (frameworkElement.DataContext is JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Data.ElectricalPropertyData))
                {
                    Keyboard.Focus(frameworkElement);
                }
            }

        }

        private static void CloseApp()
        {
            // Shutdown closes the window, which sends WM_CLOSE back through WindowProc; this guard
            // keeps the close use case from being launched a second time during that shutdown.
            if (Shell.IsClosing == true)
            {
                return;
            }

            ProjectUseCases.GUIUseCaseCloseApp closeUseCase = Session.GuiController.GetUseCase(GuiUseCaseType.CloseApp) as ProjectUseCases.GUIUseCaseCloseApp;

            if (closeUseCase != null)
            {
                bool result = closeUseCase.LaunchUseCase();

                // IsClosing is set only when the close use case returns true, so a cancelled close
                // leaves the application running and the next close request asks again.
                if (result == true)
                {
                    IsClosing = true;
                    System.Windows.Application.Current.Shutdown();

                }
            }
        }

        /// <summary>
        /// Execute command handler for Application.Close
        /// </summary>
        /// <param name="sender">The source object.</param>
        /// <param name="re">The event data.</param>
        private void ApplicationCloseExecuted(object sender, ExecutedRoutedEventArgs re)
        {
            CloseApp();
        }

        /// <summary>
        /// CanExecute command handler for Application.Close
        /// </summary>
        /// <param name="sender">The source object.</param>
        /// <param name="e">The event data.</param>
        private void CanApplicationClose(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }


        public virtual void DisableInterfaceHandler(DisableInterfaceEventArgs arg)
        {
            if (arg.IsViewDisable)
            {
                this.DisableShellWindowControls();
            }
            else
            {
                this.EnableShellWindowControls();
            }
        }

        /// <summary>
        /// Overlap the specefied page
        /// </summary>
        /// <param name="sender">The source object.</param>
        /// <param name="re">The event data.</param>
        private void cmdWinformOverlapExecuted(object sender, ExecutedRoutedEventArgs re)
        {
            // The command parameter must be a bool; a null or non-bool value throws here.
            Session.GuiController.OverlapWindow((bool)re.Parameter);
        }

        private void WinformOverlapEventHandler(WinformOverlapEventArgs e)
        {
            if (e.IsOverlappingWinform)
            {
                this.DisableShellWindowControls();
            }
            else
            {
                this.EnableShellWindowControls();
            }
        }



        private void SelectedTaskChangedEvent2Handler(SelectedTaskChangedEventArgs e)
        {
            this.EnableShellWindowControls();
        }

        protected virtual void DisableShellWindowControls()
        {
            // Hosted Windows Forms content is drawn above WPF content, so it is hidden before its
            // panel is disabled. Otherwise it would stay visible and clickable over overlays.
            List<ContainerElementViewControl> containerElementViewControls = JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers.TreeHelper.FindVisualChildren<ContainerElementViewControl>(this);
            foreach (ContainerElementViewControl containerElementViewControl in containerElementViewControls)
            {
                List<JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.WindowsFormsContainer> windowsFormsContainers = JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers.TreeHelper.FindVisualChildren<JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.WindowsFormsContainer>(containerElementViewControl);
                foreach (JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.WindowsFormsContainer windowsFormsContainer in windowsFormsContainers)
                {
                    windowsFormsContainer.Hide();
                }

                containerElementViewControl.IsEnabled = false;
            }
        }

        protected virtual void EnableShellWindowControls()
        {
            // Each panel's Windows Forms hosts are restored before the panel is enabled again.
            List<ContainerElementViewControl> containerElementViewControls = JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers.TreeHelper.FindVisualChildren<ContainerElementViewControl>(this);
            foreach (ContainerElementViewControl containerElementViewControl in containerElementViewControls)
            {
                List<JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.WindowsFormsContainer> windowsFormsContainers = JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers.TreeHelper.FindVisualChildren<JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.WindowsFormsContainer>(containerElementViewControl);
                foreach (JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.WindowsFormsContainer windowsFormsContainer in windowsFormsContainers)
                {
                    windowsFormsContainer.Restore();
                }

                containerElementViewControl.IsEnabled = true;
            }
        }



        /// <summary>
        /// CanExecute command handler for Kcp overlapping
        /// </summary>
        /// <param name="sender">The source object.</param>
        /// <param name="e">The event data.</param>
        private void CancmdWinformOverlap(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Shows the view.
        /// </summary>
        public void ShowView()
        {
            // The window is shown minimized first; hardware acceleration is configured after Show
            // because it needs the window to be displayed.
            this.WindowState = WindowState.Minimized;
            this.Show();
            WinDropPlus.Services.UIController.ManageHardwareAcceleration(this,CSEnvironnementSettings.Instance.IsHardwareAccelerated);

        }

        /// <summary>
        /// Called when the source of the HWND is initialized.
        /// </summary>
        /// <param name="sender">The object that sent this event.</param>
        /// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
        private void Window_SourceInitialized(object sender, EventArgs e)
        {
            IntPtr handle = (new WindowInteropHelper(this)).Handle;
            // The hook can only be added once the HWND exists, which is why it is done in
            // SourceInitialized rather than in the constructor.
            HwndSource.FromHwnd(handle).AddHook(new HwndSourceHook(WindowProc));
        }

        /// <summary>
        /// The window procedure hook.
        /// </summary>
        /// <param name="hwnd">The window handle.</param>
        /// <param name="msg">The message ID.</param>
        /// <param name="wParam">The message's wParam value.</param>
        /// <param name="lParam">The message's lParam value.</param>
        /// <param name="handled">A value that indicates whether the message was handled.</param>
        /// <returns>Default return value (IntPtr.Zero).</returns>
        private static IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch (msg)
            {
                case Pace.Shell.Tools.Interop.WindowMessages.WM_CLOSE:
                    // WM_CLOSE from the title bar, Alt+F4 or the system menu is routed through the
                    // same confirmed close as the Close command; marking it handled stops the
                    // window from closing when the user cancels. Once IsClosing is set, the
                    // message passes through so the shutdown can actually close the window.
                    if (IsClosing == false)
                    {
                        CloseApp();
                        handled = true;
                    }
                    break;
                case Pace.Shell.Tools.Interop.WindowMessages.WM_GETMINMAXINFO:
                    // The maximized size and position are computed by the native helper. Marking
                    // the message handled keeps the default processing from overriding that
                    // result.
                    JaldeMex.CustomerSoftware.Pace.Shell.Tools.Interop.NativeMethods.WmGetMinMaxInfo(hwnd, lParam);
                    handled = true;
                    break;
            }

            return IntPtr.Zero;
        }


        private static void UpdateBinding_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key != Key.Return)
            {
                return;
            }

            if (Shell.IsKeyUpSubscribed == true)
            {
                TextBox current = sender as TextBox;

                // Multi-line text boxes use Enter to insert a new line, so they are left alone.
                if ((current != null) && (current.AcceptsReturn == true))
                {
                    return;
                }

                // OriginalSource is cast directly, so it must be a FrameworkElement; any other
                // source would throw here.
                FrameworkElement frameworkElement = (FrameworkElement)e.OriginalSource;
 
                Shell.Validate(frameworkElement);
                // Handled stays false so the Enter key still reaches other handlers after the
                // binding has been pushed to its source.
                e.Handled = false;
            }
               
        }

        /// <summary>
        /// Update the binding in function of the frameworkElement
        /// </summary>
        /// <param name="frameworkElement"> the framework elemnt</param>
        private static void Validate(FrameworkElement frameworkElement)
        {
            BindingExpression bindingExpression = null;

            if (frameworkElement is TextBox)
            {
                // ElectricalPropertyTextBox refreshes its own binding first; the Text binding is
                // then updated as for any other TextBox.
                if (frameworkElement is Modules.MyEcodial.Common.Controls.ElectricalPropertyTextBox)
                {
                    (frameworkElement as Modules.MyEcodial.Common.Controls.ElectricalPropertyTextBox).UpdateTextBoxBinding();
                }

                bindingExpression = frameworkElement.GetBindingExpression(TextBox.TextProperty);
            }

            if (frameworkElement is ComboBox)
            {
                bindingExpression = frameworkElement.GetBindingExpression(Selector.SelectedValueProperty);
            }

            if (frameworkElement is CheckBox)
            {
                bindingExpression = frameworkElement.GetBindingExpression(CheckBox.IsCheckedProperty);
            }

            // Elements with no binding on the checked property are skipped, so Enter has no effect
            // on them.
            if (bindingExpression != null)
            {
                bindingExpression.UpdateSource();
            }
        }

#region INotifyPropertyChanged Members

        /// <summary>
        /// Event raised when a property on this view object has changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Looks up the public property with the specified name.
        /// This method does not exist in a Release build.
        /// </summary>
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public void VerifyPropertyName(string propertyName)
        {
            PropertyDescriptor propertyDescriptor = TypeDescriptor.GetProperties(this)[propertyName];
        }

        /// <summary>
        /// Raises the PropertyChange
        /// </summary>
        /// <param name="propertyName">propertyName</param>
        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        /// <summary>
        /// Update the rss and syndication information
        /// </summary>
        private static void UpdateRssInformation()
        {
            System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
            // With no resolver, the file's external references are not fetched during Load.
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(Kernel.ElectricalResources.Neutral.Utilities.ElectricalResourcesResources.ParametersDirectory + "SyndicationUris.xml");

            string country = ConfigurationManager.AppSettings["Application.Country"];
            // The country comes from the application settings and falls back to the file's
            // DefaultCountry attribute. If neither matches a Country node, xmlNode is null and the
            // next lookup throws.
            System.Xml.XmlNode xmlNode = xmlDocument.SelectSingleNode("Datas/News/Country[@Code='" + country + "']");
            if (xmlNode == null)
            {
                country = xmlDocument.DocumentElement.Attributes["DefaultCountry"].InnerText;
                xmlNode = xmlDocument.SelectSingleNode("Datas/News/Country[@Code='" + country + "']");
            }

            // The RSS site is chosen by the current UI culture name, for example "en-GB", and
            // falls back to the country's DefaultCulture.
            System.Xml.XmlNode xmlNodeRssWebSite = xmlNode.SelectSingleNode("RssWebsite[@Culture='" + System.Globalization.CultureInfo.CurrentUICulture.Name + "']");
            if (xmlNodeRssWebSite == null)
            {
                string culture = xmlNode.Attributes["DefaultCulture"].InnerText;
                xmlNodeRssWebSite = xmlNode.SelectSingleNode("RssWebsite[@Culture='" + culture + "']");
            }

            // This feed address is shared by all countries; the culture and country are appended
            // as query parameters.
            System.Xml.XmlNode xmlNodeFeed = xmlDocument.SelectSingleNode("Datas/News/RssFeed");
            string syndicationUri = xmlNodeFeed != null ? xmlNodeFeed.InnerText : string.Empty;

            string pattern = string.Empty;
            if (xmlNodeFeed != null)
            {
                // This uses CultureInfo.ToString, which is the culture name, so the result looks
                // like "...?culture=fr-FR&country=FR".
                syndicationUri += "?culture=" + System.Globalization.CultureInfo.CurrentCulture + "&country=" + ConfigurationSettings.AppSettings["Application.Country"];
            }


            // pattern is always empty here, so the stored address is the site text unchanged.
            CSEnvironnementSettings.Instance.StartPageSettings.RssWebAdress = xmlNodeRssWebSite.InnerText + pattern;
            CSEnvironnementSettings.Instance.StartPageSettings.SyndicationUri = syndicationUri;
            CSEnvironnementSettings.Instance.Save();
        }

    }

}
