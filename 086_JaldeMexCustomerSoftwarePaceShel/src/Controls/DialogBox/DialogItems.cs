using System;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox
{
    /// <summary>
    /// A button of a dialog box and the result it closes the dialog with.
    /// </summary>
    public interface IDialogButtonItem
    {
        string Caption { get; }

        string Description { get; }

        DialogButtonResult Result { get; }
    }

    public class DialogButtonItem : IDialogButtonItem
    {
        public string Caption { get; set; }

        public string Description { get; set; }

        public DialogButtonResult Result { get; set; }
    }

    /// <summary>
    /// An option (check box or radio button) of a dialog box.
    /// </summary>
    public interface IDialogOptionItem
    {
        string Caption { get; }
    }

    public class DialogOptionItem : IDialogOptionItem
    {
        public string Caption { get; set; }
    }

    /// <summary>
    /// A help link of a dialog box.
    /// </summary>
    public interface IDialogHelpItem
    {
        string Caption { get; }

        Uri Uri { get; }
    }

    public class DialogHelpItem : IDialogHelpItem
    {
        public string Caption { get; set; }

        public Uri Uri { get; set; }
    }
}
