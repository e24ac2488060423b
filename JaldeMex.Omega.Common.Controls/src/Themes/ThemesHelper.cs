using System.ComponentModel;
using System.Windows;

namespace JaldeMex.Omega.Common.Controls.Themes
{
    /// <summary>
    /// Theme resources shared by the configurator's views.
    /// </summary>
    public static class ThemesHelper
    {
        /// <summary>
        /// True while a view is shown in the XAML designer.
        /// </summary>
        public static bool IsInDesignTime
        {
            get { return DesignerProperties.GetIsInDesignMode(new DependencyObject()); }
        }

        /// <summary>
        /// The brand dictionaries are not part of this tree; views use the default WPF styles.
        /// </summary>
        public static void InitializeResourcesBrandIdentity()
        {
        }
    }
}
