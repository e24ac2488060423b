using System;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    /// <summary>
    /// A software component listed in the technical information of the start page.
    /// </summary>
    public class Component
    {
        public string Name { get; set; }
        public Version Version { get; set; }
        public string Description { get; set; }
    }
}
