using System.ComponentModel.DataAnnotations;
using System.ComponentModel.Composition;
using System.Windows;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Regions;
using Unity;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Composite.Wpf.Commands;
using System.Windows.Controls;

using Syncfusion.Windows.Forms.Diagram;


using System.Windows.Media.Effects;
using JaldeMex.CustomerSoftware.SRP.Infrastructure.CommonTools;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using System.Windows.Media.Animation;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.Controls;
using Syncfusion.Windows.Tools.Controls;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller;

using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleManualChoiceWizard
{
	/// <summary>
	/// The presenter for the manual choice wizard. SelectedCircuit is typed object, so any circuit
	/// representation can be passed. The selection-lists source tells the controller where its
	/// choice lists come from.
	/// </summary>
	public interface ISE_WPF_ModuleManualChoiceWizardPresenter
	{
		object SelectedCircuit { get; set; }
		ManualChoiceControllerSelectionListsSourceEnumeration ManualChoiceControllerSelectionListsSource {get;set;}
		ManualChoiceController ManualChoiceController { get; set; }
	}
}
