namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

	/// <summary>
	/// An electrical component whose properties are synchronized.
	/// </summary>
	public interface ISynchronizedElectricalComponent : IIdentifiable
	{
		/// <summary>
		/// Gets a value indicating whether the component is synchronized.
		/// </summary>
		bool IsSynchronized { get; }

		/// <summary>
		/// Gets or sets the parent manager.
		/// </summary>
		ISynchronizedElectricalComponentManager ParentManager { get; set; }

		/// <summary>
		/// Gets the synchronized electrical properties.
		/// </summary>
		Dictionary<string, ElectricalProperty> SynchronizedElectricalProperties { get; }

		/// <summary>
		/// Gets the synchronized non electrical properties.
		/// </summary>
		Collection<string> SynchronizedNonElectricalProperties { get; }

		/// <summary>
		/// Builds the synchronizable properties.
		/// </summary>
		void BuildSynchronizableProperties();

		/// <summary>
		/// Gets the exploitation mode identifier.
		/// </summary>
		Guid ExploitationModeIdentifier { get; }
	}
}
