using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.CustomerSoftware.Pace.QuestionFormsGui
{
    /// <summary>
    /// Callback class used for Radio Button List.
    /// </summary>
    [NCoverExclusions.CoverageExclude]
    public sealed partial class RadioButtonList : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RadioButtonList"/> class.
        /// </summary>
        public RadioButtonList()
        {
            // Loads the markup, which declares no content, so the list's items must come from
            // elsewhere, such as a template or style.
            InitializeComponent();
        }        
    }
}
