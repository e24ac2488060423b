using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using System;
using System.Collections.ObjectModel;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Data
{
	/// <summary>
	/// Marked not CLS-compliant because DialogResult exposes a non-compliant type.
	/// </summary>
	[CLSCompliant(false)]
	public class DialogInformationExt : DialogInformation
	{
		public bool DoNotShowErrorAgain
		{
			get;
			set;
		}

		public ObservableCollection<object> KernelMessages
		{
			get;
			set;
		}

		[CLSCompliant(false)]
		public DialogButtonResult DialogResult
		{
			get;
			set;
		}
	}
}
