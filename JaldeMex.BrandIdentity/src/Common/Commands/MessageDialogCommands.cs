using System.Windows.Input;

namespace JaldeMex.BrandIdentity.Common.Commands
{
    /// <summary>
    /// Commands of the message dialog's buttons.
    /// </summary>
    public static class MessageDialogCommands
    {
        /// <summary>
        /// A button was pressed; its parameter is the button's MessageDialogResult.
        /// </summary>
        public static readonly RoutedCommand MessageDialogButtonActivate = new RoutedCommand("MessageDialogButtonActivate", typeof(MessageDialogCommands));
    }
}
