using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.CustomerSoftware.Pace.QuestionFormsGui
{
    /// <summary>
    /// Interaction logic for CheckBoxList.xaml
    /// </summary>
    [NCoverExclusions.CoverageExclude]
    public sealed partial class CheckBoxList : UserControl
    {
        /// <summary>
        /// No logic of its own beyond loading its XAML.
        /// </summary>
        public CheckBoxList()
        {
            this.InitializeComponent();
        }
    }
}
