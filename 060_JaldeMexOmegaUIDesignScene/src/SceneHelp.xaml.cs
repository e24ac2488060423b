using System.Windows.Controls;

namespace JaldeMex.Omega.UI.Design.Scene
{
    /// <summary>
    /// Logique d'interaction pour SceneHelp.xaml
    /// </summary>
    public partial class SceneHelp : UserControl
    {
        public SceneHelp()
        {
            // Loads the layout from SceneHelp.xaml; without it the panel stays empty.
            InitializeComponent();
        }
    }
}
