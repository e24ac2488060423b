namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleNetworkDefinition.View.Data
{
    using System.Collections.ObjectModel;

    using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Resources;

    /// <summary>
    /// Observable list so bound views update when rows are added or removed.
    /// </summary>
    public class NetworkPropertiesData : ObservableCollection<NetworkPropertyData>
    {
    }
}
