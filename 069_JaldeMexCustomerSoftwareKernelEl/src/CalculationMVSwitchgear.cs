using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using System;
using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// Calculation MV switchgear
    /// </summary>    
    public class CalculationMVSwitchgear : CalculationComponent    
    {        
        /// <summary>
        /// Class Constructor
        /// </summary>
        public CalculationMVSwitchgear(NetMVSwitchgear myElectricalComponent, Collection<Guid> exploitationModeCollection, Dictionary<Guid, string> exploitationModeNames) : base(myElectricalComponent, exploitationModeCollection, exploitationModeNames) 
        { 
        }        

        /// <summary>
        /// An MV switchgear has no catalogue solutions to choose from, so the list stays empty.
        /// </summary>
        protected override void FindSolutionList()
        {
        }
        /// <summary>
        /// CheckBeforeSizing
        /// </summary>        
        public override bool CheckBeforeSizing()
        {
            // There is no check before sizing for this component, so it always reports that it is
            // ready.
            return true;
        }
    }//..end class CalculationMVSwitchgear
}
