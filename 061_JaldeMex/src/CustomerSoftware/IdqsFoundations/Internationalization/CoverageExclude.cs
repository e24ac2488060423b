namespace JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization
{
    using System;

    /// <summary>
    /// Marker attribute that takes no arguments; the types in this library that carry it are the
    /// obsolete ones.
    /// </summary>
    sealed class CoverageExclude : Attribute
    {
        public CoverageExclude() : base() { }
    }
}
