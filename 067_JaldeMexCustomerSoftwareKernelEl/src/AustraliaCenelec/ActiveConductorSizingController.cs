using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.NCover;
using Neutral = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;
using N_Sizing = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec;
using P_Sizing=JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec;
using Utilities = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.AustraliaCenelec.Utilities;
using System;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.AustraliaCenelec
{
   /// <summary>
   /// Australian rule: for copper conductors with PVC insulation, the table is searched with a
   /// required current raised by the factor, and the table Iz is then scaled back down.
   /// </summary>
   [CoverageExclude]
    public class ActiveConductorSizingController : P_Sizing::ActiveConductorSizingController
    {
       #region Constructors
        protected internal ActiveConductorSizingController() : base()
        {
        }
        #endregion


        #region Protected Methods
        /// <summary>
        /// Read next normative section.
        /// </summary>
        /// <returns></returns>
        protected override CableIzAndSectionNormative ReadNextNormativeSection()
       {
           // Starts from the last retained normative Iz, so each call moves to the next larger
           // table entry.
           double minimalIz = ConductorResult.NormativeIz;
           //Check if the cable is a copper cable with PVC Insulation.
           bool cableIsCopperWithPvc = Utilities.ElectricalEquipmentSizingFactory.CableIsCopperWithPvc(CableToSize.Insulation.Value, ActiveConductorCore);            //Multiply by a factor of 1.07 if the cable is a copper with PVC insulation.
           if (cableIsCopperWithPvc)
           {
               // For example, a required 100 A becomes 107 A for the table search.
               minimalIz = minimalIz * Utilities.ElectricalEquipmentSizingFactory.CableAdmissibleCurrentFactor;
        }

           var normativeElement = N_Sizing::ActiveConductorSizingController.CableNormativeElement.ReadNextNormativeIzAndSectionTable(minimalIz, ConductorResult.CSAReferenceString, InstallationReferenceMethod, ActiveConductorCore, NumberOfCore, CableToSize.MethodOfInstallation.ConductorArrangementTrefoilOrFlat.Value, CableToSize.ArrangementHorizontalVertical.Value);

        //Multiply by a factor of 1.07 if the cable is a copper with PVC insulation.
        if (cableIsCopperWithPvc)
        {
            // Dividing by the same factor keeps the returned Iz comparable with the required
            // current. For example, a table value of 107 A gives 100 A.
            normativeElement.IzNormativeRms = normativeElement.IzNormativeRms / Utilities.ElectricalEquipmentSizingFactory.CableAdmissibleCurrentFactor;
               
           }
           return normativeElement;
       }

       /// <summary>
       /// Reads the normative section.
        /// </summary>
        /// <returns></returns>
        protected override double ReadNormativeSection()
       {
           // Indent is matched by Unindent before the single return below.
           Logger.Indent();

           //Check if the cable is a copper cable with PVC Insulation.
           bool cableIsCopperWithPvc = Utilities.ElectricalEquipmentSizingFactory.CableIsCopperWithPvc(CableToSize.Insulation.Value  , ActiveConductorCore  );
           
           //Multiply by a factor of 1.07 if the cable is a copper with PVC insulation.
           double minimalIz = cableIsCopperWithPvc ? ConductorResult.MinimalIz * Utilities.ElectricalEquipmentSizingFactory.CableAdmissibleCurrentFactor : ConductorResult.MinimalIz;
            
           // The first reading applies the cable's Iz tolerance and the horizontal arrangement
           // taken from the sub-installation system.
           CableIzAndSectionNormative normativeElement = N_Sizing::ActiveConductorSizingController.CableNormativeElement.ReadNormativeIzAndSectionTable(ConductorResult.CSAReferenceString, InstallationReferenceMethod, ActiveConductorCore, minimalIz, NumberOfCore
                                                                       , CableToSize.MethodOfInstallation.ConductorArrangementTrefoilOrFlat.Value, CableToSize.IzTolerance.Value, CableToSize.MethodOfInstallation.ReadHorizontalArrangementFromSubInstallationSystem().ToString(), false);

            //Multiply by a factor of 1.07 if the cable is a copper with PVC insulation.
           if (cableIsCopperWithPvc)
           {
               normativeElement.IzNormativeRms = normativeElement.IzNormativeRms / Utilities.ElectricalEquipmentSizingFactory.CableAdmissibleCurrentFactor;
            }

            //we compare our found normative Iz with Iz/(n·(k+1))------Ib/(n·(k+1))
           double minIz1 = ISize / (NumberOfTotalConductorInParallel - CableToSize.MethodOfInstallation.AdditionalTouchingCircuitsNumberOf.Value);

            // The search is repeated when no entry was found (NaN), or when a non-zero tolerance
            // let through an Iz below the current per effective parallel conductor.
            if (double.IsNaN(normativeElement.IzNormativeRms) || ((normativeElement.IzNormativeRms < minIz1) && (CableToSize.IzTolerance.Value != 0)))
            {
                //we do a new reading
                minimalIz = Math.Max(minIz1, ConductorResult.MinimalIz);
                minimalIz = cableIsCopperWithPvc ? minimalIz * Utilities.ElectricalEquipmentSizingFactory.CableAdmissibleCurrentFactor : minimalIz;

                // The retry uses tolerance 0 and the cable's own horizontal/vertical arrangement,
                // so it cannot accept an undersized entry again.
                normativeElement = N_Sizing::ActiveConductorSizingController.CableNormativeElement.ReadNormativeIzAndSectionTable(ConductorResult.CSAReferenceString, InstallationReferenceMethod, ActiveConductorCore, minimalIz, NumberOfCore, CableToSize.MethodOfInstallation.ConductorArrangementTrefoilOrFlat.Value, 0, CableToSize.ArrangementHorizontalVertical.Value, false);

                //Multiply by a factor of 1.07 if the cable is a copper with PVC insulation.
                if (cableIsCopperWithPvc)
                {
                    // Undoes the factor applied to the retry's search current.
                    normativeElement.IzNormativeRms = normativeElement.IzNormativeRms / Utilities.ElectricalEquipmentSizingFactory.CableAdmissibleCurrentFactor;
                }
            }

           double result;
            //If no Sws with sufficient sizing for this normative Iz, retain Iz, L & S Sws
            if (double.IsNaN(normativeElement.IzNormativeRms))
           {
               // A NaN Iz means the table has no entry. Iz and section are both reported as 0 so
               // that the caller can treat it as no solution.
               ConductorResult.NormativeIz = 0;
               result = 0;
            }
           else
           {

               ConductorResult.NormativeIz = normativeElement.IzNormativeRms;
               result = normativeElement.NormativeSection;
            }

           Logger.Unindent();
           return result;
       }
       #endregion
    }
}
