using System;
using System.Collections.ObjectModel;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
	/// <summary>
	/// Definite-time equation: the delay is the fragment's fixed temporization, whatever the
	/// current.
	/// </summary>
	[Serializable]
	public class DTEquation : Equation
	{
		#region Constructors

		public DTEquation()
		{ }

		/// <summary>
		/// The constants are counted but never stored; this builds the same equation as the default
		/// constructor.
		/// </summary>
		public DTEquation(ObservableCollection<Constant> constantCollection)
			: this()
		{
			int capacity = constantCollection.Count;

			for (int i = 0; i < capacity; i++)
			{
			}
		}

		#endregion

		#region Properties

		public override String Formula
		{
			get { return "y(x) = k"; }
		}

		#endregion

		#region Methods

		public override double GetTimeDelay(double x)
		{
			return Module.Fragment.Temporization;
		}

		public override double GetTimeDelayMin(double current, double asVInf, double temporizationMin)
		{
			return Module.Fragment.Temporization;
		}

		#endregion
	}
}
