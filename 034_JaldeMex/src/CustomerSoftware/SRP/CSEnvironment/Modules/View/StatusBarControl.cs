using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.CustomerSoftware.SRP.CSEnvironment.Modules.View
{
    public partial class StatusBarControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StatusBarControl" /> class.
        /// </summary>
        public StatusBarControl()
        {
            // Builds the content declared in the matching XAML; nothing else is set up here.
            this.InitializeComponent();
        }
    }
}
