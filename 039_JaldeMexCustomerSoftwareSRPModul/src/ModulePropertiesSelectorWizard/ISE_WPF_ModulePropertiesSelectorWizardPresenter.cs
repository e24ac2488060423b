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

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModulePropertiesSelectorWizard
{
	/// <summary>
	/// The presenter for the properties selector wizard. It pairs the selected circuit with a motor
	/// starter choice controller that holds the selection state.
	/// </summary>
	public interface ISE_WPF_ModulePropertiesSelectorWizardPresenter
	{
		object SelectedCircuit { get; set; }
		MotorStarterChoiceController PropertiesSelectorController{ get; set; }
	}
}
