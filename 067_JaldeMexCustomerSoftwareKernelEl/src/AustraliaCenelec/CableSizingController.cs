using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.Logging;

//not use the neutral CableSizingController but Europe one as this one exists already
using N_Sizing=JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec;
using Utilities = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.AustraliaCenelec.Utilities;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.AustraliaCenelec
{
    /// <summary>
    /// Derives from the EuropeCenelec controller so that its cached cable and normative element are
    /// reused.
    /// </summary>
    public class CableSizingController : N_Sizing::CableSizingController
    {
        #region  Protected Methods

        //reads the IZ :admissible current of the cable
        protected override double ReadIzFromCsa(ConductorResult conductorResult)
        {
            // The base returns the table Iz for the chosen section. The Australian derating is
            // applied to that value.
            double iz = base.ReadIzFromCsa(conductorResult);

            //AUSTRALIA SPECIFIC RULE 
            //CABLE_Material copper && CABLE_Insulation PVC
            //then Iz = Iz / CableAdmissibleCurrentFactor
            if (Utilities.ElectricalEquipmentSizingFactory.CableIsCopperWithPvc(CableToSize.Insulation.Value, CableToSize.PhaseConductorCore.Value))
            {
                // For example, a table value of 107 A is retained as 100 A for copper PVC cables.
                iz = iz / Utilities.ElectricalEquipmentSizingFactory.CableAdmissibleCurrentFactor;
            }
            
            return iz;
        }
        #endregion
    }
}
