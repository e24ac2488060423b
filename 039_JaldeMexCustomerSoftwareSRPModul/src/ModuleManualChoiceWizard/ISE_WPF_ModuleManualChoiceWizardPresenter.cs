using System.ComponentModel.DataAnnotations;
using JaldeMex.CustomerSoftware.SRP.Infrastructure.CommonTools.SubScopedUnity;
using System.ComponentModel.Composition;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Infrastructure;
using System.Windows;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Regions;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Composite.Wpf.Commands;
using System.Windows.Controls;

using Wpf.Input.Ext.MouseClick.Commands;
using Syncfusion.Windows.Forms.Diagram;


using System.Windows.Media.Effects;
using Microsoft.Windows.Controls.Primitives;
using JaldeMex.CustomerSoftware.SRP.Infrastructure.CommonTools;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.NetworkCalculation.ViewModel;
using JaldeMex.CustomerSoftware.Kernel.Controller.CommonTools;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using System.Windows.Media.Animation;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.Controls;
using TXTextControl;
using JaldeMex.CustomerSoftware.SRP.CSEnvironmentModule;
using Syncfusion.Windows.Tools.Controls;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller;

using JaldeMex.CustomerSoftware.Kernel.Controller.Services;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;
using JaldeMex.CustomerSoftware.SRP.CSEnvironmentModule.Properties;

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
