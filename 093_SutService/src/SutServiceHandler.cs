using System;
using System.Collections.Generic;
using log4net;
using JaldeMex.SutContracts;
using JaldeMex.SoftwareUpdate;

/// <summary>
/// Class for providing the WCF service.
/// </summary>
[System.ServiceModel.ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.Single)]
public sealed class SutServiceHandler : ISutService
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public SutServiceHandler()
    {
    }

    /// <summary>
    /// With InstanceContextMode.Single, one handler instance serves every client, so this class
    /// keeps no per-call state. All data is held by UsageDataManager.
    /// </summary>
    bool ISutService.Ping(int requestId)
    {
        Global.Log.Info(StringCache.GetString129() + requestId.ToString());

        // This is just telling the SutClient: The service was reached successfully.
        return true;
    }

    /// <summary>
    /// Set a numeric (double) value for a specific ProductCode, Version, Group and Name.
    /// </summary>
    public bool SetNumericProductValue(GroupSelector groupSelector, string productValueName, double productValue)
    {
        // Stays false unless the manager call returns without throwing. The caller gets false both
        // for an invalid selector and for any exception.
        bool valueIsSet = false;

        try
        {
            // A null groupSelector throws here. The exception is caught below and the call returns
            // false.
            Global.Log.DebugFormat(StringCache.GetString130(), groupSelector.ProductCode, groupSelector.ProductVersion, groupSelector.GroupName);
            // The value name comes from the client and is escaped before logging, so line breaks
            // or control characters in it stay on one log line.
            Global.Log.DebugFormat(StringCache.GetString131(), System.Uri.EscapeDataString(productValueName), productValue);

            // An invalid selector is logged and rejected before any stored data is touched.
            if (groupSelector.IsValidForSetMethods() == true)
            {
                UsageDataManager.GetInstance().SetNumericValue(groupSelector, productValueName, productValue);

                valueIsSet = true;
            }
            else
            {
                Global.Log.ErrorFormat(StringCache.GetString132(), groupSelector.ProductCode, groupSelector.ProductVersion, groupSelector.GroupName);
            }
        }
        catch (Exception ex)
        {
            // Exceptions are logged and swallowed, so the WCF client sees false rather than a
            // fault.
            Global.Log.Error(StringCache.GetString133(), ex);
        }

        return valueIsSet;
    }

    /// <summary>
    /// Set a string value for a specific ProductCode, Version, Group and Name.
    /// </summary>
    public bool SetStringProductValue(GroupSelector groupSelector, string productValueName, string productValue)
    {
        bool valueIsSet = false;

        try
        {
            Global.Log.DebugFormat(StringCache.GetString134(), groupSelector.ProductCode, groupSelector.ProductVersion, groupSelector.GroupName);
            // Both name and value are escaped. A null value makes EscapeDataString throw
            // ArgumentNullException, which is caught below and returns false without storing.
            Global.Log.DebugFormat(StringCache.GetString131(), System.Uri.EscapeDataString(productValueName), System.Uri.EscapeDataString(productValue));
            if (groupSelector.IsValidForSetMethods() == true)
            {
                UsageDataManager.GetInstance().SetStringValue(groupSelector, productValueName, productValue);

                valueIsSet = true;
            }
            else
            {
                Global.Log.ErrorFormat(StringCache.GetString135(), groupSelector.ProductCode, groupSelector.ProductVersion, groupSelector.GroupName);
            }
        }
        catch (Exception ex)
        {
            Global.Log.Error(StringCache.GetString136(), ex);
        }

        return valueIsSet;
    }

    /// <summary>
    /// Increase a numeric (double) counter value for a specific ProductCode, Version, Group and Name
    /// </summary>
    public bool IncreaseProductCounter(GroupSelector groupSelector, string productValueName, double increaseValue = 1)
    {
        bool valueIsHandled = false;

        try
        {
            Global.Log.DebugFormat(StringCache.GetString137(), groupSelector.ProductCode, groupSelector.ProductVersion, groupSelector.GroupName);
            Global.Log.DebugFormat(StringCache.GetString138(), System.Uri.EscapeDataString(productValueName), increaseValue);

            if (groupSelector.IsValidForSetMethods() == true)
            {
                // increaseValue is forwarded as given. No sign or range check is made, so a
                // negative increment is passed on too.
                UsageDataManager.GetInstance().SetNumericAggregate(groupSelector, productValueName, increaseValue);
                valueIsHandled = true;
            }
            else
            {
                Global.Log.ErrorFormat(StringCache.GetString139(), groupSelector.ProductCode, groupSelector.ProductVersion, groupSelector.GroupName);
            }
        }
        catch (Exception ex)
        {
            Global.Log.Error(StringCache.GetString140(), ex);
        }

        return valueIsHandled;
    }

    /// <summary>
    /// Provide a product value (double), to then derive the minimum, maximum & average for later use for a specific ProductCode, Version, Group and Name.
    /// </summary>
    public bool UpdateProductMinMaxAvgValue(GroupSelector groupSelector, string productValueName, double productValue)
    {
        bool valueIsHandled = false;

        try
        {
            Global.Log.DebugFormat(StringCache.GetString141(), groupSelector.ProductCode, groupSelector.ProductVersion, groupSelector.GroupName);
            Global.Log.DebugFormat(StringCache.GetString131(), System.Uri.EscapeDataString(productValueName), productValue);

            if (groupSelector.IsValidForSetMethods() == true)
            {
                // Each call contributes one sample to the running figures kept under this name.
                UsageDataManager.GetInstance().SetMinMaxValue(groupSelector, productValueName, productValue);
                valueIsHandled = true;
            }
            else
            {
                Global.Log.ErrorFormat(StringCache.GetString142(), groupSelector.ProductCode, groupSelector.ProductVersion, groupSelector.GroupName);
            }
        }
        catch (Exception ex)
        {
            Global.Log.Error(StringCache.GetString143(), ex);
        }

        return valueIsHandled;
    }

    /// <summary>
    /// DEBUGGING ONLY: Provide a lot of different parameters for stress testing.
    /// </summary>
    public void UpdateManyProductMinMaxAvgValues(GroupSelector groupSelector, string productValueName)
    {
        try
        {
            // Stress helper: writes names productValueName+"0" to productValueName+"2999", each
            // with its index as the only sample. One call therefore adds up to 3000 min/max/avg
            // entries to the group.
            for (int i = 0; i < 3000; i++)
            {
                UsageDataManager.GetInstance().SetMinMaxValue(groupSelector, productValueName + i.ToString(), i);
            }
        }
        catch (Exception ex)
        {
            // Only the message is logged, not the stack trace, and the caller gets no result.
            Global.Log.Error(StringCache.GetString144() + ex.Message);
        }
    }

    /// <summary>
    /// Stores a application related numeric (double) product data value, where the given product value belongs to a given application, service or whatever and its name together with a SystemID in the value owner name.
    /// </summary>
    public bool SetApplicationValue(GroupSelector groupSelector, string applicationName, string productValueName, double productValue)
    {
        bool valueIsSet = false;

        try
        {
            // The explicit check gives a named ArgumentException in the log instead of a
            // NullReferenceException from the escaping below. Either way the call returns false.
            if (groupSelector == null)
            {
                throw new ArgumentException(StringCache.GetString145(), StringCache.GetString146());
            }

            // ProductVersion, GroupName and applicationName are escaped here. A null in any of
            // them throws before anything is stored, so the call returns false.
            Global.Log.DebugFormat(StringCache.GetString147(), groupSelector.ProductCode, System.Uri.EscapeDataString(groupSelector.ProductVersion), System.Uri.EscapeDataString(groupSelector.GroupName), System.Uri.EscapeDataString(applicationName));
            Global.Log.DebugFormat(StringCache.GetString131(), System.Uri.EscapeDataString(productValueName), productValue);

            if (groupSelector.IsValidForSetMethods() == true)
            {
                // The value is stored under the application name first, then under the value name,
                // within the selected group.
                UsageDataManager.GetInstance().SetApplicationNumericValue(groupSelector, applicationName, productValueName, productValue);

                valueIsSet = true;
            }
            else
            {
                Global.Log.ErrorFormat(StringCache.GetString148(), groupSelector.ProductCode, groupSelector.ProductVersion, groupSelector.GroupName);
            }
        }
        catch (Exception ex)
        {
            Global.Log.Error(StringCache.GetString149(), ex);
        }

        return valueIsSet;
    }

    /// <summary>
    /// Stores a application related string product data value, where the product value belongs to a given application, service or whatever and its name together with a SystemID in the value owner name.
    /// </summary>
    public bool SetApplicationCharacteristic(GroupSelector groupSelector, string applicationName, string characteristicName, string characteristicValue)
    {
        bool valueIsSet = false;

        try
        {
            if (groupSelector == null)
            {
                throw new ArgumentException(StringCache.GetString145(), StringCache.GetString146());
            }

            Global.Log.DebugFormat(StringCache.GetString150(), groupSelector.ProductCode, System.Uri.EscapeDataString(groupSelector.ProductVersion), System.Uri.EscapeDataString(groupSelector.GroupName), System.Uri.EscapeDataString(applicationName));
            // characteristicValue is escaped too, so a null characteristic value also makes the
            // call return false.
            Global.Log.DebugFormat(StringCache.GetString151(), System.Uri.EscapeDataString(characteristicName), System.Uri.EscapeDataString(characteristicValue));

            if (groupSelector.IsValidForSetMethods() == true)
            {
                UsageDataManager.GetInstance().SetApplicationStringValue(groupSelector, applicationName, characteristicName, characteristicValue);

                valueIsSet = true;
            }
            else
            {
                Global.Log.ErrorFormat(StringCache.GetString148(), groupSelector.ProductCode, groupSelector.ProductVersion, groupSelector.GroupName);
            }
        }
        catch (Exception ex)
        {
            Global.Log.Error(StringCache.GetString152(), ex);
        }

        return valueIsSet;
    }

    /// <summary>
    /// Saves all string, numeric, counter & min max avg data now.
    /// </summary>
    public void DumpDataToXml()
    {
        // There is no try/catch here, so an exception from saving reaches the WCF client as a
        // fault.
        UsageDataManager.GetInstance().SaveGroups();
    }

    /// <summary>
    /// Get the current numeric (double) value for a specific ProductCode, Version, Group and Name.
    /// </summary>
    public bool GetNumericProductValue(GroupSelector groupSelector, string productValueName, out double productValue)
    {
        // The read methods forward directly without try/catch or logging. Unlike the set methods,
        // a manager exception reaches the client as a WCF fault rather than false.
        return UsageDataManager.GetInstance().TryGetNumericValue(groupSelector, productValueName, out productValue);
    }

    /// <summary>
    /// Get the current string value for a specific ProductCode, Version, Group and Name.
    /// </summary>
    public bool GetStringProductValue(GroupSelector groupSelector, string productValueName, out string productValue)
    {
        return UsageDataManager.GetInstance().TryGetStringValue(groupSelector, productValueName, out productValue);
    }

    /// <summary>
    /// Get the current counter value for a specific ProductCode, Version, Group and Name.
    /// </summary>
    public bool GetProductCounter(GroupSelector groupSelector, string productValueName, out double productValue)
    {
        return UsageDataManager.GetInstance().TryGetNumericAggregate(groupSelector, productValueName, out productValue);
    }

    /// <summary>
    /// Get the current min max avg value for a specific ProductCode, Version, Group and Name.
    /// </summary>
    public bool GetProductMinMaxAvgValue(GroupSelector groupSelector, string productValueName, out MinMaxAvgNou productValue)
    {
        // The client receives a serialized copy of the stored figures. Changing it on the client
        // side does not alter the service's data.
        return UsageDataManager.GetInstance().TryGetMinMaxAvg(groupSelector, productValueName, out productValue);
    }

    /// <summary>
    /// Retrieve numeric (double) application product data value, which is related to a given application, service or whatever and its name together with a SystemID in the value owner name.
    /// </summary>
    public bool GetApplicationValue(GroupSelector groupSelector, string applicationName, string productValueName, out double productValue)
    {
        return UsageDataManager.GetInstance().TryGetApplicationNumericValue(groupSelector, applicationName, productValueName, out productValue);
    }

    /// <summary>
    /// Retrieve a application product characterstic product data value (string), which is related to a given application, service or whatever, its characterstic name together with a SystemID in the value owner name.
    /// </summary>
    public bool GetApplicationCharacteristic(GroupSelector groupSelector, string applicationName, string characteristicName, out string characteristicValue)
    {
        return UsageDataManager.GetInstance().TryGetApplicationStringValue(groupSelector, applicationName, characteristicName, out characteristicValue);
    }

    /// <summary>
    /// Gets a list of all used product group selectors.
    /// </summary>
    public void GetGroupSelectors(out List<GroupSelector> groupSelectors)
    {
        // The out list travels back to the client as part of the reply message.
        UsageDataManager.GetInstance().GetAllGroupSelectors(out groupSelectors);
    }

    /// <summary>
    /// Gets a list of all registered product versions for a given productCode and groupName.
    /// </summary>
    public bool GetRegisteredProductVersions(GroupSelector groupSelector, out List<string> registeredProductVersions)
    {
        return UsageDataManager.GetInstance().GetRegisteredVersions(groupSelector, out registeredProductVersions);
    }

    /// <summary>
    /// Gets a list of all counter names set for a given productCode, version and groupName.
    /// </summary>
    public void GetProductCounterNames(GroupSelector groupSelector, out List<string> productCounterNames)
    {
        UsageDataManager.GetInstance().GetProductCounterNames(groupSelector, out productCounterNames);
    }

    /// <summary>
    /// Gets a list of all minmaxavg value names (without the suffixes) set for a given productCode, version and groupName.
    /// </summary>
    public void GetProductMinMaxAvgValueNames(GroupSelector groupSelector, out List<string> productMinMaxAvgValueNames)
    {
        UsageDataManager.GetInstance().GetMinMaxAvgProductNames(groupSelector, out productMinMaxAvgValueNames);
    }

    /// <summary>
    /// Gets a list of all numeric (double) value names set for a given productCode, version and groupName.
    /// </summary>
    public void GetNumericProductValueNames(GroupSelector groupSelector, out List<string> numericProductValueNames)
    {
        UsageDataManager.GetInstance().GetNumericProductNames(groupSelector, out numericProductValueNames);
    }

    /// <summary>
    /// Gets a list of all string value names set for a given productCode, version and groupName.
    /// </summary>
    public void GetStringProductValueNames(GroupSelector groupSelector, out List<string> stringProductValueNames)
    {
        UsageDataManager.GetInstance().GetStringProductNames(groupSelector, out stringProductValueNames);
    }

    /// <summary>
    /// Gets a list of all applications, having values set for a given productCode, version and groupName.
    /// </summary>
    public void GetApplications(GroupSelector groupSelector, out List<string> applications)
    {
        UsageDataManager.GetInstance().GetApplicationNames(groupSelector, out applications);
    }

    /// <summary>
    /// Gets a list of all application value names set for a given productCode, version, groupName and applicationName.
    /// </summary>
    public void GetApplicationValueNames(GroupSelector groupSelector, string applicationName, out List<string> applicationValueNames)
    {
        UsageDataManager.GetInstance().GetApplicationValueNames(groupSelector, applicationName, out applicationValueNames);
    }

    /// <summary>
    /// Gets a list of all application characteristic names set for a given productCode, version, groupName and applicationName.
    /// </summary>
    public void GetApplicationCharacteristicNames(GroupSelector groupSelector, string applicationName, out List<string> applicationCharacteristicNames)
    {
        UsageDataManager.GetInstance().GetApplicationCharacteristicNames(groupSelector, applicationName, out applicationCharacteristicNames);
    }

    /// <summary>
    /// Gets the date and time, of the last save.
    /// </summary>
    public DateTime GetLastSaveTime()
    {
        return UsageDataManager.GetInstance().GetLastSaveTime();
    }

    /// <summary>
    /// Gets the date and time, of the last file archive.
    /// </summary>
    public DateTime GetLastArchiveTime()
    {
        return UsageDataManager.GetInstance().GetLastArchiveTime();
    }

    /// <summary>
    /// Set save & archive date into the past, to ease debugging of save and archive routines.
    /// </summary>
    public void SetSaveAndArchiveTime40DaysBack()
    {
        // Rewinds the service's own save and archive timestamps, so the time-based save and
        // archive logic sees them as old.
        UsageDataManager.GetInstance().RewindTimestamps();
    }
}
