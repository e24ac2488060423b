namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
	using System;
	using System.Collections.ObjectModel;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

	/// <summary>
	/// Manages synchronized electrical components.
	/// </summary>
	public interface ISynchronizedElectricalComponentManager
	{
		/// <summary>
		/// Gets the number of managed components.
		/// </summary>
		int Count { get; }

		/// <summary>
		/// Adds a synchronized electrical component.
		/// </summary>
		/// <param name="synchronizedElectricalComponent">The component.</param>
		/// <param name="exploitationModeId">The exploitation mode identifier.</param>
		/// <returns>The electrical properties.</returns>
		Collection<ElectricalProperty> AddSynchronizedElectricalComponent(ISynchronizedElectricalComponent synchronizedElectricalComponent, Guid exploitationModeId);

		/// <summary>
		/// Removes a synchronized electrical component.
		/// </summary>
		/// <param name="synchronizedElectricalComponent">The component.</param>
		void RemoveSynchronizedElectricalComponent(ISynchronizedElectricalComponent synchronizedElectricalComponent);
	}
}
