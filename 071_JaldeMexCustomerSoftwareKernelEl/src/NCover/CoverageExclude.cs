using System;

namespace JaldeMex.CustomerSoftware.Kernel.NCover
{
    /// <summary>
    /// Marker attribute with no members; it tags the kernel code left out of coverage measures.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public sealed class CoverageExclude : Attribute
    {
    }
}
