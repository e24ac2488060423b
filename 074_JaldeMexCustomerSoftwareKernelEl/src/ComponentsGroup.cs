using System;
using System.Linq;
using System.Collections.Generic;

using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
	/// <summary>
	/// Keeps its components in step with the owning electrical network. Adding or removing here
	/// also adds or removes in that network when one is set.
	/// </summary>
	[Serializable]
	public class ComponentsGroup : ConnectionsGroup
	{
		#region Private Members -------------------------------------

		// Container for componemts with increased control
		// ( putting items more than once or removing an nonexistant item  does not generate exception )
		private ComponentDictionary electricalComponentList;        

		#endregion ----------------------------------------------------

		#region Constructor ------------------------------------------
		
		public ComponentsGroup() : base()
		{
			electricalComponentList = new ComponentDictionary();
		}

		#endregion ------------------------------------------------------

		#region Properties -------------------------------------------------

		protected ComponentDictionary ElectricalComponentList
		{
			get
			{
				return electricalComponentList;
			}
		}

		public ComponentDictionary ElectricalComponents
		{
			get
			{
				return electricalComponentList;
			}
		}
        #endregion ---------------------------------------------------------

		#region Public Methods ---------------------------------------------------        

		public virtual void Add( ElectricalNetworkComponent electricalComponentItem )
		{            
            Add(electricalComponentItem, true);
        }

        /// <summary>
        /// withEvent is passed to the component dictionary, letting callers add without raising its
        /// notification.
        /// </summary>
        public virtual void Add(ElectricalNetworkComponent electricalComponentItem, bool withEvent)
        {
            // The component is keyed by its Id, so the same Id added twice does not throw, per the
            // container's rule.
            electricalComponentList.Add(electricalComponentItem.Id, electricalComponentItem, withEvent);

			// Add componet to owner group electrical network
			if( OwnerElectricalNetwork != null )
			{
				OwnerElectricalNetwork.Add( electricalComponentItem );
			}
		}

		public virtual void Remove( ElectricalNetworkComponent electricalComponentItem)
		{            
			// Connections go first, while the component's terminals still point at them. Otherwise
			// they would stay in the connection group, dangling.
			DisconnectComponent( electricalComponentItem );
			// Remove electrical component item from our container.            
			electricalComponentList.Remove(electricalComponentItem.Id);

			// Remove componet from owner group electrical network
			if( OwnerElectricalNetwork != null )
			{
				OwnerElectricalNetwork.Remove( electricalComponentItem );
			}            
		}

		/// <summary>
		/// Removes all componenets in the current group
		/// </summary>
		public virtual void RemoveAllComponents()
		{
			// The list is copied because Remove changes the dictionary being enumerated.
			foreach( ElectricalNetworkComponent currentElectricalNetworkComponent in ElectricalComponents.Values.ToList() )
			{
				this.Remove( currentElectricalNetworkComponent );
			}
		}

		protected void DisconnectComponent( ElectricalNetworkComponent electricalComponentItem )
		{
			// Removes all connections attached to terminals of the component.
			foreach( Terminal terminalItem in electricalComponentItem.AllTerminals.Values )
			{
				// Terminals that are not connected are skipped. The cast makes this call the base
				// connection removal, not this class's component Remove.
				if( terminalItem.ConnectedConnection != null )
				{
					this.Remove( terminalItem.ConnectedConnection );
				}
			}
		}

		// Fast check without enumeration -> all components are stored with Id in the dictionary 
		public bool Contains( NetworkItem electricalComponentItem )
		{
            // Lookup goes by Id only, so any item with the same Id counts as contained.
            if (ElectricalComponents.ContainsKey(electricalComponentItem.Id))
            {
                return true;
            }

            return false;
		}

		#endregion ---------------------------------------------------------
	}
}
