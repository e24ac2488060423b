namespace JaldeMex.Omega.Services.Standalone
{
    using JaldeMex.Omega.Services.Standalone.EtsManagement;

    /// <summary>
    /// The bus interface chosen by the user, and a bus opened on it; the host registers the
    /// implementation in DIHelper.
    /// </summary>
    public interface IInterfaceHelper
    {
        DisplayConnectionInterface SelectedInterface { get; }

        Knx.Falcon.Sdk.Bus GetBusFromInterface();
    }
}
