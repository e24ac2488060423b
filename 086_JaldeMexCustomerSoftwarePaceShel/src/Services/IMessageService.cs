using System;
using System.Windows;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Services
{
    /// <summary>
    /// Shows message dialog boxes and tells when one opens or closes.
    /// </summary>
    public interface IMessageService
    {
        event EventHandler MessageDialogBoxOpening;

        event EventHandler MessageDialogBoxClosed;

        DialogButtonResult ShowDialog(string title, string instruction, DialogIcon icon, DialogButtons buttons);

        DialogButtonResult ShowDialog(string title, string instruction, string content, DialogIcon icon, DialogButtons buttons);

        DialogButtonResult ShowDialog(IDialogInformation dialogInformation);

        DialogButtonResult ShowDialog(Window windowOwner, string title, string instruction, DialogIcon icon, DialogButtons buttons);

        DialogButtonResult ShowDialog(Window windowOwner, string title, string instruction, string content, DialogIcon icon, DialogButtons buttons);

        DialogButtonResult ShowDialog(Window windowOwner, IDialogInformation dialogInformation);
    }
}
