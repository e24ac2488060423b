using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes;
using NASDATA = JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Propagation;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
	/// <summary>
	/// Network MVSwitchgear
	/// </summary>
	[Serializable()]
	public class NetMVSwitchgear : Interconnection, IInterconnection,IExploitationModeSwitchComponent,IIdentifiable
	{

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="electricalComponentItem">electrical item where Mv switchgear is defined</param>
        /// <param name="block">Functional block to which this component is associated</param>
		public NetMVSwitchgear( MVSwitchgear electricalComponentItem, FunctionalBlock block) : base(electricalComponentItem, block, ElectricalNetworkComponentTypeEnumeration.NetMVSwitchgear)
		{
		}

        /// <summary>
        /// Get or set the Mv switchgear object
        /// </summary>
        public MVSwitchgear ElectricalComponent
		{
			get {
                return base.ElectricalComponent as MVSwitchgear;
			}
			set {
				base.ElectricalComponent = value;
			}
		}

		/// <summary>
		/// Create the component network
		/// </summary>
		/// <returns>network component</returns>
		/// <exception cref="">no</exception>
		protected override ExploitationElectricalNetworkComponent CreateExploitationElectricalNetworkComponent(Guid exploitationModeId){
			// MV switchgear is modelled per mode as a circuit breaker, which supplies the IsClosed
			// state used below.
			return new ExploitationNetCircuitBreaker(this, exploitationModeId);
		}
	
#region New NAS PROPAGATOR methods
		
		/// <summary>
		/// Function to propagate voltage in the network 
		/// </summary>
		/// <param name="theExploitationModeId">current exploitation mode</param>
		/// <param name="theTerminal">Terminal from which the propagation has to be done</param>
		/// <returns>List of terminal for which the propagation has led to the definition of a new elements</returns>
		protected override List<Terminal> DoPropagateVoltageDefined(Guid theExploitationModeId, Terminal theTerminal)
		{
			List<Terminal> listTerminal = new List<Terminal>();
			//Check if state of the incoming switch in the current exploitation mode
			if ((ExploitationElectricalComponentDictionary[theExploitationModeId] as ExploitationNetCircuitBreaker).IsClosed.Value == true)
			{
				//Propagate voltage normally
				listTerminal = base.DoPropagateVoltageDefined(theExploitationModeId, theTerminal);
			}
			return listTerminal;
		}
#endregion 

        private SwitchCoordinator parentSwitchCoordinatorProperty;

        public SwitchCoordinator ParentSwitchCoordinator
        {
            get
            {
                return this.parentSwitchCoordinatorProperty;
            }
            set
            {
                this.parentSwitchCoordinatorProperty = value;
            }
        }

	}
}
