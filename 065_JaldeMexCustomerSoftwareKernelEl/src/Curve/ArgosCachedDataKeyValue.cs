using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve
{
    /// <summary>
    /// Empty on purpose: the type must still exist so older serialized data that names it can still
    /// be deserialized.
    /// </summary>
    [Serializable]
    [Obsolete("Not used anymore, but need to keep it for ascending compatibility with DevVersion 0x21 and inferior")]
    public class ArgosCachedDataKeyValue
    {
    }
}
