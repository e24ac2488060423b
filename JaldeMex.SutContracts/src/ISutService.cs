namespace JaldeMex.SutContracts
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;

    /// <summary>
    /// Service through which clients push usage values per product, version and group.
    /// </summary>
    [ServiceContract]
    public interface ISutService
    {
        [OperationContract]
        bool Ping(int requestId);

        [OperationContract]
        bool SetNumericProductValue(GroupSelector groupSelector, string productValueName, double productValue);

        [OperationContract]
        bool SetStringProductValue(GroupSelector groupSelector, string productValueName, string productValue);

        [OperationContract]
        bool IncreaseProductCounter(GroupSelector groupSelector, string productValueName, double increaseValue = 1);

        [OperationContract]
        bool UpdateProductMinMaxAvgValue(GroupSelector groupSelector, string productValueName, double productValue);

        [OperationContract]
        void UpdateManyProductMinMaxAvgValues(GroupSelector groupSelector, string productValueName);

        [OperationContract]
        bool SetApplicationValue(GroupSelector groupSelector, string applicationName, string productValueName, double productValue);

        [OperationContract]
        bool SetApplicationCharacteristic(GroupSelector groupSelector, string applicationName, string characteristicName, string characteristicValue);

        [OperationContract]
        void DumpDataToXml();

        [OperationContract]
        bool GetNumericProductValue(GroupSelector groupSelector, string productValueName, out double productValue);

        [OperationContract]
        bool GetStringProductValue(GroupSelector groupSelector, string productValueName, out string productValue);

        [OperationContract]
        bool GetProductCounter(GroupSelector groupSelector, string productValueName, out double productValue);

        [OperationContract]
        bool GetProductMinMaxAvgValue(GroupSelector groupSelector, string productValueName, out MinMaxAvgNou productValue);

        [OperationContract]
        bool GetApplicationValue(GroupSelector groupSelector, string applicationName, string productValueName, out double productValue);

        [OperationContract]
        bool GetApplicationCharacteristic(GroupSelector groupSelector, string applicationName, string characteristicName, out string characteristicValue);

        [OperationContract]
        void GetGroupSelectors(out List<GroupSelector> groupSelectors);

        [OperationContract]
        bool GetRegisteredProductVersions(GroupSelector groupSelector, out List<string> registeredProductVersions);

        [OperationContract]
        void GetProductCounterNames(GroupSelector groupSelector, out List<string> productCounterNames);

        [OperationContract]
        void GetProductMinMaxAvgValueNames(GroupSelector groupSelector, out List<string> productMinMaxAvgValueNames);

        [OperationContract]
        void GetNumericProductValueNames(GroupSelector groupSelector, out List<string> numericProductValueNames);

        [OperationContract]
        void GetStringProductValueNames(GroupSelector groupSelector, out List<string> stringProductValueNames);

        [OperationContract]
        void GetApplications(GroupSelector groupSelector, out List<string> applications);

        [OperationContract]
        void GetApplicationValueNames(GroupSelector groupSelector, string applicationName, out List<string> applicationValueNames);

        [OperationContract]
        void GetApplicationCharacteristicNames(GroupSelector groupSelector, string applicationName, out List<string> applicationCharacteristicNames);

        [OperationContract]
        DateTime GetLastSaveTime();

        [OperationContract]
        DateTime GetLastArchiveTime();

        [OperationContract]
        void SetSaveAndArchiveTime40DaysBack();
    }
}
