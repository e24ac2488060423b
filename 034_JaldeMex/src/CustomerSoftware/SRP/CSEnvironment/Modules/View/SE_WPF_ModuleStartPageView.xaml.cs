#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using JaldeMex.CustomerSoftware.IdqsFoundations.GUIToolKit;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Pace.Shell.Controls;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools;
using JaldeMex.CustomerSoftware.SRP.CSEnvironment.Modules.View;
using JaldeMex.CustomerSoftware.SRP.CSEnvironment.Module.CSEnvironnementSettings;
using JaldeMex.CustomerSoftware.SRP.CSEnvironment.Module.ModuleStartPage.View.Resources;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;

#endregion

namespace JaldeMex.CustomerSoftware.SRP.CSEnvironment.Modules.View
{
	/// <summary>
	///   Interaction logic for SE_WPF_ModuleStartPageView.xaml
	/// </summary>
	public partial class SE_WPF_ModuleStartPageView : ISE_WPF_ModuleStartPageView
	{
		/// <summary>
		/// Initializes the start page view resource manager
		/// </summary>
		public static ComponentResourceManager StartPageViewResourceManager = new ComponentResourceManager(typeof(SE_WPF_ModuleStartPageResource));

		#region Properties

		public static readonly DependencyProperty IsViewVisibleProperty = DependencyProperty.Register("IsViewVisible", typeof(Boolean), typeof(SE_WPF_ModuleStartPageView), new FrameworkPropertyMetadata(false, OnIsViewVisibleChanged));
		public bool IsViewVisible
		{
			get { return (Boolean)GetValue(IsViewVisibleProperty); }
			set { SetValue(IsViewVisibleProperty, value); }
		}

		/// <summary>
		/// Called when [is view visible changed].
		/// </summary>
		/// <param name="d">The d.</param>
		/// <param name="e">The e.</param>
		private static void OnIsViewVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((SE_WPF_ModuleStartPageView)d).OnIsViewVisibleChanged(e);
		}

		/// <summary>
		/// Called when [is view visible changed].
		/// </summary>
		/// <param name="eventArgs">The <see cref="System.Windows.DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
		protected virtual void OnIsViewVisibleChanged(DependencyPropertyChangedEventArgs eventArgs)
		{
			// Only a change to true is acted on; hiding is done by CloseStartPage, so a change to
			// false does nothing here.
			if ((bool)eventArgs.NewValue)
			{
				// The presenter's CanClose is copied each time the page becomes visible again,
				// undoing any false set after a failed open.
				StartPage.CanClose = ((SE_WPF_ModuleStartPagePresenter)this.DataContext).CanClose;
				this.Visibility = Visibility.Visible;
				this.StartPage.Visibility = Visibility.Visible;
			}
		}

		#endregion

		#region Constructors

