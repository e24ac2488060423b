namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
   /// <summary>
   /// None and Any are distinct: None is zero, Any is 1.
   /// </summary>
   public enum DistributedConstantConductorCore : int
    {
       None =0,
       Any = 1,
       Copper =2,
       Aluminium = 3,
       NotDefined,
       AluminiumCopper = 5,
       Neutral83 = 6,
       Neutral84 = 7,
       ThreeG = 8,
       TwoG = 9,
       CopperConductor,
       AluminiumConductor,
       Automatic = 12
    }
}
