using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2235:MarkAllNonSerializableFields")]
	/// <summary>
    /// Class representating the VariableSpeedDriveSizingResult
    /// </summary>
    [Serializable()]
    public class VariableSpeedDriveSizingResult
        : ComponentSizingResult
    {
		/// <summary>
		/// Gets or sets the current solution.
		/// </summary>
		/// <value>The current solution.</value>
		public new VariableSpeedDriveSolution CurrentSolution
		{
			// The cast throws InvalidCastException if the base holds a solution of another type,
			// so only VariableSpeedDriveSolution instances should be assigned through the base
			// property.
			get { return (VariableSpeedDriveSolution)base.CurrentSolution; }
			set { base.CurrentSolution = value; }
		}

		/// <summary>
		/// Updates the displayed value.
		/// </summary>
		/// <param name="displayResult"> The display result. </param>
		/// <param name="component"> The component. </param>
		/// <param name="threePhaseCurrentDemandExploitationModeDictionary"> Key : Exploitation Mode id ; Value : Current </param>
		/// <param name="componentPhaseConnection"> The component phase connection. </param>
		public override void UpdateDisplayedValue(DisplayResult displayResult, ElectricalComponent component, Dictionary<Guid, ThreePhasesCurrent> threePhaseCurrentDemandExploitationModeDictionary, PhaseConnectionEnumeration componentPhaseConnection)
		{
			// With no current solution the drive-specific fields keep their previous values, but
			// the base update still runs.
			if (CurrentSolution != null)
			{
				// A display result of another type is skipped silently rather than rejected.
				VariableSpeedDriveDisplayResult vsdDisplayResult = displayResult as VariableSpeedDriveDisplayResult;

				if (vsdDisplayResult != null)
				{
					vsdDisplayResult.Designation.Value = CurrentSolution.Designation;
					vsdDisplayResult.Polarity.Value = CurrentSolution.Polarity.ToString();
					// MotorPower is built as a value in kW (Pow3 of W) and read back as a double
					// for display.
					vsdDisplayResult.PrMotor.Value = (double)ElectricalPropertyBuilder.BuildElectricalProperty(CurrentSolution.MotorPower, Power10Ratio.Pow3, MksaUnit.W).ReadValue();
					vsdDisplayResult.LineInductor.Value = CurrentSolution.LineInductor.ToString();
					// Marks the line inductor field as produced by sizing rather than entered by
					// the user.
					vsdDisplayResult.LineInductor.InputMode = InputMode.Sized;
					vsdDisplayResult.IP.Value = CurrentSolution.IP;
					vsdDisplayResult.IrMotor.Value = CurrentSolution.Ir;
					vsdDisplayResult.PermissibleTransient0vertorque.Value = CurrentSolution.PermissibleTransient0vertorque.ToString();
					vsdDisplayResult.IscMax.Value = CurrentSolution.IscMax;
					vsdDisplayResult.Transient0vertorque.Value = CurrentSolution.Transient0vertorque;
					vsdDisplayResult.InMax.Value = CurrentSolution.InMax;
					vsdDisplayResult.ItransientMax.Value = CurrentSolution.ITransientMax;
					vsdDisplayResult.CableCSAMaxDownstream.Value = CurrentSolution.CableCSAMaxDownstream;
					vsdDisplayResult.Plosses.Value = CurrentSolution.Loses;
				}
			}

			// The base update runs last and in every case, including when CurrentSolution is null.
			base.UpdateDisplayedValue(displayResult, component, threePhaseCurrentDemandExploitationModeDictionary, componentPhaseConnection);
		}

		/// <summary>
		/// Determines whether [is tested solution in solution collection] [the specified parameters].
		/// </summary>
		/// <param name="parameters">The parameters.</param>
		/// <returns>
		/// 	<c>true</c> if [is tested solution in solution collection] [the specified parameters]; otherwise, <c>false</c>.
		/// </returns>
		public override bool isTestedSolutionInSolutionCollection(object parameters)
		{
			// The parameter must be a string designation; any other type throws
			// InvalidCastException.
			string currentVSDSolutionDesignation = (string)parameters;
			// Every entry in SolutionList is cast to VariableSpeedDriveSolution, so a list with
			// another solution type throws. The comparison is exact, unlike the trimmed match in
			// FindSolutionCollection.
			foreach (Solution solution in SolutionList)
			{
				if (((VariableSpeedDriveSolution)solution).Designation == currentVSDSolutionDesignation)
					return true;
			}

			return false;
		}

		/// <summary>
		/// Finds the solution collection.
		/// </summary>
		/// <param name="designation">The designation.</param>
		/// <returns></returns>
		public VariableSpeedDriveSolution FindSolutionCollection(string designation)
		{
			foreach (VariableSpeedDriveSolution solution in SolutionList)
			{
				// Leading and trailing spaces are ignored on both sides. A null designation
				// argument or a null solution designation throws NullReferenceException.
				if (solution.Designation.Trim() == designation.Trim())
					return solution;
			}
			// Returns null when no designation matches, including for an empty list. The first
			// match wins when designations are duplicated.
			return null;
		}
    }
}
