using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleSchematic.View.Resources;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleSchematic.View.Palette
{
	public partial class PaletteUserControl : UserControl
	{
		private readonly ObservableCollection<PaletteElement> PaletteFavoris = new ObservableCollection<PaletteElement>();
		private readonly ObservableCollection<PaletteElement> PaletteInterco = new ObservableCollection<PaletteElement>();
		private readonly ObservableCollection<PaletteElement> PaletteLoad = new ObservableCollection<PaletteElement>();
		private readonly ObservableCollection<PaletteElement> PaletteSource = new ObservableCollection<PaletteElement>();
		private readonly ObservableCollection<PaletteElement> PaletteIntercoTransfoLVLV = new ObservableCollection<PaletteElement>();
		private readonly ObservableCollection<PaletteElement> PaletteCoupler = new ObservableCollection<PaletteElement>();
		private readonly ObservableCollection<PaletteElement> PaletteSwitch = new ObservableCollection<PaletteElement>();
		private readonly ObservableCollection<PaletteElement> PaletteBTSLighting = new ObservableCollection<PaletteElement>();
		private readonly ObservableCollection<PaletteElement> PaletteUPS = new ObservableCollection<PaletteElement>();
		public static readonly DependencyProperty dpPaletteProperty = DependencyProperty.Register("dpPalette", typeof(IList<PaletteElement>), typeof(PaletteUserControl), new FrameworkPropertyMetadata(null));
		public static RoutedUICommand cmdSelectPaletteElement = new RoutedUICommand("cmdSelectPaletteElement", "cmdSelectPaletteElement", typeof(PaletteUserControl));

		public PaletteUserControl()
		{
			InitializeComponent();
			// Each group is headed by its text of the schematic view's resources.
			expFavoris.Header = SE_WPF_ModuleSchematicViewResource.Schematic_Palette_Favoris;
			expSource.Header = SE_WPF_ModuleSchematicViewResource.Schematic_Palette_Sources;
			expSwitch.Header = SE_WPF_ModuleSchematicViewResource.Schematic_Palette_SwitchBoard;
			expBtsLighting.Header = SE_WPF_ModuleSchematicViewResource.Schematic_Palette_BtsLighting;
			expInterco.Header = SE_WPF_ModuleSchematicViewResource.Schematic_Palette_Interconnection;
			expTransfoLVLV.Header = SE_WPF_ModuleSchematicViewResource.Schematic_Palette_TransfoLVLV;
			expUps.Header = SE_WPF_ModuleSchematicViewResource.Schematic_Palette_Ups;
			expCoupler.Header = SE_WPF_ModuleSchematicViewResource.Schematic_Palette_Coupler;
			expLoad.Header = SE_WPF_ModuleSchematicViewResource.Schematic_Palette_Load;
		}

		#region Methodes

		public IList<PaletteElement> dpPalette
		{
			get { return (IList<PaletteElement>)GetValue(dpPaletteProperty); }
			set { SetValue(dpPaletteProperty, value); }
		}

		private void cmdSelectPaletteElementExecuted(object sender, ExecutedRoutedEventArgs re)
		{
			((SE_WPF_ModuleSchematicPresenter)DataContext).cmdSelectPaletteElementExecuted(re);
			UnselectAllButtons();
		}

		private void CancmdSelectPaletteElement(object sender, CanExecuteRoutedEventArgs arg)
		{
			arg.CanExecute = true;
		}

		/// <summary>
		/// Clears every toggle button under the container so no palette entry stays checked after a
		/// selection is handled.
		/// </summary>
		private void UnselectAllButtons()
		{
			UnselectItems(BorderConatainer);
		}

		/// <summary>
		/// Recursion stops at a ToggleButton, so buttons nested inside a toggle button are not
		/// visited; non-DependencyObject children such as text are skipped.
		/// </summary>
		static private void UnselectItems(Object obj)
		{
			if (!(obj is DependencyObject)) return;
			var tg = obj as ToggleButton;
			if (tg != null) {
				tg.IsChecked = false;
				return;
			}
			foreach (var child in LogicalTreeHelper.GetChildren(obj as DependencyObject)) {
				UnselectItems(child);
			}
		}
		#endregion Methodes
		#region Events

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			// All groups are emptied first because Loaded can fire again when the control is
			// re-added to the tree, which would otherwise duplicate entries.
			PaletteSource.Clear();
			PaletteLoad.Clear();
			PaletteInterco.Clear();
			PaletteSwitch.Clear();
			PaletteCoupler.Clear();
			PaletteIntercoTransfoLVLV.Clear();
			PaletteFavoris.Clear();
			PaletteBTSLighting.Clear();
			PaletteUPS.Clear();

			// With no presenter the groups stay empty and the lists keep their previous data
			// context.
			if (DataContext == null) return;

			foreach (var element in ((SE_WPF_ModuleSchematicPresenter)DataContext).Palette) {
				element.ElementBrush = GetBrushFromName(element.ElementCircuitType);
				element.ElementBrushSM = GetBrushFromName_sm(element.ElementCircuitType);
				AddElementToPalette(element);
			}

			// Data contexts are assigned after the groups are filled.
			LstSource.DataContext = PaletteSource;
			LstSwitch.DataContext = PaletteSwitch;
			LstInterco.DataContext = PaletteInterco;
			LstLoad.DataContext = PaletteLoad;
			LstFavoris.DataContext = PaletteFavoris;
			LstCoupler.DataContext = PaletteCoupler;
			LstIntercoTransfoLVLV.DataContext = PaletteIntercoTransfoLVLV;
			LstBtsLighting.DataContext = PaletteBTSLighting;
			LstUps.DataContext = PaletteUPS;
		}

		/// <summary>
		/// Only passes the event on while the button is still pressed.
		/// </summary>
		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			if (e.ButtonState == MouseButtonState.Pressed) {
				base.OnMouseLeftButtonDown(e);
			}
		}

		private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			if (e.ButtonState == MouseButtonState.Pressed) {
				base.OnMouseLeftButtonDown(e);
			}
		}

		private void StkExpComponents_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonDown(e);
		}

		/// <summary>
		/// Accordion behaviour: the clicked expander toggles and every other one collapses, so at
		/// most one group is open. Matching is by Name, so expanders need distinct names.
		/// </summary>
		private void Expander_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			foreach (var child in StkExpComponents.Children) {
				var exp = child as Expander;
				if (exp != null) {
					if (exp.Name == ((Expander)sender).Name) {
						exp.IsExpanded = !exp.IsExpanded;
					}
					else {
						exp.IsExpanded = false;
					}
				}
			}
		}

		#endregion Events

		private DrawingBrush GetBrushFromName(PaletteElementCircuitTypeEnumeration CircuitType)
		{
			try {
				return (DrawingBrush)FindResource(CircuitType.ToString());
			}
			catch (Exception) {
				// A missing or non-brush resource yields an empty brush instead of an error, so
				// the element shows without an icon.
				return new DrawingBrush();
			}
		}

		private DrawingBrush GetBrushFromName_sm(PaletteElementCircuitTypeEnumeration CircuitType)
		{
			try {
				// Small icons use the circuit-type key with the "_sm" suffix.
				return (DrawingBrush)FindResource(CircuitType.ToString() + "_sm");
			}
			catch (Exception) {
				return new DrawingBrush();
			}
		}

		private void AddElementToPalette(PaletteElement Element)
		{
			// A favourite is added to the favourites group and also to its own kind group, so it
			// appears twice.
			if (((SE_WPF_ModuleSchematicPresenter)DataContext).ListeNomsFavoris.Contains(Element.ElementName)) {
				PaletteFavoris.Add(Element);
			}

			// Element types without a case here go into no kind group and appear only if they are
			// favourites.
			switch (Element.ElementType) {
				case PaletteElementTypeEnumeration.Source: PaletteSource.Add(Element); break;
				case PaletteElementTypeEnumeration.Protection: PaletteSwitch.Add(Element); break;
				case PaletteElementTypeEnumeration.Interco: PaletteInterco.Add(Element); break;
				case PaletteElementTypeEnumeration.Load: PaletteLoad.Add(Element); break;
				case PaletteElementTypeEnumeration.IntercoTransfoLVLV: PaletteIntercoTransfoLVLV.Add(Element); break;
				case PaletteElementTypeEnumeration.Coupler: PaletteCoupler.Add(Element); break;
				case PaletteElementTypeEnumeration.BTSLighting: PaletteBTSLighting.Add(Element); break;
				case PaletteElementTypeEnumeration.UPS: PaletteUPS.Add(Element); break;
			}
		}
	}
}
