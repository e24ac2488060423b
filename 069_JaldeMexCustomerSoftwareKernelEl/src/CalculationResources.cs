using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using NormativeElements=JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.CalculationNormativeElements;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
	/// <summary>
	/// Singleton class
	/// Stores tables needed by calculations.
	/// Values for these tables come from the electrical resources base.
	/// </summary>
	public class CalculationResources
	{
		#region Singleton

		private static CalculationResources _InstanceProperty;

		private NormativeElements _calculationNormativeElementsProperty;

		/// <summary>
		/// tension factor for short-circuit current, upper value, using the coefficient Cmax
		/// </summary>
		private double _tensionFactorCMaxProperty;
		
		/// <summary>
		/// tension factor for short-circuit current, lower value, using the coefficient Cmin
		/// </summary>
		private double _tensionFactorCMinProperty;

		/// <summary>
		/// Singleton constructor
		/// </summary>
		public CalculationResources()
		{
			//common values for all calculations
			ElectricalResourcesResources.Instance.RegulationAreaChanged -= Settings_RegulationAreaChanged;
			// Removing the handler first keeps a second construction from subscribing twice, so
			// one regulation change never triggers a double refresh from the same instance.
			ElectricalResourcesResources.Instance.RegulationAreaChanged += Settings_RegulationAreaChanged;
			// Loads the current regulation values at construction, so the factors and normative
			// elements are set before any change event fires.
			Settings_RegulationAreaChanged(this, null);
		}

		private void Settings_RegulationAreaChanged(object sender, EventArgs e)
		{
			// All three values are replaced together on every regulation change, so reads after
			// the event match the new regulation area.
			_calculationNormativeElementsProperty = ElectricalResourcesFactory.Instance.CalculationNormativeElements;
			_tensionFactorCMaxProperty = ElectricalResourcesFactory.Instance.RetrieveCmaxValue();
			_tensionFactorCMinProperty = ElectricalResourcesFactory.Instance.RetrieveCminValue();			
		}

		/// <summary>
		/// value of the tension factor for max short-circuit current
		/// voltage factor for maximum short-circuit currents: Cmax (from 0.90 to 1.21)
		/// </summary>
		public double TensionFactorCMax
		{
			get { return _tensionFactorCMaxProperty; }
		}
		/// <summary>
		/// value of the tension factor for min short-circuit current
		/// voltage factor for minimum short-circuit currents: Cmin (from 0.85 to 1.00)
		/// </summary>
		public double TensionFactorCMin
		{
			get { return _tensionFactorCMinProperty; }
		}

		#region Singleton

		public static CalculationResources Instance
		{
			get
			{
				// This lazy creation has no lock, so two threads reaching it at once can each
				// build an instance.
				if (_InstanceProperty==null)
				{
					_InstanceProperty = new CalculationResources();
				}
				return _InstanceProperty;
			}
		}

		#endregion

		#endregion

		#region Functions

		/// <summary>
		/// Calculates the neutral phase voltage from the phase to phase voltage
		/// </summary>
		/// <param name="thePhasePhaseVoltage">Voltage from phase to phase (V)</param>
		/// <returns>The neutral phase voltage</returns>
		public static double CalculateNeutralPhaseVoltage(double thePhasePhaseVoltage)
		{
			// Phase-to-phase voltage is the phase-to-neutral voltage times the square root of 3,
			// for example 400 V / 1.732 gives about 230.9 V.
			return thePhasePhaseVoltage / Math.Sqrt(3);
		}

		/// <summary>
		/// This method returns the peak factor value of the 3-phase short-circuit current.
		/// </summary>
		/// <param name="ik3max">3-phase Breaking short-circuit current(min between Ips and sustained short circuit)</param>
		public double ReadPeakFactorN(double ik3max)
		{
			// Uses the normative elements of the current regulation area, so the same current can
			// give a different peak factor after a regulation change.
			return _calculationNormativeElementsProperty.ReadN(ik3max);
		}
		#endregion

	}
}
