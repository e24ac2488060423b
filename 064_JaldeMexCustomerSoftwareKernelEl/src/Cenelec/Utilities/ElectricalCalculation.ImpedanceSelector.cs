namespace JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Cenelec.Utilities 
{
	using System;
	using System.Runtime.Serialization.Formatters.Binary;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
	using JaldeMex.CustomerSoftware.Kernel.Mathematics;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Exceptions;
	using JaldeMex.CustomerSoftware.Kernel.Logging;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Exceptions;

	public class ImpedanceSelector : JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities.ImpedanceSelector
	{
		public ImpedanceSelector():base()
		{
		}

		#region Methods

		#endregion
		
		//NEW: customer specific for CENELEC
		protected override Complex GetTransformerImpedance( PowerTransformer transformer,  ElectricalDistribution distribution,  ShortCircuitFaultType faultType,  ShortCircuitFaultMode faultMode)
		{
			//doc 14.4.2.2
			Complex transformerImpedance=new Complex();
			transformerImpedance.Re= transformer.R1.Value;
			transformerImpedance.Im= transformer.X1.Value;
			
			// The fault-type filter matches the NFC selector, but here the only effect is to
			// reject a connection pair; the impedance is never scaled.
			if((faultType.ToString()==ShortCircuitFaultType.LineToLineFault.ToString()) || ((faultType.ToString()==ShortCircuitFaultType.Monofasico.ToString()) || ((faultType.ToString()==ShortCircuitFaultType.SingleLineToGroundFault.ToString() && faultMode.ToString()==ShortCircuitFaultMode.PhaseToNeutralFault.ToString()))) )
			{
				if((transformer.ConnectionInput.Value.ToString()==PowerTransformerConnectionInput.Y_Zig_Zag.ToString()) || (transformer.ConnectionInput.Value.ToString()==PowerTransformerConnectionInput.Z_Zig_Zag.ToString()) )
				{
					// Zig-zag input with wye or zig-zag-wye output is rejected under CENELEC.
					// Under NFC the same pair is accepted and its reactance is multiplied by four.
					if((transformer.ConnectionOutput.Value.ToString()==PowerTransformerConnectionOutput.Wye.ToString()) || (transformer.ConnectionOutput.Value.ToString()==PowerTransformerConnectionOutput.Zig_Zag_Wye.ToString()) )
					{
						throw new System.NotSupportedException(ElectricalCalculationExceptionResources.GetString("Calculation.ShortCircuit.Data.Error.ConnectionModeForbiden",(transformer.ConnectionInput.Value + transformer.ConnectionOutput.Value)));
					}
				}
			}
			
			// Any accepted combination returns R1 and X1 unchanged, whatever the fault type.
			return transformerImpedance;
		}
	}
}
