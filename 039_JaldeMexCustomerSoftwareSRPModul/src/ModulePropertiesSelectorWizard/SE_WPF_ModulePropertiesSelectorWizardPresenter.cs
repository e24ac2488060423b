using Microsoft.Practices.Composite.Events;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModulePropertiesSelectorWizard
{
    public class SE_WPF_ModulePropertiesSelectorWizardPresenter : SRPBaseModuleViewModel, ISE_WPF_ModulePropertiesSelectorWizardPresenter
    {
        public SE_WPF_ModulePropertiesSelectorWizardPresenter(IEventAggregator eventaggregator) : base(eventaggregator)
        {
        }

        private object selectedCircuit;

        /// <summary>
        /// Assigning this property raises no change notification, so bindings do not see later
        /// values. PropertiesSelectorController does notify, so the view refreshes when it is
        /// replaced.
        /// </summary>
        public object SelectedCircuit
        {
            get { return selectedCircuit; }
            set { selectedCircuit = value; }
        }

        private MotorStarterChoiceController _PropertiesSelectorController;

        public MotorStarterChoiceController PropertiesSelectorController
        {
            get { return _PropertiesSelectorController; }
            set { _PropertiesSelectorController = value; OnPropertyChanged("PropertiesSelectorController"); }
        }
    }
}
