namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModulePropertiesSelectorWizard.View
{
    /// <summary>
    /// The type under which the module registers and resolves its view, SE_WPF_ModulePropertiesSelectorWizardView.
    /// </summary>
    public interface ISE_WPF_ModulePropertiesSelectorWizardView
    {
    }
}
