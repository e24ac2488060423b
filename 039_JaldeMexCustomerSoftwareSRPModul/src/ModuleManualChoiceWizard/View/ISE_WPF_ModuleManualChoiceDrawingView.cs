namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleManualChoiceWizard.View
{
    /// <summary>
    /// The type under which the module registers and resolves its view, SE_WPF_ModuleManualChoiceDrawingView.
    /// </summary>
    public interface ISE_WPF_ModuleManualChoiceDrawingView
    {
    }
}
