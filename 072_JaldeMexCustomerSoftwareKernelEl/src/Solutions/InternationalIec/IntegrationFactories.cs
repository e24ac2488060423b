using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec
{
	/// <summary>
	/// IEC factory; every product here is the shared Neutral type, so IEC adds no behaviour of its
	/// own for these devices.
	/// </summary>
	public class ContactorSolutionFactory : JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.ContactorSolutionFactory
    {
        protected internal ContactorSolutionFactory()
        {
        }

        public override JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.ContactorSolution CreateContactorSolution()
        {
            return new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.ContactorSolution();
        }
    }

	public class VariableSpeedDriveSolutionFactory : JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.VariableSpeedDriveSolutionFactory
	{
		protected internal VariableSpeedDriveSolutionFactory()
		{
		}

		public override JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.VariableSpeedDriveSolution CreateVariableSpeedDriveSolution()
		{
			return new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.VariableSpeedDriveSolution();
		}
	}

	public class SoftStarterSolutionFactory : JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.SoftStarterSolutionFactory
	{
		protected internal SoftStarterSolutionFactory()
		{
		}

		public override JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.SoftStarterSolution CreateSoftStarterSolution()
		{
			return new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.SoftStarterSolution();
		}
	}

	public class ThermalRelaySolutionFactory : JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.ThermalRelaySolutionFactory
	{
		protected internal ThermalRelaySolutionFactory()
		{
		}

		public override JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.ThermalRelaySolution CreateThermalRelaySolution()
		{
			return new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.ThermalRelaySolution();
		}
	}

	public class FuseCombinationUnitSolutionFactory : JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.FuseCombinationUnitSolutionFactory
	{
		protected internal FuseCombinationUnitSolutionFactory()
		{
		}

		public override JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.FuseCombinationUnitSolution CreateFuseCombinationUnitSolution()
		{
			return new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.FuseCombinationUnitSolution();
		}
	}

	public class SwitchSolutionFactory : JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.SwitchSolutionFactory
	{
		protected internal SwitchSolutionFactory()
		{
		}

		public override JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.SwitchSolution CreateSwitchSolution()
		{
			return new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.SwitchSolution();
		}
	}

	public class UpsSolutionFactory : JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.UpsSolutionFactory
	{
		protected internal UpsSolutionFactory()
		{
		}

		/// <summary>
		/// UpsSolution resolves through the using directives rather than an explicit Neutral
		/// qualification.
		/// </summary>
		public override UpsSolution CreateUpsSolution()
		{
			return new UpsSolution();
		}
	}

	public class ModularContactorSolutionFactory : JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.ModularContactorSolutionFactory
    {
        protected internal ModularContactorSolutionFactory()
        {
        }

        public override JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.ModularContactorSolution CreateModularContactorSolution()
        {
            return new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.ModularContactorSolution();
        }
    }
}
