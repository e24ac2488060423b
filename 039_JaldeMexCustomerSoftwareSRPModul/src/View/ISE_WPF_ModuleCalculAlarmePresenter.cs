namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
    /// <summary>
    /// The type under which the module registers and resolves its presenter, SE_WPF_ModuleCalculAlarmePresenter.
    /// </summary>
    public interface ISE_WPF_ModuleCalculAlarmePresenter
    {
    }
}
