namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// the installation type
    /// </summary>
     public enum ApplicationEnumeration : int
     {
         /// <summary>
         /// Explicit numbering; reordering members would change stored values.
         /// </summary>
         Source = 0,
         Distribution = 1,
         Load = 2,
         Motor = 3,
     }
}
