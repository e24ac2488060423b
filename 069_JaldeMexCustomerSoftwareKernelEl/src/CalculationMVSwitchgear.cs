using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using System;
using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Exceptions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Common.CoordinationTables;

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
