namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleCableMoiWizard.View
{
    /// <summary>
    /// The type under which the module registers and resolves its view, SE_WPF_ModuleCableMoiWizardView.
    /// </summary>
    public interface ISE_WPF_ModuleCableMoiWizardView
    {
    }
}
