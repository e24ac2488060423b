using System;

using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Commands;

using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;

using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;

using JaldeMex.CustomerSoftware.Pace.ShellToolkit;


namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleManualChoiceWizard
{
    /// <summary>
    /// Presenter shared by the wizard view and the drawing view. It exposes the current manual
    /// choice controller and, for a switchgear controller, its voltage.
    /// </summary>
    public class SE_WPF_ModuleManualChoiceWizardPresenter : SRPBaseModuleViewModel, ISE_WPF_ModuleManualChoiceWizardPresenter
    {
        private object selectedCircuit;
        public int CurrentVoltage
        {
            get
            {
                // Only a switchgear controller carries a voltage. Any other controller, or no
                // controller at all, reads as 0.
                SwitchgearManualChoiceController controller = ManualChoiceController as SwitchgearManualChoiceController;
                if (controller != null)
                {
                    return controller.CurrentVoltage;
                }
                return 0;
            }
        }

        /// <summary>
        /// Plain storage with no change notification, so bindings do not see values set after they
        /// first read it.
        /// </summary>
        public object SelectedCircuit
        {
            get
            {
                return selectedCircuit;
            }	
    
            set
            {
                selectedCircuit = value;
            }	
        }

        private ManualChoiceController _ManualChoiceController;
        public ManualChoiceController ManualChoiceController
        {
            get
            {
                return _ManualChoiceController;
            }
            set
            {
                SwitchgearManualChoiceController previousController = _ManualChoiceController as SwitchgearManualChoiceController;
                if (previousController != null)
                {
                    previousController.CurrentVoltageChanged -= new EventHandler(ControllerCurrentVoltageChanged);
                }

                _ManualChoiceController = value;

                SwitchgearManualChoiceController switchgearController = _ManualChoiceController as SwitchgearManualChoiceController;
                if (switchgearController != null)
                {
                    // Forwarding the controller's voltage event lets bindings on CurrentVoltage
                    // refresh. Only switchgear controllers are hooked.
                    switchgearController.CurrentVoltageChanged += new EventHandler(ControllerCurrentVoltageChanged);
                }
                
                // Raised after the hook, so listeners see a controller that is already wired.
                OnPropertyChanged("ManualChoiceController");
            }
        }

        void ControllerCurrentVoltageChanged(object sender, EventArgs e)
        {
            // CurrentVoltage has no setter, so this notification is the only way bindings learn
            // that it changed.
            OnPropertyChanged("CurrentVoltage");
        }

        private ManualChoiceControllerSelectionListsSourceEnumeration _ManualChoiceControllerSelectionListsSource;
        public ManualChoiceControllerSelectionListsSourceEnumeration ManualChoiceControllerSelectionListsSource
        {
            get
            {
                return _ManualChoiceControllerSelectionListsSource;
            }
            set
            {
                _ManualChoiceControllerSelectionListsSource = value;
                OnPropertyChanged("ManualChoiceControllerSelectionListsSource");
            }
        }

        private UseCaseSetManualChoiceController theSetKernelUseCase;
        public UseCaseSetManualChoiceController TheSetKernelUseCase
        {
            get { return theSetKernelUseCase; }
            // No change notification is raised here either.
            set { theSetKernelUseCase = value; }
        }
        
        public SE_WPF_ModuleManualChoiceWizardPresenter(Microsoft.Practices.Composite.Events.IEventAggregator eventaggregator) 
            : base(eventaggregator)
        {
        
        }
    }
}
