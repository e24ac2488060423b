namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
    /// <summary>
    /// The type under which the module registers and resolves its view, SE_WPF_ModuleFBGridView.
    /// </summary>
    public interface ISE_WPF_ModuleFBGridView
    {
    }
}
