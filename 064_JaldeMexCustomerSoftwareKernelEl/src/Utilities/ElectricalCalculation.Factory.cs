namespace JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities
{
	using System.Security.Permissions;
	using System.Resources;

	using JaldeMex.CustomerSoftware.Kernel.Logging;
	using JaldeMex.CustomerSoftware.Kernel.Mathematics;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities.InternationalIec;
	/// <summary>
	/// Holds the cable temperature settings used in a short-circuit calculation: a named setting
	/// and a numeric value for the phase conductors and for the protective conductor.
	/// </summary>
	public class ThetaStructure
	{
		ShortCircuitCableTheta phaseThetaName;
		ShortCircuitCableTheta peThetaName;
		
		
		double phaseTheta;
		double peTheta;
		
		public ThetaStructure()
		{
		}
		
		public  ShortCircuitCableTheta PhaseThetaName
		{
			get { return phaseThetaName; }
			set { phaseThetaName = value; }
		}
		
		public  ShortCircuitCableTheta PEThetaName
		{
			get { return peThetaName; }
			set { peThetaName = value; }
		}
		
		public  double PhaseTheta
		{
			get { return phaseTheta; }
			set { phaseTheta = value; }
		}
		
		
		/// <summary>
		/// Has no setter and returns the phase value, so the neutral is always taken at the phase
		/// temperature. Setting PhaseTheta changes NeutralTheta as well.
		/// </summary>
		public  double NeutralTheta
		{
			get
			{			
				return phaseTheta;
			}
		}
		
		/// <summary>
		/// Kept apart from the phase value and not tied to the name in PEThetaName; the caller must
		/// keep the name and the number in step.
		/// </summary>
		public double PETheta
		{
			get { return peTheta; }
			set { peTheta = value; }
		}
	}
}
