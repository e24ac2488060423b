using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.SRP.Diagram.Components
{
	/// <summary>
	/// A class to support the arguments of the active state updated event.
	/// </summary>
	public class ComponentActionToolItemStateChangedEventArg : ComponentEventArg
	{

		#region Fields
		
		/// <summary>
		/// The concerned electrical property.
		/// </summary>
		private ElectricalProperty electricalProperty;
		
		#endregion
		
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the ComponentActionToolItemStateChangedEventArg class.
		/// </summary>
		/// <param name="baseComponent">The base component of the instance.</param>
		/// <param name="electricalProperty">The concerned electrical property.</param>
		public ComponentActionToolItemStateChangedEventArg(BaseComponent baseComponent, ElectricalProperty electricalProperty) : base(baseComponent)
		{
			// Stored as given; a null property is not rejected.
			this.electricalProperty = electricalProperty;
		}
		
		#endregion
		
		#region Properties
		
		/// <summary>
		/// Gets the concerned electrical property.
		/// </summary>
		public ElectricalProperty ElectricalProperty
		{
			// Returns the property given to the constructor; the value is read-only after
			// construction.
			get {
				return electricalProperty;
			}
		}
		
		#endregion
		
	}
}
