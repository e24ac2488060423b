namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

	/// <summary>
	/// A transformer.
	/// </summary>
	public interface ITransformer
	{
		/// <summary>
		/// Gets the frequency.
		/// </summary>
		IntegerCollectionElectricalProperty Frequency { get; }

		/// <summary>
		/// Gets the rated power.
		/// </summary>
		DoubleCollectionElectricalProperty Sr { get; }

		/// <summary>
		/// Gets the rated input voltage.
		/// </summary>
		IntegerCollectionElectricalProperty VrInput { get; }

		/// <summary>
		/// Gets the rated no-load output voltage.
		/// </summary>
		IntegerCollectionElectricalProperty VrOutputNoLoad { get; }

		/// <summary>
		/// Gets the losses type.
		/// </summary>
		StringCollectionElectricalProperty LossesType { get; }

		/// <summary>
		/// Gets the Ukr value.
		/// </summary>
		DoubleElectricalProperty Ukr { get; }

		/// <summary>
		/// Gets the input connection.
		/// </summary>
		StringCollectionElectricalProperty ConnectionInput { get; }

		/// <summary>
		/// Gets the output connection.
		/// </summary>
		StringCollectionElectricalProperty ConnectionOutput { get; }

		/// <summary>
		/// Gets the insulation.
		/// </summary>
		StringCollectionElectricalProperty Insulation { get; }

		/// <summary>
		/// Gets the range.
		/// </summary>
		StringCollectionElectricalProperty Range { get; }

		/// <summary>
		/// Gets the Uit0 value.
		/// </summary>
		DoubleElectricalProperty Uit0 { get; }

		/// <summary>
		/// Gets the K value.
		/// </summary>
		double K { get; }

		/// <summary>
		/// Gets the Rb resistance.
		/// </summary>
		DoubleElectricalProperty Rb { get; }

		/// <summary>
		/// Gets the Ra resistance.
		/// </summary>
		DoubleElectricalProperty Ra { get; }
	}
}
