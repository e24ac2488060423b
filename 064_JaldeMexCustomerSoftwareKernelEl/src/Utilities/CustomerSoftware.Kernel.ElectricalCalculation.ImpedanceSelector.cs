#region "Imports"

using System;
using System.Text;


using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Exceptions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.Logging;

#endregion

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities
{
    /// <summary>
    /// Base for each equipment type's short-circuit impedance. Subclasses supply only the
    /// transformer model; every other component is resolved here from its own data and solution.
    /// </summary>
    public abstract class ImpedanceSelector
    {

        #region Fields

        //default value of Frequency
        public const int FrequencyReference = 50;

        #endregion

        #region Methods

        //abstract methodes
        protected abstract Complex GetTransformerImpedance(PowerTransformer transformer, ElectricalDistribution distribution, ShortCircuitFaultType faultType, ShortCircuitFaultMode faultMode);


        /// <summary>
        /// Returns the impedance of one network component for the given fault. Each type test below
        /// overwrites the previous result, so for a component matching several tests the last one
        /// wins; one that matches none returns the default Complex. The component must be a
        /// NetworkItem or the first cast throws.
        /// </summary>
        public Complex ComponentImpedance(ElectricalNetworkComponent component, ShortCircuitFaultType faultType, ShortCircuitFaultMode faultMode, bool upstreamCircuit, bool isReturnLoop, IBreakProtectionTypeOf protectionTypeOf, bool isTerminalCircuit)
        {
            //distribution
            ElectricalDistribution distribution = component.OwnerElectricalNetwork.ElectricalDistributionSolutionItem;

            Complex impedance = new Complex();
            impedance = default(Complex);

            //Cast component
            NetCable NetworkComponentAsNetCable = component as NetCable;
            BtsSolution btsSolution = null;

            if (component as NetBts != null)
            {
                btsSolution = (component as NetBts).CurrentSolution;
            }

            Bts ecomponentAsBts = component.ElectricalComponent as Bts;

            //Electrical calculation of component impedance

            if (NetworkComponentAsNetCable != null || ecomponentAsBts != null)
            {
                // Cables and Bts share the protection defaults below because the caller gives no
                // delay for them.
                Logger.WriteWarnLogEntry("Component is a Cable or a Bts");
                //isProtectionDelayed and protectionDelay are not defined in the calculation algorithm for cables and Bts.
                //They take the following default values for cables and Bts :
                bool isProtectionDelayed = false;
                // Only reaches the theta rules through the delay comparisons, which are skipped
                // while isProtectionDelayed is false.
                double protectionDelay = 10;

                if (NetworkComponentAsNetCable != null)
                {
                    impedance = CableImpedance(NetworkComponentAsNetCable.ElectricalComponent, NetworkComponentAsNetCable.CurrentSolution,
                                                distribution, faultType, faultMode, protectionTypeOf, isProtectionDelayed, isTerminalCircuit, protectionDelay, upstreamCircuit, isReturnLoop);
                }

                // Checked after the cable, so a Bts result replaces a cable result. The length of
                // 0 only matters when the Bts uses Fixed feeder distribution, where it multiplies
                // the impedance.
                if (ecomponentAsBts != null)
                {
                    impedance = BtsImpedance(ecomponentAsBts, distribution, faultType, faultMode, protectionTypeOf, isProtectionDelayed, isTerminalCircuit, protectionDelay, upstreamCircuit, isReturnLoop,
                                                        btsSolution, 0);
                }
            }


            //operation for HVNetwork transformer
            HVNetworkFeeder hvNetworkFeeder = component.ElectricalComponent as HVNetworkFeeder;
            if (hvNetworkFeeder != null)
            {
                Logger.WriteWarnLogEntry("Component is a HVNetworkFeeder");
                impedance = HVNetworkFeedImpedance(hvNetworkFeeder, faultMode);
            }

            //operation for LVNetwork
            LVNetworkFeeder lvNetworkFeeder = component.ElectricalComponent as LVNetworkFeeder;
            if (lvNetworkFeeder != null)
            {
                Logger.WriteWarnLogEntry("Component is a LVNetworkwFeeder");
                impedance = LVNetworkFeedImpedance(lvNetworkFeeder, faultType, isReturnLoop);
            }

            //operation for Transformer
            PowerTransformer TransformerComponent = component.ElectricalComponent as PowerTransformer;
            if (TransformerComponent != null)
            {
                Logger.WriteWarnLogEntry("Component is a PowerTransformer");
                impedance = TransformerImpedance(TransformerComponent, distribution, faultType, faultMode);
            }

            //operation for generator
            SynchronousGenerator generatorComponent = component.ElectricalComponent as SynchronousGenerator;
            if (generatorComponent != null)
            {
                Logger.WriteWarnLogEntry("Component is a SynchronousGenerator");
                impedance = GeneratorImpedance(generatorComponent, faultType, faultMode);
            }




            Ups upsComponent = component.ElectricalComponent as Ups;
            // The UPS is skipped when no solution is chosen, and the impedance from any earlier
            // branch is kept.
            if (upsComponent != null && component.CurrentSolution != null)
            {
                // Redundant units count too, so they lower the impedance as parallel units. With
                // NbUps 2 and 1 for redundancy, nbUnit is 3.
                int nbUnit = ((JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.UpsSolution)component.CurrentSolution).NbUps +
                             ((JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.UpsSolution)component.CurrentSolution).NbUpsForRedundancy;
                Logger.WriteWarnLogEntry("Component is an UPS ");
                impedance = UpsImpedance(upsComponent, faultType, nbUnit);
            }

            Logger.WriteWarnLogEntry("Impedance found : " + impedance.ToString());
            return impedance;
        }


        /// <summary>
        /// Cable impedance for one conductor path. If isReturnLoop is true, it returns the neutral
        /// for Iphi and the PE for any other fault. If false, it returns the phase conductor. If
        /// the needed conductor result is null, the zero default is returned. cableSolution must
        /// not be null, because it is used without a check.
        /// </summary>
        public virtual Complex CableImpedance(Cable cable, CableSolution cableSolution, ElectricalDistribution distribution, ShortCircuitFaultType faultType, ShortCircuitFaultMode faultMode,
                                                  IBreakProtectionTypeOf protectionType, bool isProtectionDelayed, bool isTerminalCircuit, double protectionDelay, bool upstreamCircuit, bool isReturnLoop)
        {

            if (cable == null)
            {
                throw new ArgumentNullException("cable");
            }

            Complex impedance = new Complex();
            impedance = default(Complex);

            ThetaStructure theta = new ThetaStructure();

            CalculationNormativeElements calculationNormativeElements = ElectricalResourcesResources.Instance.ElectricalRessourcesFactory.CalculationNormativeElements;

            //set the good Phase and PE only the Theta for the cable
            theta = SelectCableTheta(faultType, faultMode, protectionType
                                                                , isProtectionDelayed, protectionDelay, upstreamCircuit
                                                                , isTerminalCircuit, cable, cableSolution.IsHalfPE);

            //read normative element table for PE
            CableInsulation insulation = new CableInsulation();
            // Throws if the stored insulation text is not an exact CableInsulation member name.
            insulation = (CableInsulation)Enum.Parse(insulation.GetType(), cable.Insulation.Value);

            // Looked up by total section across parallel conductors, in mm² as the table holds them
            // (the solution's sections are in m²). Two 95 mm² PE conductors are read as 190.
            theta.PETheta = calculationNormativeElements.ReadTheta(theta.PEThetaName, cableSolution.PEOrPENCsa * 1e6 * cableSolution.PEOrPENConductorNumber, insulation);

            //read normative element table for Phase
            theta.PhaseTheta = calculationNormativeElements.ReadTheta(theta.PhaseThetaName, cableSolution.PhaseCsa * 1e6 * cableSolution.PhaseConductorNumber, insulation);

            //the method use to calculate the imedance depend on if we have to return (N and PE) or not (Phase)
            if (isReturnLoop)
            {
                if (faultType == ShortCircuitFaultType.Iphi)
                {
                    //get the good couple of impedance for neutral
                    ConductorResult neutralConductorResult = cableSolution.NeutralOrPENConductorResult;
                    if (neutralConductorResult != null)
                    {
                        // Theta is truncated to an int for the resistance lookup.
                        impedance.Re = neutralConductorResult.GetResistance((int)theta.NeutralTheta);
                        // Reactance is scaled from the 50 Hz reference. The cast to double keeps
                        // the ratio fractional: 60 Hz gives 1.2, where integer division would give
                        // 1.
                        impedance.Im = neutralConductorResult.GetReactance((double)distribution.Frequency.Value / FrequencyReference);
                    }
                }
                else
                {
                    //get the good couple of impedance for PE
                    ConductorResult peConductorResult = cableSolution.PEOrPENConductorResult;
                    if (peConductorResult != null)
                    {
                        impedance.Re = peConductorResult.GetResistance((int)theta.PETheta);
                        impedance.Im = peConductorResult.GetReactance((double)distribution.Frequency.Value / FrequencyReference);
                    }
                }
            }
            else
            {
                //case of Phase
                if (cableSolution.PhaseConductorResult != null)
                {
                    impedance.Re = cableSolution.PhaseConductorResult.GetResistance((int)theta.PhaseTheta);
                    impedance.Im = cableSolution.PhaseConductorResult.GetReactance((double)distribution.Frequency.Value / FrequencyReference);
                }
            }

            return impedance;
        }

        /// <summary>
        /// Picks the conductor temperature names for phase and PE from the fault type and mode, the
        /// protection behaviour and the circuit position. The names are resolved to values later by
        /// the caller. If the mode matches none of the branches, the names are left at their
        /// default.
        /// </summary>
        public static ThetaStructure SelectCableTheta(ShortCircuitFaultType faultType, ShortCircuitFaultMode faultMode, IBreakProtectionTypeOf protectionType
                                                                        , bool isProtectionDelayed, double protectionDelay, bool upstreamCircuit
                                                                        , bool isTerminalCircuit, Cable cable, bool isHalfPe)
        {
            //isPeIncluded
            bool isPeIncluded = true;

            //isPeIncluded 
            if (cable.Polarity.Value.ToString() == PolarityEnumeration.DmDNP.ToString())
            {
                // The DmDNP polarity is treated as having no PE, which changes the maximum
                // breaking delay read below.
                isPeIncluded = false;
            }

            //MaxProtectionDelay
            CalculationNormativeElements calculationNormativeElements = ElectricalResourcesFactory.Instance.CalculationNormativeElements;
            SystemEarthingArrangementEnumeration earthingArrangement = new SystemEarthingArrangementEnumeration();
            earthingArrangement = (SystemEarthingArrangementEnumeration)Enum.Parse(earthingArrangement.GetType(), cable.SystemEarthingArrangement.Value);
            // The table is keyed by the phase-to-neutral voltage. A Vr of 400 gives 400 / √3 ≈
            // 230.9.
            double maxProtectionDelay = calculationNormativeElements.ReadBreakingDelay(earthingArrangement,
                                                                    (cable.Vr.Value) / Math.Sqrt(3.0), isPeIncluded);

            //isPeReduced
            bool isPeReduced = isHalfPe;
            bool isPeIncludedInFault = true;

            // A PE at half the phase section is excluded from the fault path unless the earthing
            // arrangement is TNS. This sends SetThetaNameForIf into its separate phase/PE branch.
            if (cable.PEConductorType.Value == CablePEConductorType.HalfCSAOfPhaseWithMaximum16.ToString() || cable.PEConductorType.Value == CablePEConductorType.HalfCSAOfPhaseWithMaximum25.ToString())
            {
                if (cable.SystemEarthingArrangement.Value != SystemEarthingArrangementEnumeration.TNS.ToString())
                {
                    isPeIncludedInFault = false;
                }
            }

            ThetaStructure theta = new ThetaStructure();

            switch (faultType)
            {
                //three - phase fault
                case ShortCircuitFaultType.IkPhPh:
                    //phase
                    if (faultMode == ShortCircuitFaultMode.Bolted)
                    {
                        theta.PhaseThetaName = ShortCircuitCableTheta.ThetaOne;
                    }
                    if (faultMode == ShortCircuitFaultMode.Impedant)
                    {
                        // A three-phase impedant fault is not computed for cables.
                        throw new NotSupportedException(ElectricalCalculationExceptionResources.GetString("Calculation.ShortCircuit.Data.Error.ComputationNotSupported"));
                    }

                    //PE
                    theta.PEThetaName = theta.PhaseThetaName;
                    break;

                //line to line fault
                case ShortCircuitFaultType.IphiPhi:
                // Line-to-line and phase-to-neutral faults share the same phase temperature rules.
                case ShortCircuitFaultType.Iphi:

                    //phase
                    if (faultMode == ShortCircuitFaultMode.Bolted)
                    {
                        theta.PhaseThetaName = ShortCircuitCableTheta.ThetaOne;
                    }
                    if (faultMode == ShortCircuitFaultMode.Impedant)
                    {
                        // Upstream circuits and inverse-time protections keep ThetaZero. Any other
                        // protection on a downstream circuit uses ThetaTwo.
                        if (upstreamCircuit)
                        {
                            theta.PhaseThetaName = ShortCircuitCableTheta.ThetaZero;
                        }
                        else if (protectionType == IBreakProtectionTypeOf.InverseTime || protectionType == IBreakProtectionTypeOf.LongInverseTime)
                        {
                            theta.PhaseThetaName = ShortCircuitCableTheta.ThetaZero;
                        }
                        else
                        {
                            theta.PhaseThetaName = ShortCircuitCableTheta.ThetaTwo;
                        }
                    }

                    //PE
                    theta.PEThetaName = theta.PhaseThetaName;

                    break;

                //min isolation fault
                case ShortCircuitFaultType.IkPe:
                    if (faultMode == ShortCircuitFaultMode.Bolted)
                    {
                        // A bolted minimum insulation fault is not computed. Only the impedant
                        // mode reaches the rules below.
                        throw new NotSupportedException(ElectricalCalculationExceptionResources.GetString("Calculation.ShortCircuit.Data.Error.ComputationNotSupported"));
                    }
                    // isPeIncludedInFault, not the polarity flag, is what goes in as isPeIncluded.
                    theta = SetThetaNameForIf(isPeIncludedInFault, protectionType, upstreamCircuit, isTerminalCircuit, isPeReduced, maxProtectionDelay, isProtectionDelayed, protectionDelay);
                    break;

                //isolation fault
                case ShortCircuitFaultType.IkN:
                    theta = SetThetaNameForIf(isPeIncludedInFault, protectionType, upstreamCircuit, isTerminalCircuit, isPeReduced, maxProtectionDelay, isProtectionDelayed, protectionDelay);
                    break;
            }
            return theta;
        }

        /// <summary>
        /// Temperature rules for insulation faults. When the PE is part of the fault, phase and PE
        /// get the same theta. Otherwise they are chosen separately, and the PE can be hotter, up
        /// to ThetaThree.
        /// </summary>
        private static ThetaStructure SetThetaNameForIf(bool isPeIncluded, IBreakProtectionTypeOf protectionType, bool upstreamCircuit
                                                                        , bool isTerminalCircuit, bool isPeReduced, double maxProtectionDelay
                                                                        , bool isProtectionDelayed, double protectionDelay)
        {
            ThetaStructure theta = new ThetaStructure();

            if (isPeIncluded)
            {
                if (upstreamCircuit)
                {
                    //the td is not used
                    theta.PhaseThetaName = ShortCircuitCableTheta.ThetaZero;
                }
                else if (isTerminalCircuit)     //final
                {
                    // Here inverse-time and long-inverse-time protections are treated as one
                    // group. Every other type falls in the first branch.
                    if (!(protectionType == IBreakProtectionTypeOf.InverseTime || protectionType == IBreakProtectionTypeOf.LongInverseTime))     //not Od
                    {
                        if (isPeReduced)
                        {
                            theta.PhaseThetaName = ShortCircuitCableTheta.ThetaTwo;
                        }
                        else if (!isProtectionDelayed)
                        {
                            theta.PhaseThetaName = ShortCircuitCableTheta.ThetaTwo;
                        }
                        else if (protectionDelay <= maxProtectionDelay)
                        {
                            theta.PhaseThetaName = ShortCircuitCableTheta.ThetaZero;
                        }
                        else
                        {
                            theta.PhaseThetaName = ShortCircuitCableTheta.ThetaTwo;
                        }
                    }
                    else      //Od
                    {
                        // A reduced PE with an instant trip or a delay over the maximum uses
                        // ThetaTwo. Only a delay within the maximum keeps ThetaZero.
                        if (isPeReduced)
                        {
                            if (isProtectionDelayed && protectionDelay <= maxProtectionDelay)
                            {
                                theta.PhaseThetaName = ShortCircuitCableTheta.ThetaZero;
                            }
                            else if (isProtectionDelayed && protectionDelay > maxProtectionDelay)
                            {
                                theta.PhaseThetaName = ShortCircuitCableTheta.ThetaTwo;
                            }
                            //immediately
                            else
                            {
                                theta.PhaseThetaName = ShortCircuitCableTheta.ThetaTwo;
                            }
                        }
                        else
                        {
                            theta.PhaseThetaName = ShortCircuitCableTheta.ThetaZero;
                        }
                    }
                }
                else    //!TN-S and !Cs
                {
                    // For circuits that are neither upstream nor terminal, a delayed inverse-time
                    // protection is taken hot (ThetaTwo).
                    if (!(protectionType == IBreakProtectionTypeOf.InverseTime || protectionType == IBreakProtectionTypeOf.LongInverseTime))     //not Id
                    {
                        theta.PhaseThetaName = ShortCircuitCableTheta.ThetaTwo;
                    }
                    else    //Id
                    {
                        if (isProtectionDelayed)
                        {
                            theta.PhaseThetaName = ShortCircuitCableTheta.ThetaTwo;
                        }
                        else
                        {
                            theta.PhaseThetaName = ShortCircuitCableTheta.ThetaZero;
                        }
                    }
                }
                //PE
                theta.PEThetaName = theta.PhaseThetaName;
            }
            else
            {
                if (upstreamCircuit)
                {
                    theta.PhaseThetaName = ShortCircuitCableTheta.ThetaZero;
                    theta.PEThetaName = ShortCircuitCableTheta.ThetaZero;
                }
                else if (isTerminalCircuit)     //is a Cs circuit
                {
                    // The phase stays at ThetaZero here. Only the PE section and delay decide the
                    // PE temperature.
                    if (!(protectionType == IBreakProtectionTypeOf.InverseTime || protectionType == IBreakProtectionTypeOf.LongInverseTime))     //: not Od
                    {
                        theta.PhaseThetaName = ShortCircuitCableTheta.ThetaZero;
                        if (isPeReduced)
                        {
                            theta.PEThetaName = ShortCircuitCableTheta.ThetaTwo;
                        }
                        else
                        {
                            theta.PEThetaName = ShortCircuitCableTheta.ThetaZero;
                        }
                    }
                    else    //Od
                    {
                        theta.PhaseThetaName = ShortCircuitCableTheta.ThetaZero;
                        if (isPeReduced)
                        {
                            if (isProtectionDelayed && protectionDelay <= maxProtectionDelay)
                            {
                                theta.PEThetaName = ShortCircuitCableTheta.ThetaZero;
                            }
                            else if (isProtectionDelayed && protectionDelay > maxProtectionDelay)
                            {
                                theta.PEThetaName = ShortCircuitCableTheta.ThetaTwo;
                            }
                            //immediatly
                            else
                            {
                                theta.PEThetaName = ShortCircuitCableTheta.ThetaTwo;
                            }
                        }
                        else
                        {
                            theta.PEThetaName = ShortCircuitCableTheta.ThetaZero;
                        }
                    }
                }
                else    //!Cs
                {
                    // Non-terminal downstream circuits with other protections are the only case
                    // that uses ThetaThree, and only for the PE.
                    if (!(protectionType == IBreakProtectionTypeOf.InverseTime || protectionType == IBreakProtectionTypeOf.LongInverseTime))     //not Id
                    {
                        theta.PhaseThetaName = ShortCircuitCableTheta.ThetaTwo;
                        theta.PEThetaName = ShortCircuitCableTheta.ThetaThree;
                    }
                    else
                    {
                        theta.PhaseThetaName = ShortCircuitCableTheta.ThetaZero;
                        theta.PEThetaName = ShortCircuitCableTheta.ThetaZero;
                    }
                }
            }
            return theta;
        }

        /// <summary>
        /// Busbar trunking impedance. The tabulated per-length values are selected by fault and
        /// loop, multiplied by a length, then the reactance is scaled to the network frequency.
        /// btsSolution must not be null for any fault type handled below.
        /// </summary>
        public virtual Complex BtsImpedance(Bts bts, ElectricalDistribution distribution, ShortCircuitFaultType faultType, ShortCircuitFaultMode faultMode
                                                    , IBreakProtectionTypeOf protectionType, bool isProtectionDelayed, bool isTerminalCircuit, double protectionDelay, bool upstreamCircuit, bool isReturnLoop, BtsSolution btsSolution, double length)
        {
            Complex impedance = new Complex();
            impedance = default(Complex);

            //withPe
            bool withPE = false;
            // withPE is true only for TNC. The return path then uses the PEN columns; otherwise it
            // uses N for Iphi and PE for insulation faults.
            if (bts.SystemEarthingArrangement.Value.ToString() == SystemEarthingArrangementEnumeration.TNC.ToString())
            {
                withPE = true;
            }

            //isPeIncluded 
            bool isPeIncluded = true;
            if (bts.Polarity.Value.ToString() == PolarityEnumeration.DmDNP.ToString())
            {
                isPeIncluded = false;
            }

            //MaxProtectionDelay
            CalculationNormativeElements calculationNormativeElements = ElectricalResourcesFactory.Instance.CalculationNormativeElements;
            SystemEarthingArrangementEnumeration earthingArrangement = new SystemEarthingArrangementEnumeration();
            earthingArrangement = (SystemEarthingArrangementEnumeration)Enum.Parse(earthingArrangement.GetType(), bts.SystemEarthingArrangement.Value);
            double maxProtectionDelay = calculationNormativeElements.ReadBreakingDelay(earthingArrangement,
                                                                        ((double)bts.Vr.Value) / Math.Sqrt(3.0), isPeIncluded);

            // Rb0, Rb1 and Rb2 hold resistances at increasing conductor temperatures, chosen by
            // the same kind of rules as the cable thetas.
            switch (faultType)
            {
                //three - phase fault
                case ShortCircuitFaultType.IkPhPh:
                    //phase
                    if (faultMode == ShortCircuitFaultMode.Impedant)
                    {
                        // The impedant three-phase fault is not computed for Bts.
                        throw new NotSupportedException(ElectricalCalculationExceptionResources.GetString("Calculation.ShortCircuit.Data.Error.ComputationNotSupported"));
                    }
                    if (faultMode == ShortCircuitFaultMode.Bolted)
                    {
                        impedance.Re = btsSolution.Impedances.Rb0Ph;
                        impedance.Im = btsSolution.Impedances.XbPh;
                    }
                    break;


                //line to line fault
                case ShortCircuitFaultType.IphiPhi:

                    impedance.Im = btsSolution.Impedances.XbPh;
                    //phase
                    if (faultMode == ShortCircuitFaultMode.Bolted)
                    {
                        impedance.Re = btsSolution.Impedances.Rb0Ph;
                    }
                    if (faultMode == ShortCircuitFaultMode.Impedant)
                    {
                        if (upstreamCircuit)
                        {
                            impedance.Re = btsSolution.Impedances.Rb1Ph;
                        }
                        else if (protectionType == IBreakProtectionTypeOf.InverseTime || protectionType == IBreakProtectionTypeOf.LongInverseTime)
                        {
                            impedance.Re = btsSolution.Impedances.Rb1Ph;
                        }
                        else
                        {
                            // Rb2PhPh is a phase-to-phase loop value, so it is halved to get one
                            // phase. A loop value of 0.8 gives 0.4.
                            impedance.Re = (btsSolution.Impedances.Rb2PhPh) * 0.5;
                        }
                        impedance.Im = btsSolution.Impedances.XbPh;
                    }
                    break;

                // For the return loop, each value is the loop minus the phase value, which leaves
                // only the return conductor's share. With Rb0PhN 3.0 and Rb0Ph 1.0, the return
                // resistance is 2.0.
                case ShortCircuitFaultType.Iphi:
                    //follow the neutral
                    if (isReturnLoop)
                    {
                        //impedance with the neutral
                        if (withPE)
                        {
                            impedance.Im = btsSolution.Impedances.XbPhPEN - btsSolution.Impedances.XbPh;
                        }
                        else
                        {
                            impedance.Im = btsSolution.Impedances.XbPhN - btsSolution.Impedances.XbPh;
                        }

                        //phase
                        if (faultMode == ShortCircuitFaultMode.Bolted)
                        {
                            if (withPE)
                            {
                                impedance.Re = btsSolution.Impedances.Rb0PhPEN - btsSolution.Impedances.Rb0Ph;
                            }
                            else
                            {
                                impedance.Re = btsSolution.Impedances.Rb0PhN - btsSolution.Impedances.Rb0Ph;
                            }
                        }
                        if (faultMode == ShortCircuitFaultMode.Impedant)
                        {
                            if (upstreamCircuit)
                            {
                                if (withPE)
                                {
                                    impedance.Re = btsSolution.Impedances.Rb1PhPEN - btsSolution.Impedances.Rb1Ph;
                                }
                                else
                                {
                                    impedance.Re = btsSolution.Impedances.Rb1PhN - btsSolution.Impedances.Rb1Ph;
                                }
                            }
                            else if (protectionType == IBreakProtectionTypeOf.InverseTime || protectionType == IBreakProtectionTypeOf.LongInverseTime)
                            {
                                if (withPE)
                                {
                                    impedance.Re = btsSolution.Impedances.Rb1PhPEN - btsSolution.Impedances.Rb1Ph;
                                }
                                else
                                {
                                    impedance.Re = btsSolution.Impedances.Rb1PhN - btsSolution.Impedances.Rb1Ph;
                                }
                            }
                            else
                            {
                                if (withPE)
                                {
                                    // The hot loop value has half the phase-to-phase value
                                    // removed, to match the halving used on the phase side.
                                    impedance.Re = btsSolution.Impedances.Rb2PhPEN - (btsSolution.Impedances.Rb2PhPh * 0.5);
                                }
                                else
                                {
                                    impedance.Re = btsSolution.Impedances.Rb2PhN - (btsSolution.Impedances.Rb2PhPh * 0.5);
                                }
                            }
                        }
                    }
                    //not follow the neutral
                    else
                    {
                        impedance.Im = btsSolution.Impedances.XbPh;
                        //phase 
                        if (faultMode == ShortCircuitFaultMode.Bolted)
                        {
                            impedance.Re = btsSolution.Impedances.Rb0Ph;
                        }
                        if (faultMode == ShortCircuitFaultMode.Impedant)
                        {
                            if (upstreamCircuit)
                            {
                                impedance.Re = btsSolution.Impedances.Rb1Ph;
                            }
                            else if (protectionType == IBreakProtectionTypeOf.InverseTime || protectionType == IBreakProtectionTypeOf.LongInverseTime)
                            {
                                impedance.Re = btsSolution.Impedances.Rb1Ph;
                            }
                            else
                            {
                                impedance.Re = (btsSolution.Impedances.Rb2PhPh) * 0.5;
                            }
                        }
                    }
                    break;

                //min isolation fault
                case ShortCircuitFaultType.IkPe:
                //isolation fault
                case ShortCircuitFaultType.IkN:
                    //follow the neutral
                    if (isReturnLoop)
                    {
                        //impedance with the neutral
                        if (withPE)
                        {
                            impedance.Im = btsSolution.Impedances.XbPhPEN - btsSolution.Impedances.XbPh;
                        }
                        else
                        {
                            impedance.Im = btsSolution.Impedances.XbPhPE - btsSolution.Impedances.XbPh;
                        }

                        //phase 
                        if (upstreamCircuit)
                        {
                            if (withPE)
                            {
                                impedance.Re = btsSolution.Impedances.Rb1PhPEN - btsSolution.Impedances.Rb1Ph;
                            }
                            else
                            {
                                impedance.Re = btsSolution.Impedances.Rb1PhPE - btsSolution.Impedances.Rb1Ph;
                            }
                        }
                        else if (isTerminalCircuit)
                        {
                            if (protectionType == IBreakProtectionTypeOf.InverseTime || protectionType == IBreakProtectionTypeOf.LongInverseTime)
                            {
                                if (withPE)
                                {
                                    impedance.Re = btsSolution.Impedances.Rb1PhPEN - btsSolution.Impedances.Rb1Ph;
                                }
                                else
                                {
                                    impedance.Re = btsSolution.Impedances.Rb1PhPE - btsSolution.Impedances.Rb1Ph;
                                }
                            }
                            else if (isProtectionDelayed && protectionDelay <= maxProtectionDelay)
                            {
                                if (withPE)
                                {
                                    impedance.Re = btsSolution.Impedances.Rb1PhPEN - btsSolution.Impedances.Rb1Ph;
                                }
                                else
                                {
                                    impedance.Re = btsSolution.Impedances.Rb1PhPE - btsSolution.Impedances.Rb1Ph;
                                }
                            }
                            else
                            {
                                if (withPE)
                                {
                                    impedance.Re = btsSolution.Impedances.Rb2PhPEN - (btsSolution.Impedances.Rb2PhPh * 0.5);
                                }
                                else
                                {
                                    impedance.Re = btsSolution.Impedances.Rb2PhPE - (btsSolution.Impedances.Rb2PhPh * 0.5);
                                }
                            }
                        }
                        else if (protectionType == IBreakProtectionTypeOf.InverseTime || protectionType == IBreakProtectionTypeOf.LongInverseTime)
                        {
                            // Off terminal circuits, inverse-time protection uses Rb2 when delayed
                            // and Rb1 when instant, whatever the delay value.
                            if (isProtectionDelayed)
                            {
                                if (withPE)
                                {
                                    impedance.Re = btsSolution.Impedances.Rb2PhPEN - (btsSolution.Impedances.Rb2PhPh * 0.5);
                                }
                                else
                                {
                                    impedance.Re = btsSolution.Impedances.Rb2PhPE - (btsSolution.Impedances.Rb2PhPh * 0.5);
                                }
                            }
                            else
                            {
                                if (withPE)
                                {
                                    impedance.Re = btsSolution.Impedances.Rb1PhPEN - btsSolution.Impedances.Rb1Ph;
                                }
                                else
                                {
                                    impedance.Re = btsSolution.Impedances.Rb1PhPE - btsSolution.Impedances.Rb1Ph;
                                }
                            }
                        }
                        else
                        {
                            if (withPE)
                            {
                                impedance.Re = btsSolution.Impedances.Rb2PhPEN - (btsSolution.Impedances.Rb2PhPh * 0.5);
                            }
                            else
                            {
                                impedance.Re = btsSolution.Impedances.Rb2PhPE - (btsSolution.Impedances.Rb2PhPh * 0.5);
                            }
                        }
                    }
                    //not follow the neutral
                    else
                    {
                        impedance.Im = btsSolution.Impedances.XbPh;
                        if (upstreamCircuit)
                        {
                            impedance.Re = btsSolution.Impedances.Rb1Ph;
                        }
                        else if (isTerminalCircuit)
                        {
                            if (protectionType == IBreakProtectionTypeOf.InverseTime || protectionType == IBreakProtectionTypeOf.LongInverseTime)
                            {
                                impedance.Re = btsSolution.Impedances.Rb1Ph;
                            }
                            else if (isProtectionDelayed && protectionDelay <= maxProtectionDelay)
                            {
                                impedance.Re = btsSolution.Impedances.Rb1Ph;
                            }
                            else
                            {
                                impedance.Re = (btsSolution.Impedances.Rb2PhPh) * 0.5;
                            }
                        }
                        else if (protectionType == IBreakProtectionTypeOf.InverseTime || protectionType == IBreakProtectionTypeOf.LongInverseTime)
                        {
                            if (isProtectionDelayed)
                            {
                                impedance.Re = (btsSolution.Impedances.Rb2PhPh) * 0.5;
                            }
                            else
                            {
                                impedance.Re = btsSolution.Impedances.Rb1Ph;
                            }
                        }
                        else
                        {
                            impedance.Re = (btsSolution.Impedances.Rb2PhPh) * 0.5;

                        }
                    }
                    break;
            }

            //calculate the impedance depend on the repartition
            if (bts.FeedersDistribution.Value == FeedersDistributionType.Fixed.ToString())
            {
                impedance.Im = impedance.Im * length;
                impedance.Re = impedance.Re * length;
            }
            else
            {
                impedance.Im = impedance.Im * (double)bts.Length.Value;
                impedance.Re = impedance.Re * (double)bts.Length.Value;
            }

            //the reactance to the good frequency
            impedance.Im = impedance.Im * ((double)distribution.Frequency.Value / FrequencyReference);

            return impedance;
        }

        /// <summary>
        /// Checks which fault type and mode pairs are allowed, then hands the rest to the
        /// subclass's transformer model. A fault type not listed keeps the zero default.
        /// </summary>
        public Complex TransformerImpedance(PowerTransformer transformer, ElectricalDistribution distribution, ShortCircuitFaultType faultType, ShortCircuitFaultMode faultMode)
        {
            Complex impedance = new Complex();
            impedance = default(Complex);

            //operation depend of the type
            switch (faultType)
            {
                //operation for three phase fault
                case ShortCircuitFaultType.IkPhPh:
                    if (faultMode == ShortCircuitFaultMode.Bolted)
                    {
                        impedance = GetTransformerImpedance(transformer, distribution, faultType, faultMode);
                    }
                    if (faultMode == ShortCircuitFaultMode.Impedant)
                    {
                        // Same rule as for cables and Bts: an impedant three-phase fault throws.
                        throw new NotSupportedException(ElectricalCalculationExceptionResources.GetString("Calculation.ShortCircuit.Data.Error.ComputationNotSupported"));
                    }
                    break;

                //operation for line to line fault
                case ShortCircuitFaultType.IphiPhi:
                    impedance = GetTransformerImpedance(transformer, distribution, faultType, faultMode);
                    break;

                //operation for phase to neutral fault
                case ShortCircuitFaultType.Iphi:

                    impedance = GetTransformerImpedance(transformer, distribution, faultType, faultMode);
                    break;

                //operation for min isolation fault
                case ShortCircuitFaultType.IkPe:
                    if (faultMode == ShortCircuitFaultMode.Bolted)
                    {
                        // A bolted minimum insulation fault throws, matching the cable rule.
                        throw new NotSupportedException(ElectricalCalculationExceptionResources.GetString("Calculation.ShortCircuit.Data.Error.ComputationNotSupported"));
                    }
                    if (faultMode == ShortCircuitFaultMode.Impedant)
                    {
                        impedance = GetTransformerImpedance(transformer, distribution, faultType, faultMode);
                    }
                    break;

                //operation for isolation fault
                case ShortCircuitFaultType.IkN:
                    impedance = GetTransformerImpedance(transformer, distribution, faultType, faultMode);
                    break;
            }
            return impedance;
        }

        /// <summary>
        /// Bolted faults use the minimum upstream impedances, giving the highest current. Impedant
        /// faults use the maximum impedances, giving the lowest. Other modes return zero.
        /// </summary>
        public static Complex HVNetworkFeedImpedance(HVNetworkFeeder hvNetworkFeeder, ShortCircuitFaultMode faultMode)
        {
            Complex impedance = new Complex();
            impedance = default(Complex);

            switch (faultMode)
            {
                case ShortCircuitFaultMode.Bolted:
                    impedance = new Complex(hvNetworkFeeder.R1MinFromHV, hvNetworkFeeder.X1MinFromHV);
                    break;
                case ShortCircuitFaultMode.Impedant:
                    impedance = new Complex(hvNetworkFeeder.R1MaxFromHV, hvNetworkFeeder.X1MaxFromHV);
                    break;
            }
            return impedance;
        }

        /// <summary>
        /// Returns the phase impedance unless a return loop is asked for, in which case the neutral
        /// or PE values are used. Iphi always returns along the neutral.
        /// </summary>
        public static Complex LVNetworkFeedImpedance(LVNetworkFeeder lvNetworkFeeder, ShortCircuitFaultType faultType, bool isReturnLoop)
        {
            Complex impedance = new Complex();
            impedance = default(Complex);

            switch (faultType)
            {
                case ShortCircuitFaultType.IkPhPh:
                case ShortCircuitFaultType.IphiPhi:
                    impedance.Re = (double)lvNetworkFeeder.RPh.Value;
                    impedance.Im = (double)lvNetworkFeeder.XPh.Value;
                    break;
                case ShortCircuitFaultType.IkPe:
                case ShortCircuitFaultType.IkN:
                    if (!isReturnLoop)
                    {
                        impedance.Re = (double)lvNetworkFeeder.RPh.Value;
                        impedance.Im = (double)lvNetworkFeeder.XPh.Value;
                    }
                    else
                    {
                        //test if the neutral is connected so impedancetype is combine
                        if (lvNetworkFeeder.SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TNC.ToString()
                             && lvNetworkFeeder.IsEquipotentialBonding.Value)
                        {
                            impedance.Re = 0;
                            impedance.Im = 0;
                        }
                        //test if not connected and the earthing arrangement is TnS
                        else if (lvNetworkFeeder.SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TNS.ToString()
                                && !lvNetworkFeeder.IsEquipotentialBonding.Value)
                        {
                            impedance.Re = (double)lvNetworkFeeder.RPE.Value;
                            impedance.Im = (double)lvNetworkFeeder.XPE.Value;
                        }
                        //normal operation
                        else
                        {
                            impedance.Re = (double)lvNetworkFeeder.RPE.Value;
                            impedance.Im = (double)lvNetworkFeeder.XPE.Value;
                        }
                    }
                    break;
                case ShortCircuitFaultType.Iphi:
                    if (!isReturnLoop)
                    {
                        impedance.Re = (double)lvNetworkFeeder.RPh.Value;
                        impedance.Im = (double)lvNetworkFeeder.XPh.Value;
                    }
                    else
                    {
                        impedance.Re = (double)lvNetworkFeeder.RN.Value;
                        impedance.Im = (double)lvNetworkFeeder.XN.Value;
                    }
                    break;
            }
            return impedance;
        }

        /// <summary>
        /// Generator reactances only; the resistance is always 0. Bolted faults use the
        /// subtransient reactance, except Iphi, which always takes the single-phase formula.
        /// </summary>
        public static Complex GeneratorImpedance(SynchronousGenerator generatorComponent, ShortCircuitFaultType faultType, ShortCircuitFaultMode faultMode)
        {
            Complex impedance = new Complex();
            impedance = default(Complex);

            if (faultMode == ShortCircuitFaultMode.Bolted && faultType != ShortCircuitFaultType.Iphi)
            {
                impedance.Re = 0;
                impedance.Im = (double)generatorComponent.Xsubd.Value;
            }
            else
            {
                switch (faultType)
                {
                    case ShortCircuitFaultType.IphiPhi:
                        impedance.Re = 0;
                        impedance.Im = (double)generatorComponent.Xpd.Value;
                        break;
                    case ShortCircuitFaultType.Iphi:
                    case ShortCircuitFaultType.IkPe:
                    case ShortCircuitFaultType.IkN:
                        impedance.Re = 0;
                        // The single-phase value is the mean of two transient reactances and one
                        // zero-sequence reactance. Xpd 0.30 and X0 0.06 give (0.60 + 0.06) / 3 =
                        // 0.22.
                        impedance.Im = (2 * (double)generatorComponent.Xpd.Value + (double)generatorComponent.X0.Value) / 3.0;
                        break;
                    default:
                        // Reached only by a non-bolted three-phase fault, for which no generator
                        // value is defined.
                        throw new InvalidOperationException("Unable to determine resistance of the generator");
                }
            }
            return impedance;
        }

        /// <summary>
        /// UPS impedance is purely reactive and divided across parallel units. ZUps3 of 0.06 with 3
        /// units gives 0.02. With nbUnit 0, the double division gives infinity rather than
        /// throwing.
        /// </summary>
        public static Complex UpsImpedance(Ups upsComponent, ShortCircuitFaultType faultType, Int32 nbUnit)
        {
            Complex impedance = new Complex();
            impedance = default(Complex);

            //resistance
            impedance.Re = 0;

            //reactance withpe
            switch (faultType)
            {
                // Every fault that goes through a single phase uses the single-phase value ZUps1.
                case ShortCircuitFaultType.Iphi:
                case ShortCircuitFaultType.IkPe:
                case ShortCircuitFaultType.IkN:
                    impedance.Im = ((double)upsComponent.ZUps1.Value) / nbUnit;
                    break;
                case ShortCircuitFaultType.IphiPhi:
                    impedance.Im = ((double)upsComponent.ZUps2.Value) / nbUnit;
                    break;
                case ShortCircuitFaultType.IkPhPh:
                    impedance.Im = ((double)upsComponent.ZUps3.Value) / nbUnit;
                    break;
            }
            return impedance;
        }
        #endregion



    }
}
