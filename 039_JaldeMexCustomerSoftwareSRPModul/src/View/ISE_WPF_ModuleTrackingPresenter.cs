namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
    /// <summary>
    /// The type under which the module registers and resolves its presenter, SE_WPF_ModuleTrackingPresenter.
    /// </summary>
    public interface ISE_WPF_ModuleTrackingPresenter
    {
    }
}
