using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using System.Diagnostics;
using System.ComponentModel;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
	/// <summary>
	/// Lists containing all the basic components of a selection of functional blocs (selection including TapLinks).
	/// Components of a net group cannot be edited.
	/// </summary>
	[Serializable]
	public class NetGroup : ComponentsGroup, INotifyPropertyChanged
	{


		#region Fields

		/// <summary>
		/// Stores the FunctionalBlocks contained in this NetGroup.
		/// </summary>
		private FunctionalBlockDictionary functionalBlockList;

		#endregion




		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="NetGroup"/> class.
		/// </summary>
		public NetGroup()
		{
			functionalBlockList = new FunctionalBlockDictionary();
		}

		#endregion




		#region Properties

		/// <summary>
		/// Gets the List of functional block composed which this NetGroup.
		/// </summary>
		public FunctionalBlockDictionary FunctionalBlocks
		{
			get
			{
				return functionalBlockList;
			}
		}

		#endregion




		#region Operations

		/// <summary>
		/// Adds a Functional block into the NetGroup.
		/// Functional block can be added only one time with the same name.
		/// </summary>
		/// <param name="functionalBlockItem">FunctionalBlock to add to the NetGroup.</param>
		public virtual void Add(FunctionalBlock functionalBlockItem)
		{
			// Through the virtual Add, so that a network files each component and connection
			// under its exploitation modes.
			foreach (ElectricalNetworkComponent component in functionalBlockItem.ElectricalComponents.Values)
			{
				Add(component);
			}
			foreach (Connection connection in functionalBlockItem.Connections.Values)
			{
				Add(connection);
			}

			// Blocks are keyed by Id, and are recorded only after their components and connections
			// are in the group.
			functionalBlockList.Add(functionalBlockItem.Id, functionalBlockItem);

			// Raised after the dictionary changes, so listeners read the updated set.
			OnPropertyChanged("FunctionalBlocks");
		}

		/// <summary>
		/// Removes the specified functional block item.
		/// </summary>
		/// <param name="functionalBlockItem">The functional block item.</param>
		public virtual void Remove(FunctionalBlock functionalBlockItem)
		{
			foreach (Terminal terminal in functionalBlockItem.AllTerminals.Values)
			{
				if (terminal.ConnectedConnection != null)
				{
					// Only connections that lead to a terminal owned by a different block are
					// dropped here, so the links between this block and the rest of the group
					// leave with it.
					if (terminal.ConnectedConnection.FindOppositeTerminal(terminal).OwnerFunctionalBlock != terminal.OwnerFunctionalBlock)
					{
						// Through the virtual Remove, so that a network propagates the disconnection.
						Remove(terminal.ConnectedConnection);
					}
				}
			}

			foreach (Connection connection in functionalBlockItem.Connections.Values)
			{
				// A connection with neither an input nor an output terminal is not removed from
				// the group by this step.
				if ((connection.InputTerminal != null) || (connection.OutputTerminal != null))
				{
					base.Remove(connection);
				}
			}

			foreach (ElectricalNetworkComponent component in functionalBlockItem.ElectricalComponents.Values)
			{
				foreach (Terminal terminal in component.AllTerminals.Values)
				{
					if (terminal.ConnectedConnection != null)
					{
						// Every connection on a component terminal is dropped, whichever block its
						// other end belongs to.
						base.Remove(terminal.ConnectedConnection);
					}
				}
			}
			// Components go only after their connections, while their terminals are still read
			// above.
			RemoveAllComponentFromFunctionnalBlock(functionalBlockItem);

			functionalBlockList.Remove(functionalBlockItem.Id);

			OnPropertyChanged("FunctionalBlocks");
		}


		/// <summary>
		/// Removes all the components of the specified functional block item.
		/// </summary>
		/// <param name="functionalBlockItem">The functional block item.</param>
		protected virtual void RemoveAllComponentFromFunctionnalBlock(FunctionalBlock functionalBlockItem)
		{
			foreach (ElectricalNetworkComponent component in functionalBlockItem.ElectricalComponents.Values)
			{
				// Through the virtual Remove, so that a network drops the component's exploitation modes.
				Remove(component);
				// The component is left with no owning network once it leaves the group.
				component.OwnerElectricalNetwork = null;
			}
		}


		#region INotifyPropertyChanged implementation

		/// <summary>
		/// Keeps subscribers out of the serialized group.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Looks up the public property with the specified name on this Object.
		/// This method does not exist in a Release build.
		/// </summary>
		[Conditional("DEBUG"), DebuggerStepThrough]
		public void VerifyPropertyName(String propertyName)
		{
			PropertyDescriptor property = TypeDescriptor.GetProperties(this)[propertyName];
		}

		protected void OnPropertyChanged(String propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}


		#endregion

		#endregion


	}
}
