using System;

namespace JaldeMex.SRP.Discrimination
{
    /// <summary>
    /// Session settings for the check, kept as plain strings; nothing here validates or parses
    /// them, so a bad culture name or path surfaces only where they are used.
    /// </summary>
    public class DiscriminationSessionInfo
    {
        public String Path { get; set; }
        public String UserName { get; set; }
        public String Password { get; set; }
        public String RegulationArea { get; set; }
        public String CultureInfoString { get; set; }
    }
}
