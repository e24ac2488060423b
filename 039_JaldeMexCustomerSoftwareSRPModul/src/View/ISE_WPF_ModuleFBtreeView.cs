namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
    /// <summary>
    /// The type under which the module registers and resolves its view, SE_WPF_ModuleFBtreeView.
    /// </summary>
    public interface ISE_WPF_ModuleFBtreeView
    {
    }
}
