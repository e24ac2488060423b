/*
 * Gives constant names for two database tables and defines neutral type flags that can be combined
 * bitwise.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    public static class DatabaseTableName
    {
        public const string TripUnit_Family = "CBTripUnitFamily";
        public const string Request_on_Breaker_Range = "CBBreakerRange";
    }

    /// <summary>
    /// The members are powers of two, so they combine, for example Normal | Reduced = 3.
    /// </summary>
    [Flags]
    public enum DatabaseNeutralTypeEnumeration
    {
        None = 0,
        Normal = 1,
        Reduced = 2,
        Oversized = 4,
    }
}
