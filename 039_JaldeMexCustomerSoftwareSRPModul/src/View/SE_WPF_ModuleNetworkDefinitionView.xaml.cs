using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleNetworkDefinition.View.Data;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleNetworkDefinition.View.Controls;
using System.ComponentModel;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleNetworkDefinition.View.Resources;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
    /// <summary>
    /// Network definition view.
    /// </summary>
    public partial class SE_WPF_ModuleNetworkDefinitionView : UserControl, ISE_WPF_ModuleNetworkDefinitionView
    {
        #region C# Constructors

        /// <summary>
        /// Initializes a default instance of this class.
        /// </summary>
        public SE_WPF_ModuleNetworkDefinitionView()
        {
            // InitializeComponent loads the XAML, which creates NwkParamControl and the LayoutRoot
            // grid; until it runs, those named fields are null, so any code touching the
            // parameters panel must come after this call.
            InitializeComponent();
        }

        #endregion C# Constructors

        #region C# Properties
        /// <summary>
        /// A component resource manager.
        /// </summary>
        public static ComponentResourceManager NetworkDefinitionViewResourceManager = new ComponentResourceManager(typeof(SE_WPF_ModuleNetworkDefinitionViewResource));

        #endregion
    }
} 
