using System;
using System.Windows;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Regions;
using System.ComponentModel.Composition;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Composite.Wpf.Commands;
using Unity;
using JaldeMex.CustomerSoftware.SRP.Diagram;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
using System.Windows.Controls;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagramManager;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.Controls;
using System.Windows.Media.Effects;
using JaldeMex.CustomerSoftware.SRP.Infrastructure.CommonTools;
using System.Windows.Threading;
using System.Windows.Data;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.Windows.Forms.Diagram;


namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
	/// <summary>
	/// Interaction logic for SE_WPF_ModuleSchematicView.xaml
	/// </summary>
	public partial class SE_WPF_ModuleSchematicView : UserControl, ISE_WPF_ModuleSchematicView, IDisposable
	{
		#region Activation
		#region Name property

		/// <summary>
		/// Registering a dependency property named "Name" on this control and declaring a new Name
		/// property hides FrameworkElement.Name, so bindings and GetValue use this property rather
		/// than the framework one.
		/// </summary>
		public static readonly DependencyProperty NameProperty = DependencyProperty.Register("Name", typeof(string), typeof(SE_WPF_ModuleSchematicView), new UIPropertyMetadata("SE_WPF_ModuleSchematic_View1"));

		public string Name
		{
			get { return (string)GetValue(NameProperty); }
			set { SetValue(NameProperty, value); }
		}
		#endregion Name property

		#region SingleLineDiagramData DependencyProperty

		public SingleLineDiagramData dpSingleLineDiagramData
		{
			get { return (SingleLineDiagramData)GetValue(dpSingleLineDiagramDataProperty); }
			set { SetValue(dpSingleLineDiagramDataProperty, value); }
		}
		public static readonly DependencyProperty dpSingleLineDiagramDataProperty =
			DependencyProperty.Register("dpSingleLineDiagramData", 
			typeof(SingleLineDiagramData),
			typeof(SE_WPF_ModuleSchematicView), 
			new FrameworkPropertyMetadata(null,
				new PropertyChangedCallback(OndpSingleLineDiagramDataChanged)));

		/// <summary>
		/// Static callback required by the dependency property system; it forwards to the instance
		/// method so derived views can override the reaction.
		/// </summary>
		private static void OndpSingleLineDiagramDataChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			SE_WPF_ModuleSchematicView pc = (SE_WPF_ModuleSchematicView)d;
			pc.OndpSingleLineDiagramDataChanged(e);
		}

		/// <summary>
		/// Runs on every value change, including a change to null, and passes the new value on to
		/// the diagram.
		/// </summary>
		protected virtual void OndpSingleLineDiagramDataChanged(DependencyPropertyChangedEventArgs arg)
		{
			UpdateSingleLineDiagramData((SingleLineDiagramData)arg.NewValue);
		}

		#endregion // SingleLineDiagramData DependencyProperty


		#region constructor

		
		/// <summary>
		/// The data context is not yet populated here, which is why the binding is set up on first
		/// load instead.
		/// </summary>
		public SE_WPF_ModuleSchematicView()
		{
			InitializeComponent();
		}

		#endregion // constructor

		/// <summary>
		/// Called after the userControl is loaded
		/// </summary>
		/// <param name="sender">parameter is not used</param>
		/// <param name="arg">parameter is not used</param>
		private void UserControl_Loaded(object sender, RoutedEventArgs arg)
		{
			// Loaded can fire again each time the view is reattached to the tree, so the binding,
			// the DataContext copies and the SizeChanged handler are set only once to avoid
			// duplicates.
			if (alreadyLoaded == false)
			{
				this.alreadyLoaded = true;
				
				//In order to initialize with the datacontext.
				//The model data was not populated at the very beginning
				//(when the constructor was called)
				Binding aBinding = new Binding();
				// The source is the DataContext captured at first load, so a later DataContext
				// change does not rebind.
				aBinding.Source = this.DataContext;
				aBinding.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
				aBinding.Path = new PropertyPath("SingleLineDiagramData");
				SetBinding(dpSingleLineDiagramDataProperty, aBinding);

				Palette.DataContext = this.DataContext;
				PaletteBorderForOpacityBehavior.DataContext = this.DataContext;

				//CSDEV-1740 : When switching between schematics, the palette needs to be made visible again (code behind, as it is related to PaletteExpander).
				this.SizeChanged += (s, e) => PaletteExpander.UpdateHostWindowLocation();

				// Blocks until work queued at Render priority has run, so the first layout is done
				// before Loaded returns.
				JaldeMex.CustomerSoftware.SRP.Infrastructure.CommonTools.WPFHelpers.WaitForPriority(System.Windows.Threading.DispatcherPriority.Render);
			}

			// Unloaded closes the palette, so it is opened on every load, not only the first. It is
			// opened at ApplicationIdle so the view finishes rendering first; the expander needs a
			// laid-out host to position its window.
			this.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
				new Action(
					delegate
					{
						//We deffere this actions with a low priority so that091 we let the WPF view finish rendering itself.
						this.paletteToggleButton.IsChecked = true;
					}));
		}		
		
		/// <summary>
		/// Closing the palette on unload keeps its hosted window from staying on screen after the
		/// view is removed; Loaded reopens it each time the view is shown again.
		/// </summary>
		private void UserControl_Unloaded(object sender, RoutedEventArgs e)
		{
			this.paletteToggleButton.IsChecked = false;
		}

		/// <summary>
		/// Updates the single line diagram data.
		/// </summary>
		/// <param name="SingleLineDiagram">The single line diagram.</param>
		private void UpdateSingleLineDiagramData(SingleLineDiagramData SingleLineDiagram)
		{
			// The diagram is created once, on the first data change that sees a GUI controller;
			// with no controller yet, the change is ignored and creation waits for a later change.
			if (diagram == null && Session.GuiController != null)
			{
				diagram = new SyncfusionDiagram.Controls.SRPDiagram();
				
				// The diagram is a Windows Forms control, so it is shown through the switcher
				// rather than placed in the WPF tree directly.
				this.XamlSwitcher.AddWinform(diagram);
				this.XamlSwitcher.ShowWinform();

				// Each registration hands this same diagram instance to a controller service, so
				// the diagram must exist before any of them run.
				Session.GuiController.RegisterSelectionNotifing(diagram);

				Session.GuiController.RegisterControlledUpdating(diagram);

				Session.GuiController.RegisterDiagramExporter(diagram);

				GUIController.RegisterAnnotationInfoProvider(diagram);

				GUIController.RegisterLinkInfoProvider(diagram);

				Session.GuiController.RegisterDiagramPrinting(diagram);

				Session.GuiController.RegisterDiagramReseter(diagram);

				Session.GuiController.RegisterComponentImageGenerator(diagram);
				
				Session.GuiController.RegisterSchematicToolOwner(diagram);
			}

			// Created after the diagram so that it is given a non-null diagram when the controller
			// is present.
			if (syncfusionDiagramManager == null && Session.GuiController != null)
			{
				syncfusionDiagramManager = new SyncfusionSingleLineDiagramManager(Session.GuiController);
				syncfusionDiagramManager.SingleLineDiagram = diagram;
			}

			// A null value is also passed on, which clears the diagram's data.
			if (diagram != null)
			{
				diagram.SingleLineDiagramData = SingleLineDiagram;

			}
		}

		#region IDispose Implementation
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Only the diagram is disposed; there is no finalizer path, so disposing false does
		/// nothing.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (disposing && diagram != null)
			{
				diagram.Dispose();
			}
		}
		#endregion IDispose Implementation
		#endregion

		private SRPDiagram diagram;

		private SyncfusionSingleLineDiagramManager syncfusionDiagramManager;

		/// <summary>
		/// Set on first Loaded and never reset, so a reloaded view keeps its first binding and
		/// handlers.
		/// </summary>
		bool alreadyLoaded = false;
		
	}
}
