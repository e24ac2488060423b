using System.ComponentModel.DataAnnotations;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;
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

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;
using JaldeMex.CustomerSoftware.SRP.Modules.Schema.Data;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleCableMoiWizard
{
	/// <summary>
	/// The presenter for the cable method-of-installation wizard. The method of installation and
	/// the drawing data can both be set, while the drawing situation is read-only, so callers can
	/// read it but cannot replace it.
	/// </summary>
	public interface ISE_WPF_ModuleCableMoiWizardPresenter
	{
		CableMethodOfInstallation MethodOfInstallation { get; set; }
		CableMoiDrawingData CableMoiDrawingData { get; set; }
		MethodOfInstallationDrawingData MoiDrawingSituation { get; }
	}
}
