using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
    [Serializable]
	public class ThermalRelaySolution : Solution
	{

		private String _designation;

        public int ThermalRelayDatabaseId
        {
            get;
            set;
        }

		public String Designation
		{
			get
			{
				return _designation;
			}

			set
			{
				_designation = value;
			}
		}

		
		/// <summary>
		/// Informative trip range expressed in ampers
		/// </summary>
		private double _ir;
		public double Ir
		{
			get
			{
				return _ir;
			}

			set
			{
				_ir = value;
			}
		}

		
		private double _ratedCurrent;
		public double RatedCurrent
		{
			get
			{
				return _ratedCurrent;
			}

			set
			{
				_ratedCurrent = value;
			}
		}

		

		private double _tripClass;
		public double TripClass
		{
			get
			{
				return _tripClass;
			}

			set
			{
				_tripClass = value;
			}
		}

        /// <summary>
        /// Left empty, so a chosen relay does not change the component here.
        /// </summary>
        public override void UpdateComponentWithSolution(ElectricalComponent electricalComponent)
        {
        }

        /// <summary>
        /// Builds the copy through the registered factory, so the result has the factory's concrete
        /// type. Only the fields listed are copied; any other base Solution state keeps the
        /// factory's defaults.
        /// </summary>
        public ThermalRelaySolution Clone()
        {
            var clonedSolution = ElectricalSolutionRessources.Instance.ThermalRelaySolutionFactory.CreateThermalRelaySolution();

            clonedSolution.Designation = Designation;
            clonedSolution.Frequency = Frequency;
            clonedSolution.Ir = Ir;
            clonedSolution.IsObsolete = IsObsolete;
            clonedSolution.RatedCurrent = RatedCurrent;
            clonedSolution.ThermalRelayDatabaseId = ThermalRelayDatabaseId;
            clonedSolution.TripClass = TripClass;

            return clonedSolution;
        }
    }
}
