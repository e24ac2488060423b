using System;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;

namespace JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog.CLICom
{
    /// <summary>
    /// The catalogue as the command-line compiler reads it. The transfer tool only registers it;
    /// the readers it does not use are not supported here.
    /// </summary>
    public class CliCatalogService : ICliCatalogService
    {
        private static readonly CliCatalogService instance = new CliCatalogService();

        public static CliCatalogService Instance
        {
            get { return instance; }
        }

        public void GetAbsoluteCatalogPath(ref string catalogPath) { throw new NotSupportedException(); }

        public bool GetStringProperty(string reference, string property, ref string value) { throw new NotSupportedException(); }

        public bool GetUshortProperty(string reference, string property, ref ushort value) { throw new NotSupportedException(); }

        public bool GetBoolProperty(string reference, string property, ref bool value) { throw new NotSupportedException(); }

        public bool GetIntProperty(string reference, string property, ref int value) { throw new NotSupportedException(); }

        public bool GetUlongProperty(string reference, string property, ref uint value) { throw new NotSupportedException(); }

        public bool GetEquipIds(string equipType, ref string[] references) { throw new NotSupportedException(); }

        public bool LookupDevice(string equipType, ushort typeValue, ref string device) { throw new NotSupportedException(); }

        public bool IsValidDeviceType(ushort typeValue, Device device, string typeNodeName, bool isCpu = false) { throw new NotSupportedException(); }
    }
}
