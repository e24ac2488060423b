namespace JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Nfc15500.Utilities
{
	using System;
	using System.Runtime.Serialization.Formatters.Binary;
	using System.Xml.Serialization;
	using JaldeMex.CustomerSoftware.Kernel.Mathematics;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Exceptions;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Exceptions;

	using JaldeMex.CustomerSoftware.Kernel.Logging;
	
	public class ImpedanceSelector : JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities.ImpedanceSelector
	{
		public ImpedanceSelector()
			: base()
		{
		}


		/// <summary>
		/// Forces isProtectionDelayed to false before calling the base, so a delayed protection is
		/// treated as undelayed here. The protectionDelay value itself is still passed on.
		/// </summary>
		public override Complex CableImpedance(Cable cable, CableSolution cableSolution, ElectricalDistribution distribution,ShortCircuitFaultType faultType,ShortCircuitFaultMode faultMode,IBreakProtectionTypeOf protectionType,bool isProtectionDelayed,bool isTerminalCircuit,double protectionDelay,bool upstreamCircuit, bool isReturnLoop)
		{
		
		    return base.CableImpedance(cable,cableSolution,distribution, faultType, faultMode,protectionType,false,isTerminalCircuit,protectionDelay,upstreamCircuit,isReturnLoop);
		
		}

		/// <summary>
		/// Same as for cables: the delayed-protection flag is always replaced by false for busbar
		/// trunking.
		/// </summary>
		public override Complex BtsImpedance(Bts bts, ElectricalDistribution distribution, ShortCircuitFaultType faultType, ShortCircuitFaultMode faultMode, IBreakProtectionTypeOf protectionType, bool isProtectionDelayed, bool isTerminalCircuit, double protectionDelay, bool upstreamCircuit, bool isReturnLoop, BtsSolution btsSolution, double length)
		{
			return base.BtsImpedance(bts, distribution, faultType, faultMode, protectionType, false, isTerminalCircuit, protectionDelay, upstreamCircuit, isReturnLoop, btsSolution,length);
		}
		
		//NEW: customer specific for NFC
		protected override Complex GetTransformerImpedance( PowerTransformer transformer,  ElectricalDistribution distribution,  ShortCircuitFaultType faultType,  ShortCircuitFaultMode faultMode)
		{
			// Start from the positive-sequence values R1 and X1. Balanced faults and any
			// connection pair not matched below keep this impedance unchanged.
			Complex transformerImpedance=new Complex();
			transformerImpedance.Re= transformer.R1.Value;
			transformerImpedance.Im= transformer.X1.Value;
			
			// Only line-to-line faults, Monofasico faults and phase-to-neutral earth faults are
			// adjusted. Enum values are compared through their names, so renaming an enum member
			// changes which branch is taken.
			if((faultType.ToString()==ShortCircuitFaultType.LineToLineFault.ToString()) || ((faultType.ToString()==ShortCircuitFaultType.Monofasico.ToString()) || ((faultType.ToString()==ShortCircuitFaultType.SingleLineToGroundFault.ToString() && faultMode.ToString()==ShortCircuitFaultMode.PhaseToNeutralFault.ToString()))) )
			{
				if((transformer.ConnectionInput.Value.ToString()==PowerTransformerConnectionInput.Wye.ToString()))
				{
				
				
					// Leaves R1 and X1 as they are, so this branch has no effect on the result.
					if((transformer.ConnectionOutput.Value.ToString()==PowerTransformerConnectionOutput.Wye.ToString()) || (transformer.ConnectionOutput.Value.ToString()==PowerTransformerConnectionOutput.Zig_Zag_Wye.ToString()) )
					{
						transformerImpedance.Re= transformer.R1.Value;
						transformerImpedance.Im= transformer.X1.Value;
					}
				}
				// Zig-zag input with delta output is rejected before any impedance is scaled. The
				// message argument joins the input and output names into one string.
				if((transformer.ConnectionInput.Value.ToString()==PowerTransformerConnectionInput.Y_Zig_Zag.ToString()) || (transformer.ConnectionInput.Value.ToString()==PowerTransformerConnectionInput.Z_Zig_Zag.ToString()) )
				{
					if((transformer.ConnectionOutput.Value.ToString()==PowerTransformerConnectionOutput.Delta.ToString()))
					{
						throw new System.NotSupportedException(ElectricalCalculationExceptionResources.GetString("Calculation.ShortCircuit.Data.Error.ConnectionModeForbiden",(transformer.ConnectionInput.Value + transformer.ConnectionOutput.Value)));
					}
				}
				// HOMOPOLAR IMPEDANCE IS MEDIUM  TO HIGH
				if((transformer.ConnectionInput.Value.ToString()==PowerTransformerConnectionInput.Y_Zig_Zag.ToString()) || (transformer.ConnectionInput.Value.ToString()==PowerTransformerConnectionInput.Z_Zig_Zag.ToString()) )
				{
					// The reactance is raised to four times X1 and the resistance stays at R1. For
					// example, X1 = 0.01 ohm gives Im = 0.04 ohm.
					if((transformer.ConnectionOutput.Value.ToString()==PowerTransformerConnectionOutput.Wye.ToString()) || (transformer.ConnectionOutput.Value.ToString()==PowerTransformerConnectionOutput.Zig_Zag_Wye.ToString()) )
					{
						transformerImpedance.Re= transformer.R1.Value  ;
						transformerImpedance.Im= transformer.X1.Value * 4;	
					}
				}

				// HOMOPOLAR IMPEDANCE IS VERY LOW  TO 80 PERCENT OF DIRECT IMPEDANCE
				if((transformer.ConnectionInput.Value.ToString()==PowerTransformerConnectionInput.Y_Zig_Zag.ToString()) || (transformer.ConnectionInput.Value.ToString()==PowerTransformerConnectionInput.Z_Zig_Zag.ToString()) )
				{
					// Both parts are scaled to 0.8 of R1 and X1. For example, R1 = 0.005 ohm and
					// X1 = 0.02 ohm give 0.004 and 0.016 ohm.
					if((transformer.ConnectionOutput.Value.ToString()==PowerTransformerConnectionOutput.Double_Delta.ToString()) || (transformer.ConnectionOutput.Value.ToString()==PowerTransformerConnectionOutput.Autotransformer.ToString()) )
					{
						//Hom = 0.8 *Zd
						transformerImpedance.Re= transformer.R1.Value *0.8;
						transformerImpedance.Im= transformer.X1.Value *0.8;	
					}
				}
				
			}
			// The three zig-zag input checks test different output connections, so at most one of
			// them applies to a given transformer.
			return transformerImpedance;
		}
		
		

	}
}
