using System.Windows;
using Unity;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Controls;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleCableMoiWizard;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleCableMoiWizard.View;
using JaldeMex.CustomerSoftware.SRP.Modules.Schema.Data;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Data
{
    /// <summary>
    /// Shared actions that open the installation, manual choice and motor starter dialogs, and
    /// apply or clear the kernel choices they produce.
    /// </summary>
    public static class CommonCommandActions
    {
        /// <summary>
        /// Open method of installation wizard
        /// </summary>
        /// <param name="propertyData"></param>
        /// <param name="container"></param>
        public static void OpenMethodOfInstallationWizardAction(ElectricalPropertyData propertyData, IUnityContainer container)
        {
            ISE_WPF_ModuleCableMoiWizardPresenter presenter = container.Resolve<ISE_WPF_ModuleCableMoiWizardPresenter>();
            presenter.MethodOfInstallation = ((CableMethodOfInstallation)propertyData.DataSource).CreateCopy();
            MethodOfInstallationWindow MethodOfInstallationWizard = new MethodOfInstallationWindow(container.Resolve<Microsoft.Practices.Composite.Regions.IRegionManager>(), 
                container.Resolve<ISE_WPF_ModuleCableMoiWizardView>(), 
                typeof(ISE_WPF_ModuleCableMoiWizardView).Name);
            // Owning the dialog by the main window keeps it modal over, and centred on, the
            // application.
            MethodOfInstallationWizard.Owner = Application.Current.MainWindow;
            bool? res = MethodOfInstallationWizard.ShowDialog();

            // ShowDialog returns null or false on cancel or close, and only an explicit true
            // applies the edit.
            if (res.HasValue && res.Value)
            {
                // Accept is called before the copy replaces the drawing data and the property, so
                // both receive the committed state.
                presenter.MethodOfInstallation.Accept();
                CableMoiDrawingDataFactory.Instance.ReplaceData(propertyData.MyCableMoiDrawingData.MyCableMethodOfInstallation, presenter.MethodOfInstallation);
                propertyData.CableMethodOfInstallation = presenter.MethodOfInstallation;
            }
        }

        /// <summary>
        /// Open Motor starter choice wizard
        /// </summary>
        /// <param name="propertyData"></param>
        /// <param name="container"></param>
        public static void OpenMotorStarterWizardAction(ElectricalPropertyData propertyData, IUnityContainer container)
        {
            // Throws InvalidCastException if Component is not an ElectricalNetworkComponent. A
            // null component passes the cast and is ignored by the callee.
            OpenMotorStarterChoiceWizard((ElectricalNetworkComponent)propertyData.Component, container);
        }

        #region Alternate and Wizard manual choice
        /// <summary>
        /// Clear alternate result action.
        /// </summary>
        /// <param name="theElectricalNetworkComponent"></param>
        public static void ClearAlternateResultAction(ElectricalNetworkComponent theElectricalNetworkComponent)
        {
            if (theElectricalNetworkComponent != null)
            {
                INetTransformer aTransformer = theElectricalNetworkComponent as INetTransformer;
                if (aTransformer != null)
                {
                    aTransformer.Transformer.IsAlternateResult = false;
                    aTransformer.AlternativeResultPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Clear Manual or Alternate choice action.
        /// </summary>
        /// <param name="theElectricalNetworkComponent"></param>
        /// <param name="hasRcd"></param>
        public static void ClearManualOrAlternateChoiceWizardAction(ElectricalNetworkComponent theElectricalNetworkComponent, bool hasRcd)
        {
            if (theElectricalNetworkComponent != null)
            {
                if (hasRcd)
                {
                    if (theElectricalNetworkComponent is IHasRcdResult)
                    {
                        var theComponentSizingResult = ((IHasRcdResult)theElectricalNetworkComponent).RcdSizingResult;
                        ClearManualOrAlternateChoiceWizard(theElectricalNetworkComponent, theComponentSizingResult, hasRcd);
                    }
                }
                else
                {
                    var theComponentSizingResult = theElectricalNetworkComponent.SizingResult;
                    ClearManualOrAlternateChoiceWizard(theElectricalNetworkComponent, theComponentSizingResult, hasRcd);
                    // An MV protection left with no current solution after clearing cannot offer a
                    // manual choice, so the option is turned off.
                    if (theElectricalNetworkComponent is NetMVProtection && theElectricalNetworkComponent.CurrentSolution == null)
                    {
                        theElectricalNetworkComponent.DisplayedResult.IsManualChoiceEnabled = false;
                    }
                }
            }
        }
        /// <summary>
        /// Start Wizard Rcd.
        /// </summary>
        /// <param name="electricalNetworkComponent"></param>
        /// <param name="container"></param>
        /// <param name="ForRcd"></param>
        public static void OpenRcdManualChoiceWizardAction(NetworkItem electricalNetworkComponent, IUnityContainer container, bool ForRcd)
        {
            var el = electricalNetworkComponent as IHasRcdResult;
            Kernel.Controller.ManualChoiceControllerSelectionListsSourceEnumeration theSource;
            if (el != null && el.RcdSizingResult != null && el.RcdSizingResult.SolutionList.Count > 0)
                theSource = Kernel.Controller.ManualChoiceControllerSelectionListsSourceEnumeration.ManualChoiceCurrentSolutionPreferedList;
            else
                theSource = Kernel.Controller.ManualChoiceControllerSelectionListsSourceEnumeration.ManualChoiceControllerSelectionListsSource_NotDefined;

            // The cast throws if the item is not an ElectricalNetworkComponent.
            OpenManualChoiceWizard((ElectricalNetworkComponent)electricalNetworkComponent, theSource, ForRcd, container);
        }

        /// <summary>
        /// Start Wizard normal mode 
        /// </summary>
        /// <param name="electricalNetworkComponent"></param>
        /// <param name="theManualChoiceControllerSelectionListsSource"></param>
        /// <param name="container"></param>
        /// <param name="NotForRcd"></param>
        public static void OpenManualChoiceWizardAction(NetworkItem electricalNetworkComponent,
                                                        Kernel.Controller.ManualChoiceControllerSelectionListsSourceEnumeration theManualChoiceControllerSelectionListsSource,
                                                        IUnityContainer container, bool NotForRcd = false)
        {
                OpenManualChoiceWizard((ElectricalNetworkComponent)electricalNetworkComponent, theManualChoiceControllerSelectionListsSource,
                                        NotForRcd, container);
        }
        /// <summary>
        /// Open manual choice wizard.
        /// </summary>
        /// <param name="theElectricalNetworkComponent"></param>
        /// <param name="theManualChoiceControllerSelectionListsSource"></param>
        /// <param name="forRcd"></param>
        /// <param name="container"></param>
        private static void OpenManualChoiceWizard(ElectricalNetworkComponent theElectricalNetworkComponent, Kernel.Controller.ManualChoiceControllerSelectionListsSourceEnumeration theManualChoiceControllerSelectionListsSource, bool forRcd, IUnityContainer container)
        {
            if (theElectricalNetworkComponent != null)
            {
                ModuleManualChoiceWizard.ISE_WPF_ModuleManualChoiceWizardPresenter presenter = container.Resolve<ModuleManualChoiceWizard.ISE_WPF_ModuleManualChoiceWizardPresenter>();
                // Clears the previous controller before the new one is built, so the presenter
                // never shows a stale controller for another component.
                presenter.ManualChoiceController = null;
                JaldeMex.CustomerSoftware.Kernel.Controller.UseCaseCreateManualChoiceController theUseCaseCreateManualChoiceController = GetTheUseCaseCreateManualChoiceController(forRcd);
                theUseCaseCreateManualChoiceController.LaunchUseCase(theElectricalNetworkComponent, theManualChoiceControllerSelectionListsSource);
                Kernel.ElectricalManualChoiceController.ManualChoiceController UkManualChoiceController = theUseCaseCreateManualChoiceController.CreatedManualChoiceController;
                presenter.SelectedCircuit = theElectricalNetworkComponent;
                // SelectedCircuit is set before the controller so the presenter has the circuit
                // when the controller is assigned.
                presenter.ManualChoiceController = UkManualChoiceController;
                // Fetched before the dialog opens, so the same use case instance is applied after
                // it closes.
                JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases.UseCaseSetManualChoiceController theSetKernelUseCase = CreateTheSetKernelUseCase(forRcd);
                MethodOfInstallationWindow MethodOfInstallationWizard = new MethodOfInstallationWindow(container.Resolve<Microsoft.Practices.Composite.Regions.IRegionManager>(), 
                    container.Resolve<ModuleManualChoiceWizard.View.ISE_WPF_ModuleManualChoiceWizardView>(),
                    typeof(ModuleManualChoiceWizard.View.ISE_WPF_ModuleManualChoiceWizardView).Name);
                MethodOfInstallationWizard.CanReset = false;
                MethodOfInstallationWizard.Owner = Application.Current.MainWindow;
                bool? res = MethodOfInstallationWizard.ShowDialog();
                if (res.HasValue && res.Value)
                {
                    // Passing null removes the manual choice. The reset branch only applies where
                    // the window allows reset, and CanReset is false here.
                    theSetKernelUseCase.LaunchUseCase(theElectricalNetworkComponent,
                        MethodOfInstallationWizard.IsReseted ? null : UkManualChoiceController, false);
                }

            }
        }

        /// <summary>
        /// Starts motor wizard choice wizard
        /// </summary>
        /// <param name="theElectricalNetworkComponent"></param>
        /// <param name="container"></param>
        private static void OpenMotorStarterChoiceWizard(ElectricalNetworkComponent theElectricalNetworkComponent, IUnityContainer container)
        {
            if (theElectricalNetworkComponent != null)
            {
                ModulePropertiesSelectorWizard.ISE_WPF_ModulePropertiesSelectorWizardPresenter presenter = container.Resolve<ModulePropertiesSelectorWizard.ISE_WPF_ModulePropertiesSelectorWizardPresenter>();
                presenter.PropertiesSelectorController = null;
                // Only components owned by a motor load block get a starter wizard. For any other
                // component nothing is shown.
                Kernel.ElectricalTopology.FunctionalBlocks.MotorLoadBlock theMotorLoadBlock = theElectricalNetworkComponent.OwnerFunctionalBlock as Kernel.ElectricalTopology.FunctionalBlocks.MotorLoadBlock;
                if (theMotorLoadBlock !=null)
                {
                    Kernel.Controller.ElecricalComponentUseCases.UseCaseCreateMotorStarterManualChoiceController theUseCaseCreateMotorStarterManualChoiceController = GetTheUseCaseCreateMotorStarterManualChoiceController();
                    theUseCaseCreateMotorStarterManualChoiceController.LaunchUseCase(theMotorLoadBlock);
                    Kernel.ElectricalManualChoiceController.MotorStarterChoiceController UkManualChoiceController = theUseCaseCreateMotorStarterManualChoiceController.CreatedManualChoiceController;

                    presenter.SelectedCircuit = theElectricalNetworkComponent;
                    presenter.PropertiesSelectorController = UkManualChoiceController;
                    JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases.UseCaseSetMotorStarterManualChoiceController theUseCaseToLaunch = CreateTheUseCaseSetMotorStarterManualChoiceController();

                    MethodOfInstallationWindow MethodOfInstallationWizard = new MethodOfInstallationWindow(container.Resolve<Microsoft.Practices.Composite.Regions.IRegionManager>(),
                        container.Resolve<ModulePropertiesSelectorWizard.View.ISE_WPF_ModulePropertiesSelectorWizardView>(),
                        typeof(ModulePropertiesSelectorWizard.View.ISE_WPF_ModulePropertiesSelectorWizardView).Name);
                    MethodOfInstallationWizard.CanReset = false;
                    MethodOfInstallationWizard.Owner = Application.Current.MainWindow;
                    bool? res = MethodOfInstallationWizard.ShowDialog();
                    if (res.HasValue && res.Value)
                    {
                        theUseCaseToLaunch.LaunchUseCase(theMotorLoadBlock,
                            MethodOfInstallationWizard.IsReseted ? null : UkManualChoiceController);
                    }    
                }

            }
        }
        /// <summary>
        /// Clear manual or alternate choice wizard.
        /// </summary>
        /// <param name="theElectricalNetworkComponent"></param>
        /// <param name="sizingResult"></param>
        /// <param name="forRcd"></param>
        private static void ClearManualOrAlternateChoiceWizard(ElectricalNetworkComponent theElectricalNetworkComponent, Kernel.ElectricalSolution.Solutions.ComponentSizingResult sizingResult, bool forRcd)
        {
            // Null component or null sizing result: nothing to clear.
            if (theElectricalNetworkComponent == null)
            {
                return;
            }
            if (sizingResult == null)
            {
                return;
            }
            if (sizingResult.IsManualChoice)
            {
                var theSetKernelUseCase = CreateTheSetKernelUseCase(forRcd);
                theSetKernelUseCase.LaunchUseCase(theElectricalNetworkComponent, null, false);
            }
            else
            {
                // Reads the sizing result passed in, the RCD one when forRcd is set. If it has no current
                // solution, nothing happens.
                if(sizingResult.CurrentSolution != null)
                {
                    var theUseCaseCreateManualChoiceController = GetTheUseCaseCreateManualChoiceController(forRcd);
                    theUseCaseCreateManualChoiceController.LaunchUseCase(theElectricalNetworkComponent, Kernel.Controller.ManualChoiceControllerSelectionListsSourceEnumeration.ManualChoiceCurrentSolution);
                    var UkManualChoiceController = theUseCaseCreateManualChoiceController.CreatedManualChoiceController;
                    var theSetKernelUseCase = CreateTheSetKernelUseCase(forRcd);
                    // The extra true argument is passed only on this path, where the choice comes
                    // from the current solution rather than from the user.
                    theSetKernelUseCase.LaunchUseCase(theElectricalNetworkComponent, UkManualChoiceController, true);
                }
            }
        }

        /// <summary>
        /// Create the set  kernel use case NB: For Rcd => SetRcdManualChoice
        /// </summary>
        /// <param name="forRcd"></param>
        /// <returns></returns>
        private static JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases.UseCaseSetManualChoiceController CreateTheSetKernelUseCase(bool forRcd)
        {
            // The RCD variant returns a different kernel use case cast to the same base type, so
            // both share one LaunchUseCase signature.
            if (!forRcd)
            {
                return (JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases.UseCaseSetManualChoiceController)GUI.Controller.Session.KernelController.GetUseCase(Kernel.Controller.KernelUseCaseTypeEnumeration.UseCaseSetManualChoiceController);
            }
            else
            {
               return (JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases.UseCaseSetManualChoiceController)GUI.Controller.Session.KernelController.GetUseCase(Kernel.Controller.KernelUseCaseTypeEnumeration.UseCaseSetRcdManualChoiceController);
            }
        }

        /// <summary>
        /// Create the set motor starter kernel use case
        /// </summary>
        /// <returns></returns>
        private static JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases.UseCaseSetMotorStarterManualChoiceController CreateTheUseCaseSetMotorStarterManualChoiceController()
        {
            return (JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases.UseCaseSetMotorStarterManualChoiceController)GUI.Controller.Session.KernelController.GetUseCase(Kernel.Controller.KernelUseCaseTypeEnumeration.UseCaseSetMotorStarterManualChoiceController);
        }


        /// <summary>
        /// Picks the create use case matching the set use case from CreateTheSetKernelUseCase, so
        /// RCD and main choices are never mixed.
        /// </summary>
        private static JaldeMex.CustomerSoftware.Kernel.Controller.UseCaseCreateManualChoiceController GetTheUseCaseCreateManualChoiceController(bool forRcd)
        {
            if (forRcd)
                return (JaldeMex.CustomerSoftware.Kernel.Controller.UseCaseCreateManualChoiceController)
                    GUI.Controller.Session.KernelController.GetUseCase(Kernel.Controller.KernelUseCaseTypeEnumeration.UseCaseCreateRcdManualChoiceController);
            else
                return (JaldeMex.CustomerSoftware.Kernel.Controller.UseCaseCreateManualChoiceController)
                    GUI.Controller.Session.KernelController.GetUseCase(Kernel.Controller.KernelUseCaseTypeEnumeration.UseCaseCreateManualChoiceController);
        }
        private static JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases.UseCaseCreateMotorStarterManualChoiceController GetTheUseCaseCreateMotorStarterManualChoiceController()
        { return (JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases.UseCaseCreateMotorStarterManualChoiceController) GUI.Controller.Session.KernelController.GetUseCase(Kernel.Controller.KernelUseCaseTypeEnumeration.UseCaseCreateMotorStarterManualChoiceController); }
        #endregion
    }
}
