using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox
{
    /// <summary>
    /// Everything a dialog box shows: texts, icon, buttons, options and help links.
    /// </summary>
    public interface IDialogInformation
    {
        DialogDisplayMode DisplayMode { get; }

        string Title { get; }

        string Instruction { get; }

        DialogIcon Icon { get; }

        bool NotifyOpen { get; }

        bool NotifyClose { get; }

        bool ExclusiveOptions { get; }

        object CustomContent { get; }

        string Content { get; }

        IDialogHelpItem ContentHelp { get; }

        bool IsClosable { get; }

        IEnumerable<IDialogButtonItem> Buttons { get; }

        IEnumerable<IDialogOptionItem> Options { get; }

        string Footer { get; }

        IDialogHelpItem FooterHelp { get; }
    }
}