		/// <summary>
		///   Initializes a new instance of the <see cref="SE_WPF_ModuleStartPageView" /> class.
		/// </summary>
		public SE_WPF_ModuleStartPageView()
		{
			InitializeComponent();

			var eulaDirectory = ElectricalResourcesResources.Instance.EulaDirectory;

			// Without the directory, no license agreement is shown and the constructor goes on.
			if (Directory.Exists(eulaDirectory))
			{
				var directory = new DirectoryInfo(eulaDirectory);

				Eula eula = null;

				foreach (var subDirectory in directory.GetDirectories())
				{
					try
					{
						if (!string.IsNullOrEmpty(subDirectory.Name))
						{
							// GetCultureInfo throws ArgumentException for a folder name that is
							// not a culture, and the catch below skips such folders.
							var qualifier = CultureInfo.GetCultureInfo(subDirectory.Name);

							foreach (var licenseFile in subDirectory.GetFiles())
							{
								// The name must match "EULA.rtf" exactly, including case; other
								// files in a culture folder are ignored.
								if (String.Equals(licenseFile.Name, "EULA.rtf"))
								{
									var license = new LicenseAgreement(qualifier, new NeutralObject<string>(qualifier.DisplayName), licenseFile);

									// The first license found creates the Eula and later ones are
									// added to it; with no license, StartPage.Eula keeps its
									// default.
									if (eula == null)
										eula = new Eula(license);
									else
										eula.AddLicense(license);
								}
							}
						}
					}
					catch (ArgumentException)
					{
						// It failed to build culture info from directory name : do nothing
					}
				}

				if (eula != null)
					StartPage.Eula = eula;
			}

			var activationManager = ActivationServices.Instance.GetActivationService();

			var liveUpdateManager = ActivationServices.Instance.GetLiveUpdateService();

			var viewModel = new StartPageViewModel2(ActivationServices.Instance.RetrieveRegistrationViewModel(), ActivationServices.Instance.RetrieveLiveUpdateViewModel());

			// retrieve parameters value from settings xml
			var webUri = CSEnvironnementSettings.Instance.StartPageSettings.RssWebAdress;
			var syndicationUri = CSEnvironnementSettings.Instance.StartPageSettings.SyndicationUri;

			// new Uri throws UriFormatException when a setting is null or not an absolute URI,
			// which stops the constructor.
			viewModel.RssInformationViewModel.RssFeeds = new[] { new Uri(syndicationUri) };
			viewModel.RssInformationViewModel.RssWebSite = new Uri(webUri);
			// The news feed list shows at most 10 items.
			viewModel.RssInformationViewModel.MaximumItemsDisplayed = 10;
			viewModel.RssInformationViewModel.RssSharepointWebSite = new Uri(CSEnvironnementSettings.Instance.StartPageSettings.HTOLink);
			viewModel.RssInformationViewModel.RssSharepointWebSiteLabel = SE_WPF_ModuleStartPageResource.StartPage_Rss_HTOLink;
			// The customer care setting is turned into a Uri and back to a string, so a malformed
			// address fails here instead of when clicked.
			viewModel.ContactSupportUrl = new Uri(CSEnvironnementSettings.Instance.StartPageSettings.CustomerCare).ToString();

			this.StartPage.DataContext = viewModel;

			// Loads assemblies from the context of the current application domain
			this.StartPage.Components = AppDomain.CurrentDomain.GetAssemblies()
			.Select(assembly => new { assembly, assemblyName = assembly.GetName()})
			.Where(d => !d.assemblyName.Name.ToLower(CultureInfo.CurrentUICulture).Contains("tracking"))
			.Select(d => new JaldeMex.CustomerSoftware.Pace.Shell.Controls.Component
								{
									Name = d.assemblyName.Name,
									Version = d.assemblyName.Version,
									Description = d.assemblyName.Name
								});
			// A missing Application.Name or Application.Country setting becomes an empty string in
			// the concatenation, not null.
			this.StartPage.ApplicationName = ConfigurationManager.AppSettings["Application.Name"] + " " + ConfigurationManager.AppSettings["Application.Country"];
			this.StartPage.ApplicationVersion = ConfigurationManager.AppSettings["Application.Version"];
			this.StartPage.SoftwareFamily = ConfigurationManager.AppSettings["Application.Family"];

			ChangeButtonTextAndReorderQuickAcessButtons();
		}

