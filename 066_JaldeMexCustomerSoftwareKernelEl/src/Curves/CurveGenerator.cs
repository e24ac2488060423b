using System;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// This class manages the generation of curves.
    /// </summary>
    [Serializable]  //Backup
   public sealed class CurveGenerator
   {
       /// <summary>
        /// Private constructor to prevent instanciation
       /// </summary>
        private CurveGenerator(){}  
        
       /// <summary>
       /// Generate the curves
       /// </summary>
       /// <param name="curveOwner">curve owner</param>
       public static void Generate(IHasCurves curveOwner)
        {
            // Only the ANSI 50/51 tripping curves of the owner are generated, in the order of that
            // collection.
            foreach (ITrippingCurve curve in curveOwner.ANSI5051TrippingCurves)
            {
                curve.Generate();
            }
        }
    }
}
