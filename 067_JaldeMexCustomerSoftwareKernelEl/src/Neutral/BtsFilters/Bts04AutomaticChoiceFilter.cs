using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.BtsFilters
{
    /// <summary>
    /// Removes obsolete and half-neutral solutions, but only when no designation has been
    /// requested.
    /// </summary>
    public class Bts04AutomaticChoiceFilter : BtsFilter
    {
        public override bool IsBtsSolutionValid(BtsSolution btsSolution)
        {
            /*Test only if Sizing is automatic, this filter allows to remove obsolete solutions in automatic sizing,
             * where as it does not in fixed sizing */
            if (btsSolution.IsObsolete || btsSolution.HalfNeutral)
            {
                //Solution is not valid if it is obsolete and sizing is automatic (fixed sizing otherwise)
                if (Wishes.RequestedDesignation != null)
                    return true;
                return false;
            }
            return true;
        }

        public override SizingMessage ReturnErrorMessage()
        {
            /*Exception is generated, if there's no obsolete product
            then there already is an exception which is generated 
            earlier*/
            return BuildBtsErrorMessage("Sizing.Bts.Exception.NoBtsNotObsolete");
        }

    }
}