		private void ChangeButtonTextAndReorderQuickAcessButtons()
		{
			// The controls are looked up by name in StartPageControl's namescope; any that are not
			// found are skipped, and the page is left as it is.
			var rssSearchPanel = this.StartPage.FindName("rSSInformationsControl") as FrameworkElement;
			var btnDownload = this.StartPage.FindName("BtnSamples") as RadioButton;
			var btnVideo = this.StartPage.FindName("BtnTutorials") as RadioButton;
			var btnOption = this.StartPage.FindName("BtnOptions") as RadioButton;
			var btnAbout = this.StartPage.FindName("BtnAbout") as RadioButton;
			var stkButtons = this.StartPage.FindName("StkButton") as StackPanel;

			if (null != stkButtons)
			{
				// Remove buttons
				if (null != btnDownload)
				{
					// remove the button
					stkButtons.Children.Remove(btnDownload);

					// rename button content
					btnDownload.Content = SE_WPF_ModuleStartPageResource.btnDownloadContent;
					btnDownload.ToolTip = SE_WPF_ModuleStartPageResource.btnDownloadContentToolTip;
				}

				if (null != btnVideo)
				{
					// remove the button
					stkButtons.Children.Remove(btnVideo);

					// rename button content
					btnVideo.Content = btnVideo.ToolTip = SE_WPF_ModuleStartPageResource.btnVideoContent;
				}

				if (null != btnOption)
				{
					// remove the button
					stkButtons.Children.Remove(btnOption);
				}

				if (null != btnAbout)
				{
					// remove the button
					stkButtons.Children.Remove(btnAbout);
				}

				// re add button in new place
				if (null != btnVideo)
				{
					// Index 0 is left to the button that was never removed, so the moved buttons
					// come back at positions 1 to 4 in the order tutorials, samples, about,
					// options. Each insert assumes the panel already holds at least as many
					// children as its index; if a button before it was missing, the next insert
					// can throw ArgumentOutOfRangeException.
					stkButtons.Children.Insert(1, btnVideo);
				}

				if (null != btnDownload)
				{
					stkButtons.Children.Insert(2, btnDownload);
				}

				if (null != btnAbout)
				{
					stkButtons.Children.Insert(3, btnAbout);
				}

				if (null != btnOption)
				{
					stkButtons.Children.Insert(4, btnOption);
				}
			}

			// Change font color & font size for "Discover rss information" (ID: 02488 Start Page - RSS Navigation button is not enough visible)
			if (null != rssSearchPanel)
			{
				var navigateButton = rssSearchPanel.FindName("btnNavigateToSharepointContent") as Button;
				if (null != navigateButton)
				{
					// The navigation button is made larger and bold so that it is easier to see.
					navigateButton.FontSize = 14;
					navigateButton.FontWeight = FontWeights.Bold;
				}
			}
		}
		#endregion

		#region Event Handlers

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			// Can't do it in xaml
			this.StartPage.ApplicationIcon = (DrawingBrush)this.FindResource("SEShapeMyEcodialLIcon");

			// bind
			this.StartPage.RecentFiles = ((SE_WPF_ModuleStartPagePresenter)this.DataContext).RecentFileList;

			bool isTracking = ((SE_WPF_ModuleStartPagePresenter)this.DataContext).IsTrackingEnabled;
			bool isHardwareAccelerated = ((SE_WPF_ModuleStartPagePresenter)this.DataContext).IsHardwareAccelerated;
			((StartPageViewModel2)this.StartPage.DataContext).InitOptions(isTracking, isHardwareAccelerated, this.DataContext);


			// The binding is set in Loaded because the presenter is the DataContext only by then;
			// the constructor cannot reach it.
			var bindingVisibility = new Binding
			{
				Source = this.DataContext,
				UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
				Path = new PropertyPath("IsViewVisible")
			};
			// Once bound, the presenter's IsViewVisible drives OnIsViewVisibleChanged, which shows
			// the page again.
			SetBinding(IsViewVisibleProperty, bindingVisibility);

			// The handlers are added on every Loaded event, so a control loaded more than once
			// subscribes and registers its commands again.
			this.StartPage.StartPageClosing += StartPage_StartPageClosing;

			this.CommandBindings.Add(new CommandBinding(ApplicationCommands.New, NewExecute));

