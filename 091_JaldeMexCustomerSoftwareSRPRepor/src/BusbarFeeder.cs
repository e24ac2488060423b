using System;

namespace JaldeMex.CustomerSoftware.SRP.Report
{
    /// <summary>
    /// Plain settable record with no validation, so any of the four text values may be null or
    /// empty.
    /// </summary>
    public class BusbarFeeder
    {
        public String CircuitName { get; set; }
        public String ProtectionName { get; set; }
        public String TapOffUnit { get; set; }
        public String ProtectionType { get; set; }
    }
}
