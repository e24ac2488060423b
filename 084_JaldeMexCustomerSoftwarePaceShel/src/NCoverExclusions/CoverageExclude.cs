using System;

namespace NCoverExclusions
{
    /// <summary>
    /// Marker attribute with no members; its presence alone tags the code it is applied to.
    /// </summary>
    public sealed class CoverageExclude : Attribute
    {
    }
}
