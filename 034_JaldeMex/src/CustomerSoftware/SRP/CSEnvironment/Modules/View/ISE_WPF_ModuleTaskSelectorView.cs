namespace JaldeMex.CustomerSoftware.SRP.CSEnvironment.Modules.View
{
    /// <summary>
    /// The type under which SE_WPF_ModuleTaskSelector registers and resolves its view.
    /// </summary>
    public interface ISE_WPF_ModuleTaskSelectorView
    {
    }
}
