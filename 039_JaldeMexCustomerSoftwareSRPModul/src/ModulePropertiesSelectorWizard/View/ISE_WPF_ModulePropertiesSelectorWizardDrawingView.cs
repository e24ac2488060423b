namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModulePropertiesSelectorWizard.View
{
    /// <summary>
    /// The type under which the module registers and resolves its view, SE_WPF_ModulePropertiesSelectorWizardDrawingView.
    /// </summary>
    public interface ISE_WPF_ModulePropertiesSelectorWizardDrawingView
    {
    }
}
