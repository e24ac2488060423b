namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral
{
	using System;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;

	/// <summary>
	/// Represents the neutral (invariant to the regulation area) properties of the results display.
	/// </summary>
	[Serializable]
	public class MVCableDisplayResult : DistributedConstantDisplayResult
	{
		private StringElectricalProperty designationProperty;
		private StringElectricalProperty numberCSAProperty;
		private DoubleElectricalProperty crossSectionAreaProperty;
		private DoubleElectricalProperty unProperty;
		private DoubleElectricalProperty iccProperty;
		private DoubleElectricalProperty inProperty;

		/// <summary>
		/// Initializes a new instance of the <see cref="MVCableDisplayResult"/> class.
		/// </summary>
		/// <remarks>
		/// the constructor instantiates all the properties needed for the results display.
		/// </remarks>
		public MVCableDisplayResult()
		{
			// Every property object is created before the input mode is initialised, so anything
			// the base class does in InitInputMode already finds them built.
			this.BuildProperties();

			// Alternate choice is enabled for medium-voltage cables; the surge arrester enables
			// manual choice instead.
			this.IsAlternateChoiceEnabled = true;
			this.InitInputMode();
		}

		private void BuildProperties()
		{
			DisplayResultResources displayResultResources = DisplayResultResources.Instance;

			// Each property takes its label from the display result dictionaries by key and is
			// bound to this instance under the member name given last; that name matches the
			// public getter below, so renaming one means renaming the other.
			this.designationProperty = new StringElectricalProperty(displayResultResources, "ES.DPS.MVCBL.Designation", this.GetType(), this, "Designation");
			this.numberCSAProperty = new StringElectricalProperty(displayResultResources, "ES.DPS.MVCBL.NumberCSA", this.GetType(), this, "NumberCSA");
			this.crossSectionAreaProperty = new DoubleElectricalProperty(displayResultResources, "ES.DPS.MVCBL.CrossSectionArea", this.GetType(), this, "CrossSectionArea");
			this.unProperty = new DoubleElectricalProperty(displayResultResources, "ES.DPS.MVCBL.Un", this.GetType(), this, "Un");
			this.iccProperty = new DoubleElectricalProperty(displayResultResources, "ES.DPS.MVCBL.Icc", this.GetType(), this, "Icc");
			this.inProperty = new DoubleElectricalProperty(displayResultResources, "ES.DPS.MVCBL.In", this.GetType(), this, "In");
		}

		public DoubleElectricalProperty Un
		{
			get { return this.unProperty; }
		}

		public DoubleElectricalProperty Icc
		{
			get { return this.iccProperty; }
		}

		public DoubleElectricalProperty In
		{
			get { return this.inProperty; }
		}

		public DoubleElectricalProperty CrossSectionArea
		{
			get { return this.crossSectionAreaProperty; }
		}

		public StringElectricalProperty Designation
		{
			get { return this.designationProperty; }
		}

		public StringElectricalProperty NumberCSA
		{
			get { return this.numberCSAProperty; }
		}
	}
}
