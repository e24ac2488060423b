namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve
{
    public class CurveInformations
    {
        public int CurveId { get; private set; }

        public CurveType CurveType { get; private set; }

        public int VoltageMin { get; private set; }

        public int VoltageMax { get; private set; }
        
        public string SettingType { get; private set; }

        public CurveStorage StorageType { get; private set; }

        public string TripClass { get; private set; }


        /// <summary>
        /// All values are stored as given; nothing here checks that voltageMin is not above
        /// voltageMax.
        /// </summary>
        public CurveInformations(int id, CurveType type, int voltageMin, int voltageMax, string SettingType, CurveStorage storageType, string tripClass)
        {
            CurveId = id;
            CurveType = type;
            VoltageMin = voltageMin;
            VoltageMax = voltageMax;
            this.SettingType = SettingType;
            StorageType = storageType;
            TripClass = tripClass;
        }
    }
}
