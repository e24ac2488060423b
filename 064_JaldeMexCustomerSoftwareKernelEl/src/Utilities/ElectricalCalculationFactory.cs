namespace JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities {

	using System;

	[Serializable]
	public abstract class ElectricalCalculationFactory {

		/// <summary>
		/// Concrete subclasses are created by reflection, so each needs a parameterless
		/// constructor.
		/// </summary>
		public abstract ImpedanceSelector CreateImpedanceSelector();
    }
}
