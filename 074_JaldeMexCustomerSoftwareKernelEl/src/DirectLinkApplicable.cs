using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// Whether a functional block may be replaced by a direct link.
    /// </summary>
    [Serializable]
    public enum DirectLinkApplicable
    {
        No,
        Yes,
    }
}
