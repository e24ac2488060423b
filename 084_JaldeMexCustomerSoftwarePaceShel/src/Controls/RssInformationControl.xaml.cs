using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    public sealed partial class RssInformationControl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RssInformationControl"/> class.
        /// </summary>
        public RssInformationControl()
        {
            // The control only loads its XAML layout; the list and buttons are filled and wired
            // from outside this constructor.
            InitializeComponent();
        }
    }
}
