using Unity;
using System.Windows.Controls;
namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Data
{
	/// <summary>
	/// Specify the type of the cell
	/// </summary>
	public enum ElectricalPropertyCellType
	{
		/// <summary>
		/// Empty cell
		/// </summary>
		Empty,
		/// <summary>
		/// Text
		/// </summary>
		TextBlock,
		/// <summary>
		/// TextBox
		/// </summary>
		TextBox,
		/// <summary>
		/// TextBoxComponentName
		/// </summary>
		TextBoxComponentName,
		/// <summary>
		/// A simple dropdown with the references for PRS
		/// </summary>
		ComboBox,
		/// <summary>
		/// A check box
		/// </summary>
		CheckBox,
		/// <summary>
		/// A simple dropdown with choices about mode of coherence
		/// </summary>
		CoherenceModeChoice,
		/// <summary>
		/// A simple dropdown with choices about the LEP to use
		/// </summary>
		LepChoice,
		/// <summary>
		/// A simple dropdown with choices about the MethodOfInstallation
		/// </summary>
		MethodOfInstallation,
		/// <summary>
		/// A Combo box that is not currently based on the ecodial business :
		/// it is a user manual choice
		/// </summary>
		ManualChoice,
		/// <summary>
		/// A choice between alternatives
		/// </summary>
		AlternativeChoice,
		/// <summary>
		/// A lock on the result
		/// </summary>
		ResultLock,
		/// <summary>
		/// A lock on the RCD result
		/// </summary>
		RcdResultLock,
		/// <summary>
		/// A hyperlink to call the manual choice wizard;
		/// </summary>
		ManualChoiceHyperlink,

		/// <summary>
		/// A dropdown with a save as button for "incoming" and "outgoing" settings
		/// </summary>
		InOutComingName,
		
		/// <summary>
		/// A hyperlink to call the motor starter wizard
		/// </summary>
		MotorStarterWizardHyperlink
	}
}