			this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Open, OpenExecute));

			if (string.IsNullOrEmpty(Session.CommandLineArgStartupFilePath) == false)
			{
				// A project given on the command line is opened before the user sees the page; the
				// page closes only when the open succeeds.
				bool result = ((SE_WPF_ModuleStartPagePresenter)this.DataContext).OpenProject(Session.CommandLineArgStartupFilePath);
				if (result)
					CloseStartPage();

				// The startup path is cleared whether or not the open succeeded, so a later Loaded
				// event does not open the command-line file a second time.
				Session.CommandLineArgStartupFilePath = string.Empty;
			}

			((SE_WPF_ModuleStartPagePresenter)this.DataContext).OpenEventRaised += SE_WPF_ModuleStartPageView_OpenEventRaised;
		}

		private void SE_WPF_ModuleStartPageView_OpenEventRaised()
		{
			OpenExecute();
		}

		private void NewExecute(object sender, ExecutedRoutedEventArgs re)
		{
			((SE_WPF_ModuleStartPagePresenter)this.DataContext).NewProject();

			CloseStartPage();
		}

		private void OpenExecute(object sender, ExecutedRoutedEventArgs re)
		{
			// A command parameter is taken as a file path and opened directly, without showing the
			// file dialog.
			if (re.Parameter != null)
			{
				var resultat = ((SE_WPF_ModuleStartPagePresenter)this.DataContext).OpenProject(re.Parameter.ToString());
				if (resultat)
					CloseStartPage();
			}
			else
			{
				// The dialog shows only .eac files and allows picking a single existing file;
				// cancelling does nothing.
				OpenFileDialog openFileDialog = new OpenFileDialog
													{
														Filter =
															"(*.eac)|*.eac; *.eac",
														CheckFileExists = true,
														CheckPathExists = true,
														Multiselect = false
													};

				var resultat = openFileDialog.ShowDialog();

				if (resultat == System.Windows.Forms.DialogResult.OK)
				{
					var result = ((SE_WPF_ModuleStartPagePresenter)this.DataContext).OpenProject(openFileDialog.FileName);
					if (result)
						CloseStartPage();
					else
						this.StartPage.CanClose = false;
				}
			}
		}

		private void OpenExecute()
		{
			OpenFileDialog openFileDialog = new OpenFileDialog
												{
													Filter =
														"(*.eac)|*.eac; *.eac",
													CheckFileExists = true,
													CheckPathExists = true,
													Multiselect = false
												};
			var resultat = openFileDialog.ShowDialog();

			if (resultat == System.Windows.Forms.DialogResult.OK)
			{
				var result = ((SE_WPF_ModuleStartPagePresenter)this.DataContext).OpenProject(openFileDialog.FileName);
				if (result)
					CloseStartPage();
				else
				{
					// A failed open from the presenter's event keeps the start page up: the
					// controller is told not to close it and reopens it, and the close button is
					// disabled.
					Session.GuiController.PreventStartPageFromBeeingClosed();
					Session.GuiController.OpenStartPage();
					this.StartPage.CanClose = false;
				}
			}
		}


		/// <summary>
		///   Handles the StartPageClosing event of the StartPage control.
		/// </summary>
		/// <param name="sender"> The source of the event. </param>
		/// <param name="e"> The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data. </param>
		private void StartPage_StartPageClosing(object sender, RoutedEventArgs e)
		{
			CloseStartPage();
		}

		private void CloseStartPage()
		{
			// set the view to not visible in order that following IOpenDocumentView does not find a visible IOpenDocumentView
			this.Visibility = Visibility.Hidden;

			// set the startpage to not visible in order that images of the startpage stopped animating
			this.StartPage.Visibility = Visibility.Hidden;

			// tell the presenter the user closes the startpage
			((SE_WPF_ModuleStartPagePresenter)this.DataContext).UserCloseStartPage();
		}
		#endregion

		private void ListBoxPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// capture the click on tutorial videos
			if (((FrameworkElement)(sender)).DataContext != null && ((FrameworkElement)(sender)).DataContext is Video)
			{
				var uri = ((Video)((FrameworkElement)(sender)).DataContext).Url;
				// Convert.ToString gives an empty string for a null Url, so a video with no
				// address opens nothing.
				var videoUri = Convert.ToString(uri);
				if (!String.IsNullOrEmpty(videoUri))
				{
					((StartPageViewModel2)this.StartPage.DataContext).OpenInBrowser(uri.ToString());
				}
			}

		}
	}
}
