namespace JaldeMex.Omega.Services.Standalone.Helper
{
    using System.Collections.Generic;
    using JaldeMex.Omega.Services.Standalone.EtsManagement;

    /// <summary>
    /// Finds and prepares KNX bus interfaces through the Falcon SDK.
    /// </summary>
    public interface IFalconHelper
    {
        List<DisplayConnectionInterface> EnumerateUsbDevices();
        List<DisplayConnectionInterface> GetEthernetDevices();
        bool SetIndividualAddress(DisplayConnectionInterface connectionInterface);
        void CloseBus(DisplayConnectionInterface selectedInterface);
    }
}
