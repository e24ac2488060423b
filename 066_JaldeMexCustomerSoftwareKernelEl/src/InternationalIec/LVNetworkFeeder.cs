using System;
using System.Collections.Generic;
using System.Globalization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
    [Serializable]
    public class LVNetworkFeeder : JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.LVNetworkFeeder
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the LVNetworkFeeder class
        /// </summary>
        protected internal LVNetworkFeeder()
            : base()
        {
        }
        
        #endregion            

        #region Protected Methods
        /// <summary>
        /// Find authorized volatge values
        /// </summary>
        /// <returns>List of double</returns>
        protected virtual List<double> FindVrAutorizedValues()
        {
            // The arguments true and 50 are passed straight through to the transformer search to
            // fetch the allowed Vr list.
            return TransformerSearch.ReadListAuthorizedVrOfTransformer(true, 50);
        }
        
        /// <summary>
        /// Set coherence mode according to parameter 
        /// </summary>
        /// <param name="coherenceMode">IEC or NFC</param>
        protected override void SetCoherenceMode(string coherenceMode)
        {
            // Enum.Parse throws when the string is not a member name. Only the Iec member
            // configures anything; any other parsed mode leaves input modes and handlers
            // unchanged.
            LVNetworkFeederInternationalIecCoherenceMode mode = (LVNetworkFeederInternationalIecCoherenceMode)Enum.Parse(typeof(LVNetworkFeederInternationalIecCoherenceMode), coherenceMode);

            switch(mode)
            {
                case LVNetworkFeederInternationalIecCoherenceMode.Iec:
                    Vr.InputMode = InputMode.Seizable;
                    Ir.InputMode = InputMode.Seizable;
                    CosPhiShortCircuit.InputMode = InputMode.Sizable;
                    Ik3max.InputMode = InputMode.Seizable;
                    Ik1min.InputMode = InputMode.Seizable;
                    If.InputMode = InputMode.Seizable;
                    If2min.InputMode = InputMode.Seizable;
                    ZPh.InputMode = InputMode.Calculable;
                    XPh.InputMode = InputMode.Calculable;
                    RPh.InputMode = InputMode.Calculable;
                    Zx.InputMode = InputMode.Seizable;
                    RN.InputMode = InputMode.Calculable;
                    XN.InputMode = InputMode.Calculable;
                    ZN.InputMode = InputMode.Calculable;
                    RPE.InputMode = InputMode.Calculable;
                    XPE.InputMode = InputMode.Calculable;
                    ZPE.InputMode = InputMode.Calculable;
                    Ra.InputMode = InputMode.Seizable;
                    Rb.InputMode = InputMode.Seizable;
                    SystemEarthingArrangement.InputMode = InputMode.Seizable;
                    NeutralDistributed.InputMode = InputMode.Seizable;
                    ExposedConductiveParts.InputMode = InputMode.Seizable;
                    IsEquipotentialBonding.InputMode = InputMode.Seizable;
                    Polarity.InputMode = InputMode.Calculable;
                    // Handlers are added without being removed first. Calling this method again in
                    // Iec mode subscribes every handler a second time, so each check and
                    // recalculation would run twice per change.
                    Vr.ValueChanging += VrChanging;
                    Ir.ValueChanging += IrChanging;
                    CosPhiShortCircuit.ValueChanging += CosphiScChanging;
                    If.ValueChanging += IfChanging;
                    Ik3max.ValueChanging += Ik3MaxChanging;
                    Ik1min.ValueChanging += Ik1MinChanging;
                    SystemEarthingArrangement.ValueChanging += SEAChanging;
                    NeutralDistributed.ValueChanging += NeutralDistributedChanging;
                    If2min.ValueChanging += If2MinValueChanging;
                    // Exposed conductive parts and equipotential bonding reuse SEAChanging,
                    // because both change which impedances apply in the same way a change of
                    // arrangement does.
                    ExposedConductiveParts.ValueChanging += SEAChanging;
                    IsEquipotentialBonding.ValueChanging += SEAChanging;
                    break;
            }

            // Unindent runs in every mode, so it relies on a matching Indent having happened
            // before this method is called.
            Logger.Unindent();
        }

        private void If2MinValueChanging(object sender, CancelValueChangeEventArgs e)
        {
            double cmin = ElectricalResourcesFactory.Instance.RetrieveCminValue();
            double cmax = ElectricalResourcesFactory.Instance.RetrieveCmaxValue();

            CheckIk3MaxIf2MinRatio(cmax, cmin, Ik3max.Value);
        }

        private void NeutralDistributedChanging(object sender, CancelValueChangeEventArgs e)
        {
            // ZN, RN and XN are disabled so that CalculateZNeutral below takes its not-applicable
            // branch: it writes 0 to ZN, RN and XN and makes Ik1min calculable.
            ZN.IsApplicable = false;
            RN.IsApplicable = false;
            XN.IsApplicable = false;

            LVNetworkFeederInternationalIecCoherenceMode mode = (LVNetworkFeederInternationalIecCoherenceMode)Enum.Parse(typeof(LVNetworkFeederInternationalIecCoherenceMode), CoherenceMode.Value);
            
            if (mode == LVNetworkFeederInternationalIecCoherenceMode.Iec)
            {
                CalculateZNeutral(true);
                CalculateZpe(true);
            }
            // This runs in every coherence mode. It throws when the neutral is distributed and
            // Ik1min is at or below Ir.
            CheckShortCircuitAndDefaultCurrent(Ik1min.Value);
        }

        /// <summary>
        /// If SEA changed, value of If must be re evaluated
        /// In TT, Ra and Rb are seizable
        /// </summary>
        private void SEAChanging(object sender, CancelValueChangeEventArgs e)
        {
            // Handlers are removed before they are conditionally re-added below. Without this,
            // every SEA change would stack another RaChanging, RbChanging or ZxChanging
            // subscription, and each check would fire once per earlier change.
            Ra.ValueChanging -= RaChanging;
            Rb.ValueChanging -= RbChanging;
            Zx.ValueChanging -= ZxChanging;
            // Applicability is reset to a baseline, and each earthing branch below then switches
            // on or off only what differs. The neutral override after the branches must stay last
            // so that a non-distributed neutral always wins over the branch settings.
            Ra.IsApplicable = false;
            Rb.IsApplicable = false;
            Zx.IsApplicable = false;
            ZN.IsApplicable = true;
            RN.IsApplicable = true;
            XN.IsApplicable = true;
            ZPE.IsApplicable = true;
            RPE.IsApplicable = true;
            XPE.IsApplicable = true;
            double cmin = ElectricalResourcesFactory.Instance.RetrieveCminValue();
            double cmax = ElectricalResourcesFactory.Instance.RetrieveCmaxValue(); 
            // Both ratio checks run before the new arrangement's applicability is applied. Each
            // one can throw ArgumentException or ArgumentOutOfRangeException, which aborts the
            // rest of this handler.
            CheckIk3MaxIfRatio(cmax, cmin, Ik3max.Value);
            CheckIk3MaxIf2MinRatio(cmax, cmin, Ik3max.Value);

            // Changing TT or not
            // TT
            if (SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TT.ToString())
            {
                Ra.IsApplicable = true;
                Rb.IsApplicable = true;
                Ra.InputMode = InputMode.Seizable;
                Rb.InputMode = InputMode.Seizable;
                If2min.IsApplicable = false;
                If.IsApplicable = true;

                Ra.ValueChanging += RaChanging;
                Rb.ValueChanging += RbChanging;

                ZPE.IsApplicable = false;
                RPE.IsApplicable = false;
                XPE.IsApplicable = false;
            }
            // TNS
            else if (SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TNS.ToString())
            {
                if(IsEquipotentialBonding.Value)
                {
                    ZPE.IsApplicable = false;
                    RPE.IsApplicable = false;
                    XPE.IsApplicable = false;
                }
                If2min.IsApplicable = false;
                If.IsApplicable = true;
            }

            // IT
            else if (SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.IT.ToString())
            {
                // Exposed conductive parts are not interconnected
                if (ExposedConductiveParts.Value != LVNetworkFeederExposedConductivePartsTypeOf.Interconnected.ToString())
                {
                    Ra.InputMode = InputMode.Seizable;
                    Zx.InputMode = InputMode.Seizable;
                    Zx.IsApplicable = true;
                    Ra.IsApplicable = true;
                    Ra.ValueChanging += RaChanging;
                    Zx.ValueChanging += ZxChanging;

                    ZPE.IsApplicable = false;
                    RPE.IsApplicable = false;
                    XPE.IsApplicable = false;
                }

                If2min.IsApplicable = true;
                If.IsApplicable = false;
            }

            // TNC
            else if (SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TNC.ToString())
            {
                if (IsEquipotentialBonding.Value)
                {
                    ZN.IsApplicable = false;
                    RN.IsApplicable = false;
                    XN.IsApplicable = false;
                    Ik1min.InputMode = InputMode.Calculable;
                }
                If2min.IsApplicable = false;
                If.IsApplicable = true;
            }

            // A non-distributed neutral disables ZN, RN and XN whatever the arrangement.
            // CalculateZNeutral then writes 0 to them and makes Ik1min calculable.
            if (NeutralDistributed.Value == false)
            {
                ZN.IsApplicable = false;
                RN.IsApplicable = false;
                XN.IsApplicable = false;
            }

            // The order is neutral first, then PE. In TNC, CalculateZpe copies ZN into ZPE, so ZN
            // must already be up to date.
            CalculateZNeutral(true);
            CalculateZpe(true);
            CheckShortCircuitAndDefaultCurrent(Ik1min.Value);
        }

        /// <summary>
        /// Checks Rb
        /// </summary>
        private void RbChanging(object sender, CancelValueChangeEventArgs e)
        {
            if (SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TT.ToString())
            {
                CheckRb();
            }
        }

        /// <summary>
        /// Checks Ra
        /// </summary>
        private void RaChanging(object sender, CancelValueChangeEventArgs e)
        {
            CheckRa();
        }

        /// <summary>
        /// Checks Ra
        /// </summary>
        private void ZxChanging(object sender, CancelValueChangeEventArgs e)
        {
            CheckRa();
        }
        
        /// <summary>
        /// If Ik1min changed, value of Zneutral and Zpe must be recalculated
        /// </summary>
        private void Ik1MinChanging(object sender, CancelValueChangeEventArgs e)
        {
            // The ratio check runs first and can throw, which leaves the impedances unchanged. The
            // neutral is recalculated before PE because TNC copies ZN into ZPE.
            CheckIk1MinConstraints();
            CalculateZNeutral(true);
            CalculateZpe(true);
            CheckShortCircuitAndDefaultCurrent(Ik1min.Value);
        }

        /// <summary>
        /// If Ik3max changed, value of RPh, XPh, RN,
        /// XN, RPE, XPE must be recalculated
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Ik3MaxChanging(object sender, CancelValueChangeEventArgs e)
        {
            CheckIk3MaxConstraints();
            // Cos φ is re-derived from the new Ik3max before ZPh is split into RPh and XPh, so the
            // split uses the matching cos φ. A locked cos φ is left as entered.
            EvaluateCosPhiShortCircuit();
            CalculateZPhase(true);
            CalculateZNeutral(true);
            CalculateZpe(true);
            CheckShortCircuitAndDefaultCurrent(Ik1min.Value);
        }

        /// <summary>
        /// If Vr changed, value of Sr, ZPh, ZN, ZPe, 
        /// Ik1min, Ik3max, If must be recalculated
        /// </summary>
        private void VrChanging(object sender, CancelValueChangeEventArgs e)
        {
            // Only CheckRa is re-run here, because its TT check is the only resistance warning
            // read against the current state. Rb is checked only when Rb itself changes.
            CalculateSrFromVI();
            CalculateZPhase(true);
            CalculateZNeutral(true);
            CalculateZpe(true);
            CheckRa();
            CheckShortCircuitAndDefaultCurrent(Ik1min.Value);
            
        }

        /// <summary>
        /// If Ir changed, value of If, Sr must be recalculated
        /// </summary>
        private void IrChanging(object sender, CancelValueChangeEventArgs e)
        {
            CheckShortCircuitAndDefaultCurrent(Ik1min.Value);
            CalculateSrFromVI();
        }

        /// <summary>
        /// If CosPhiShortCircuit changed, value of RPh, XPh,
        /// RN, XN, RPE, XPE must be recalculated
        /// </summary>
        private void CosphiScChanging(object sender, CancelValueChangeEventArgs e)
        {
            // Each R/X pair is recomputed from its existing Z with the new cos φ. ZPh, ZN and ZPE
            // themselves are left unchanged.
            CalculateRPhase();
            CalculateXPhase();
            CalculateRNeutral();
            CalculateXNeutral();
            CalculateRPE();
            CalculateXPE();
            CheckShortCircuitAndDefaultCurrent(Ik1min.Value);
        }

        /// <summary>
        /// If If changed, check if If/Ik3max in [Cmin/Cmax]
        /// </summary>
        private void IfChanging(object sender, CancelValueChangeEventArgs e)
        {
            double cmin = ElectricalResourcesFactory.Instance.RetrieveCminValue();
            double cmax = ElectricalResourcesFactory.Instance.RetrieveCmaxValue(); 
            CheckIk3MaxIfRatio(cmax, cmin, Ik3max.Value);
            CheckShortCircuitAndDefaultCurrent(Ik1min.Value);
            // ZPE is recalculated after the checks because the TNS formula reads If. A check that
            // throws leaves ZPE at its old value.
            CalculateZpe(true);
        }

        /// <summary>
        /// Checks Ra in TT
        /// </summary>
        protected void CheckRa()
        {
            // The threshold is 100 in the unit of Ra and is checked only in TT. It produces a
            // message, not an exception, so the value is kept.
            if (SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TT.ToString() && Ra.Value > 100)
            {
                IMessageLocalizer localizer = ElectricalEquipmentResources.Instance.Dictionary;
                MessagesNotifier.Instance.Notify(MessageBehavior.Message, new LocalizedMessage("Message.LVNetworkFeeder.WrongRa",
                                                                                           localizer));
            }
        }

        /// <summary>
        /// Checks Rb in TT
        /// </summary>
        protected void CheckRb()
        {
            // Rb above 15 in TT only produces a warning; the value is still accepted.
            if (SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TT.ToString() && Rb.Value > 15)
            {
                IMessageLocalizer localizer = ElectricalEquipmentResources.Instance.Dictionary;
                MessagesNotifier.Instance.Notify(MessageBehavior.Message, new LocalizedMessage("Message.LVNetworkFeeder.RbOutOfRangeInTT",
                                                                                           localizer));
            }
        }

        /// <summary>
        /// Evaluates Cosphi according to Ik3max
        /// </summary>
        public void EvaluateCosPhiShortCircuit()
        {
            // A locked cos φ keeps the user's value. The bands are upper-inclusive, so 3000 gives
            // 0.9 and 3001 gives 0.8; any value above 50000 gives 0.2.
            if (!CosPhiShortCircuit.IsLocked)
            {
                if (Ik3max.Value <= 3000) 
                    CosPhiShortCircuit.Value = 0.9;
                else if (Ik3max.Value > 3000 && Ik3max.Value <= 4500)  
                    CosPhiShortCircuit.Value = 0.8;
                else if (Ik3max.Value > 4500 && Ik3max.Value <= 6000) 
                    CosPhiShortCircuit.Value = 0.7;
                else if (Ik3max.Value > 6000 && Ik3max.Value <= 10000) 
                    CosPhiShortCircuit.Value = 0.5;
                else if (Ik3max.Value > 10000 && Ik3max.Value <= 20000) 
                    CosPhiShortCircuit.Value = 0.3;
                else if (Ik3max.Value > 20000 && Ik3max.Value <= 50000) 
                    CosPhiShortCircuit.Value = 0.25;
                else
                    CosPhiShortCircuit.Value = 0.2;
                
            }
        }

        /// <summary>
        /// Checks If according to Ir
        /// </summary>
        public void CheckShortCircuitAndDefaultCurrent(double ik1min)
        {
            // This is the only check that applies whatever the earthing arrangement: with a
            // distributed neutral, Ik1min must exceed Ir strictly.
            if (NeutralDistributed.Value)
            {
                if (ik1min <= Ir.Value)
                {
                    throw new ArgumentOutOfRangeException("ik1min", ElectricalEquipmentResources.Instance.Dictionary.GetString("Message.LVNetworkFeeder.Ik1minTooSmall"));
                }
            }
            // Enum.Parse throws on a value that is not an arrangement name. A valid name outside
            // the four listed cases runs no further check.
            switch ((SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), SystemEarthingArrangement.Value))
            {
                case SystemEarthingArrangementEnumeration.IT:
                    CheckShortCircuitAndDefaultCurrentInIt();
                    break;
                case SystemEarthingArrangementEnumeration.TNC:
                    CheckShortCircuitAndDefaultCurrentInTnc();
                    break;
                case SystemEarthingArrangementEnumeration.TNS:
                    CheckShortCircuitAndDefaultCurrentInTns();
                    break;
                case SystemEarthingArrangementEnumeration.TT:
                    CheckShortCircuitAndDefaultCurrentInTt();
                    break; 
            }
        }

        /// <summary>
        /// Checks If is greater than Ir
        /// </summary>
        private void CheckIfGreaterThanIr(double ir)
        {
            // The If > Ir rule applies to TNS without bonding and to TNC in any bonding state.
            // Equality also fails.
            if ((SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TNS.ToString() &&
                !IsEquipotentialBonding.Value))
            {
                if (ir <= Ir.Value)
                {
                    throw new ArgumentOutOfRangeException("ir", ElectricalEquipmentResources.Instance.Dictionary.GetString("Message.LVNetworkFeeder.IfTooSmall"));
                }
            }
            if ((SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TNC.ToString()))
            {
                if (ir <= Ir.Value)
                {
                    throw new ArgumentOutOfRangeException("ir", ElectricalEquipmentResources.Instance.Dictionary.GetString("Message.LVNetworkFeeder.IfTooSmall"));
                }
            }
        }

        /// <summary>
        /// Checks If2min is greater than Ir
        /// </summary>
        private void CheckIf2MinGreaterThanIr(double ir)
        {
            // In IT without bonding, If2min must exceed the given current strictly; an equal value
            // throws.
            if ((SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.IT.ToString() && !IsEquipotentialBonding.Value) && (If2min.Value <= ir))
            {
                throw new ArgumentOutOfRangeException("ir", ElectricalEquipmentResources.Instance.Dictionary.GetString("Message.LVNetworkFeeder.If2minTooSmall"));
            }
        }

        /// <summary>
        /// Checks if Ik3max constraints are respected
        /// </summary>
        private void CheckIk3MaxConstraints()
        {
            double cmin = ElectricalResourcesFactory.Instance.RetrieveCminValue();
            double cmax = ElectricalResourcesFactory.Instance.RetrieveCmaxValue(); 
            CheckIk3MaxIk1MinRatio(cmax, cmin, Ik3max.Value);
            CheckIk3MaxIfRatioTNC(cmax, cmin, Ik3max.Value);
            CheckIk3MaxIfRatio(cmax, cmin, Ik3max.Value);
            CheckIk3MaxIf2MinRatio(cmax, cmin, Ik3max.Value);
        }

        private void CheckIk3MaxIfRatioTNC(double cmaxValue, double cminValue, double ik3Max)
        {
            // The check applies only without equipotential bonding, and in TNC whether or not the
            // neutral is distributed.
            if (IsEquipotentialBonding.Value == false)
            {
                if (SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TNC.ToString())
                {
                    // The requirement is Ik3max ≥ If·cmax/cmin. Example: If 1000 with cmax 1.1 and
                    // cmin 0.95 requires Ik3max ≥ about 1157.9.
                    double ik3MaxToVerify = cmaxValue * If.Value / cminValue;
                    if (ik3Max < ik3MaxToVerify)
                    {
                        throw new ArgumentException(
                            ElectricalEquipmentResources.Instance.Dictionary.GetString("Message.LVNetworkFeeder.RatioIk3If",
                                                                                   new[]
                                                                                       {
                                                                                           (cminValue/cmaxValue)
                                                                                           .ToString("0.##",
                                                                                                    CultureInfo.
                                                                                                        CurrentCulture)
                                                                                       }));
                    }
                }
            }
        }
 
        /// <summary>
        /// Checks ik3Max constraints for If
        /// </summary>
        /// <param name="cmaxValue">Cmax value in current coherence mode</param>
        /// <param name="cminValue">Cmin value in current coherence mode</param>
        /// <param name="ik3Max">Ik3Max value in kA</param>
        private void CheckIk3MaxIfRatio(double cmaxValue, double cminValue, double ik3Max)
        {
            if (IsEquipotentialBonding.Value == false)
            {
                if (SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TNS.ToString() || 
                    (SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TNC.ToString() && !NeutralDistributed.Value) )
                {
                    double ik3MaxToVerify = cmaxValue * If.Value / cminValue;
                    if (ik3Max < ik3MaxToVerify)
                    {
                        throw new ArgumentException(
                            ElectricalEquipmentResources.Instance.Dictionary.GetString("Message.LVNetworkFeeder.RatioIk3If",
                                                                                   new[]
                                                                                       {
                                                                                           (cminValue/cmaxValue)
                                                                                           .ToString("0.##",
                                                                                                    CultureInfo.
                                                                                                        CurrentCulture)
                                                                                       }));
                    }
                }
                else if (NeutralDistributed.Value)
                {
                    // With a distributed neutral in TT, or in TNC with the neutral distributed,
                    // the same If bound applies but is reported with three arguments and as
                    // ArgumentOutOfRangeException.
                    double ik3MaxToVerify = cmaxValue * If.Value / cminValue;
                    if (ik3Max < ik3MaxToVerify)
                    {
                        throw new ArgumentOutOfRangeException(
                            ElectricalEquipmentResources.Instance.Dictionary.GetString("Message.LVNetworkFeeder.RatioIk3If",
                                new[]
                                {
                                    ik3MaxToVerify.ToString("0.##", CultureInfo.CurrentCulture),
                                    Ik1min.Value.ToString(CultureInfo.CurrentCulture),
                                    Ik3max.Value.ToString(CultureInfo.CurrentCulture)
                                }));
                    }
                }
            }
        }

        /// <summary>
        /// Checks ik3Max constraints for If2Min
        /// </summary>
        /// <param name="cmaxValue">Cmax value in current coherence mode</param>
        /// <param name="cminValue">Cmin value in current coherence mode</param>
        /// <param name="ik3Max">Ik3Max value in kA</param>
        private void CheckIk3MaxIf2MinRatio(double cmaxValue, double cminValue, double ik3Max)
        {
            if (SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.IT.ToString() && !IsEquipotentialBonding.Value)
            {
                // The factor is 2 with a distributed neutral and 2/√3 (about 1.155) without.
                // Example: If2min 1000 with cmax/cmin of 1.1/0.95 requires Ik3max ≥ about 2315.8
                // with the neutral distributed.
                double constant = NeutralDistributed.Value ? 2.0 : 2.0/Math.Sqrt(3);
                double ik3MaxToVerify = constant * cmaxValue * If2min.Value / cminValue;
                if (ik3Max < ik3MaxToVerify)
                {
                    throw new ArgumentOutOfRangeException(
                        ElectricalEquipmentResources.Instance.Dictionary.GetString("Message.LVNetworkFeeder.RatioIk3If2min",
                            new[]
                                {
                                    ik3MaxToVerify.ToString("0.##", CultureInfo.CurrentCulture),
                                    If2min.Value.ToString(CultureInfo.CurrentCulture),
                                    Ik3max.Value.ToString(CultureInfo.CurrentCulture)
                                }));
                }
            }
        }

        private void CheckIk3MaxIk1MinRatio(double cmaxValue, double cminValue, double ik3Max)
        {
            if (NeutralDistributed.Value)
            {
                // Requires Ik3max ≥ Ik1min·cmax/cmin, and only when the neutral is distributed.
                double ik3MaxToVerify = cmaxValue * Ik1min.Value / cminValue;
                if (ik3Max < ik3MaxToVerify)
                {
                    throw new ArgumentOutOfRangeException(
                        ElectricalEquipmentResources.Instance.Dictionary.GetString("Message.LVNetworkFeeder.RatioIk3Ik1",
                            new[]
                                {
                                    ik3MaxToVerify.ToString("0.##", CultureInfo.CurrentCulture),
                                    Ik1min.Value.ToString(CultureInfo.CurrentCulture),
                                    Ik3max.Value.ToString(CultureInfo.CurrentCulture)
                                }));
                }
            }
        }

        /// <summary>
        /// Checks if Ik1min constraints are respected
        /// </summary>
        private void CheckIk1MinConstraints()
        {
            double cmin = ElectricalResourcesFactory.Instance.RetrieveCminValue();
            double cmax = ElectricalResourcesFactory.Instance.RetrieveCmaxValue(); 
            CheckIk3MaxIk1MinRatio(cmax, cmin, Ik3max.Value);
        }

        /// <summary>
        /// Checks short circuit and fault current for TNC
        /// </summary>
        protected void CheckShortCircuitAndDefaultCurrentInTnc()
        {
            CheckIfGreaterThanIr(If.Value);
            if (!IsEquipotentialBonding.Value)
            {
                IsSinglePhaseGreaterThreePhaseShortCircuit();
            }
            // CSA Requested
            if (CablesNeutralPhaseCsaRequested.Value == NeutralPhaseRatioEnum.Half.ToString() &&
                !IsEquipotentialBonding.Value)
            {
                IsUpstreamPENSmallerPhase();
            }
        }
        
        /// <summary>
        /// Checks short circuit and fault current for TT
        /// </summary>
        protected void CheckShortCircuitAndDefaultCurrentInTt()
        {
            IsNeutralEarthedToTheIncomingPower();
            IsSinglePhaseGreaterThreePhaseShortCircuit();
        }

        /// <summary>
        /// Checks short circuit and fault current for TNS
        /// </summary>
        protected void CheckShortCircuitAndDefaultCurrentInTns()
        {
            IsNeutralEarthedToTheIncomingPower();
            IsSinglePhaseGreaterThreePhaseShortCircuit();
            if (!IsEquipotentialBonding.Value)
            {
                IsFaultCurrent();
            }
        }
        
        /// <summary>
        /// Checks short circuit and fault current for IT
        /// </summary>
        protected void CheckShortCircuitAndDefaultCurrentInIt()
        {
            IsUpstreamTransformerCloseToTheIncomingPower();
            IsSinglePhaseGreaterThreePhaseShortCircuit();
            if (!IsEquipotentialBonding.Value)
            {
                CheckIf2MinGreaterThanIr(Ir.Value);
            }
        }

        /// <summary>
        /// Checks if neutral is earthed to the incoming power
        /// </summary>
        protected void IsNeutralEarthedToTheIncomingPower()
        {
            double cmin = ElectricalResourcesFactory.Instance.RetrieveCminValue();
            double cmax = ElectricalResourcesFactory.Instance.RetrieveCmaxValue();
            // The threshold is half the cmin-scaled Ik3max. Example: Ik3max 10000 with cmin/cmax
            // 0.95/1.1 gives about 4318. It is skipped when the regulation area is FranceNfc.
            double minIkL1L2L3 = Ik3max.Value / 2 * (cmin / cmax);

            if (Ik1min.Value > minIkL1L2L3 && ElectricalResourcesResources.Instance.RegulationAreaSetting != "FranceNfc")
            {
                IMessageLocalizer localizer = ElectricalEquipmentResources.Instance.Dictionary;
                MessagesNotifier.Instance.Notify(
                    MessageBehavior.NotificativeMessage,
                    new LocalizedMessage("Message.LVNetworkFeeder.IsNeutralEarthToTheIncomingPower", localizer));
            }
        }

        /// <summary>
        /// Checks if transformer is close to the incoming power
        /// </summary>
        protected void IsUpstreamTransformerCloseToTheIncomingPower()
        {
            double cmin = ElectricalResourcesFactory.Instance.RetrieveCminValue();
            double cmax = ElectricalResourcesFactory.Instance.RetrieveCmaxValue();
            // This warns only when Ik1min lies in (Ik3max/2, Ik3max] scaled by cmin/cmax. Above
            // the upper bound is handled by IsSinglePhaseGreaterThreePhaseShortCircuit.
            double minIkL1Nc = Ik3max.Value / 2 * (cmin/cmax);
            double maxIkL1Nc = Ik3max.Value * (cmin / cmax);
            if (Ik1min.Value > minIkL1Nc && Ik1min.Value <= maxIkL1Nc)
            {
                IMessageLocalizer localizer = ElectricalEquipmentResources.Instance.Dictionary;
                MessagesNotifier.Instance.Notify(
                    MessageBehavior.NotificativeMessage,
                    new LocalizedMessage("Message.LVNetworkFeeder.IsUpstreamTransformerCloseToTheIncomingPower", localizer));
            }
        }

        /// <summary>
        /// Checks if Ik1min is possibly superior to Ik3max
        /// </summary>
        protected void IsSinglePhaseGreaterThreePhaseShortCircuit()
        {
            double cmin = ElectricalResourcesFactory.Instance.RetrieveCminValue();
            double cmax = ElectricalResourcesFactory.Instance.RetrieveCmaxValue();
            double minIkL1L2L3 = Ik3max.Value * (cmin / cmax);

            if (Ik1min.Value > minIkL1L2L3)
            {
                LVNetworkFeederInternationalIecCoherenceMode mode = (LVNetworkFeederInternationalIecCoherenceMode)Enum.Parse(typeof(LVNetworkFeederInternationalIecCoherenceMode), CoherenceMode.Value);
                if (mode == LVNetworkFeederInternationalIecCoherenceMode.Iec)
                {
                    // Detaching here, and reattaching at the matching test below, must stay
                    // paired. If the assignment below throws, the handler stays detached and later
                    // Ik1min edits skip the recalculation.
                    Ik1min.ValueChanging -= Ik1MinChanging;
                }

                IMessageLocalizer localizer = ElectricalEquipmentResources.Instance.Dictionary;
                MessagesNotifier.Instance.Notify(MessageBehavior.NotificativeMessage,
                                                 new LocalizedMessage("Message.LVNetworkFeeder.IsSinglePhaseGreaterThreePhaseShortCircuit", localizer));

                // Forces Ik1min down to Ik3max when the single-phase current exceeds
                // Ik3max·cmin/cmax. In Iec mode the Ik1MinChanging handler is detached around this
                // assignment so the write does not re-run the Ik1min checks and impedance
                // recalculation from inside a check. It is reattached afterwards only under the
                // same mode test, so the handler ends attached in Iec mode whether or not it was
                // attached on entry.
                Ik1min.Value = Ik3max.Value;

                if (mode == LVNetworkFeederInternationalIecCoherenceMode.Iec)
                {
                    Ik1min.ValueChanging += Ik1MinChanging;
                }
            }
        }

        /// <summary>
        /// Checks if upstream PEN is really smaller than phase cable
        /// </summary>
        protected void IsUpstreamPENSmallerPhase()
        {
            double cmin = ElectricalResourcesFactory.Instance.RetrieveCminValue();
            double cmax = ElectricalResourcesFactory.Instance.RetrieveCmaxValue();
            // A PEN warning is raised when Ik1min is at or below one third of the scaled Ik3max.
            // Example: Ik3max 9000 with ratio 0.95/1.1 gives about 7773 / 3 ≈ 2591.
            double ik3bbMin = Ik3max.Value / 3 * (cmin / cmax);

            if (Ik1min.Value <= ik3bbMin)
            {
                IMessageLocalizer localizer = ElectricalEquipmentResources.Instance.Dictionary;
                MessagesNotifier.Instance.Notify(
                    MessageBehavior.NotificativeMessage,
                    new LocalizedMessage("Message.LVNetworkFeeder.IsUpstreamPENSmallerPhase", localizer));
            }
        }

        /// <summary>
        /// Checks fault current
        /// </summary>
        protected void IsFaultCurrent()
        {
            double cmin = ElectricalResourcesFactory.Instance.RetrieveCminValue();
            double cmax = ElectricalResourcesFactory.Instance.RetrieveCmaxValue();
            double minIkL1L2L3 = Ik3max.Value * (cmin / cmax);
            // CheckIfGreaterThanIr throws before the cap is applied, so an If at or below Ir is
            // rejected even when it would also exceed Ik3max.
            CheckIfGreaterThanIr(If.Value);
            if (If.Value > minIkL1L2L3)
            {
                IMessageLocalizer localizer = ElectricalEquipmentResources.Instance.Dictionary;
                MessagesNotifier.Instance.Notify(
                    MessageBehavior.NotificativeMessage,
                    new LocalizedMessage("Message.LVNetworkFeeder.DefaultCurrentGreaterIk3Max", localizer));
                // If is capped at Ik3max itself, not at the scaled threshold that triggered the
                // warning. No handler is detached, so IfChanging runs again on this write.
                If.Value = Ik3max.Value;
            }
        }

        #region Calculate Methods

        /// <summary>
        /// Calculates Ik1min
        /// </summary>
        protected void CalculateIk1min()
        {
            double cmin = ElectricalResourcesFactory.Instance.RetrieveCminValue();
            // Uses the phase-to-neutral loop (ZPh + ZN). A zero loop impedance divides by zero and
            // gives infinity rather than an exception.
            Ik1min.Value = (cmin * Vr.Value) / (Math.Sqrt(3) * (ZPh.Value + ZN.Value));
        }

        /// <summary>
        /// Calculates Ik3max in kA
        /// </summary>
        protected void CalculateIk3max()
        {
            double cmax = ElectricalResourcesFactory.Instance.RetrieveCmaxValue();
            // Divides by √3·ZPh, matching CalculateZPhase, which uses √3·Ik3max. The two are
            // therefore inverses of each other.
            Ik3max.Value = (cmax * Vr.Value) / (Math.Sqrt(3) * ZPh.Value);
        }

        /// <summary>
        /// Calculates If
        /// </summary>
        protected void CalculateIf()
        {
            double cmin = ElectricalResourcesFactory.Instance.RetrieveCminValue();
            double cmax = ElectricalResourcesFactory.Instance.RetrieveCmaxValue();
            // This fallback ties If to the cmin-scaled Ik3max for the branches that do not use a
            // loop impedance.
            double ifDefault = (cmin / cmax) * Ik3max.Value;

            if (SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TT.ToString())
            {
                If.Value = (cmin * (Vr.Value / 3)) / BasicCalculations.Impedance(RPh.Value + Ra.Value + Rb.Value, XPh.Value);
            }
            else if (SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TNC.ToString())
            {
                If.Value = Ik1min.Value;
            }
            // TN
            else if (SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TNS.ToString())
            {
                if (IsEquipotentialBonding.Value)
                {
                    If.Value = ifDefault;
                }
                else
                {
                    If.Value = (cmin * (Vr.Value / 3)) / BasicCalculations.Impedance(RPh.Value + RPE.Value, XPh.Value + XPE.Value);
                }
            }
            // IT
            else if (SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.IT.ToString())
            {
                if (!NeutralDistributed.Value)
                {
                    if (ExposedConductiveParts.Value == LVNetworkFeederExposedConductivePartsTypeOf.NotInterconnected.ToString())
                    {
                        // In IT with a non-distributed neutral and unconnected exposed parts, 0.86
                        // of the default is used. With a distributed neutral, 0.5 is used.
                        If.Value = 0.86 * ifDefault;
                    }
                    else
                    {
                        If.Value = (Math.Sqrt(3) / 2.0) * ((cmin * (Vr.Value / 3)) / BasicCalculations.Impedance(RPh.Value + RPE.Value, XPh.Value + XPE.Value));
                    }
                }
                else
                {
                    if (ExposedConductiveParts.Value == LVNetworkFeederExposedConductivePartsTypeOf.NotInterconnected.ToString())
                    {
                        If.Value = 0.5 * ifDefault;
                    }
                    else
                    {
                        If.Value = 0.5 * ((cmin * (Vr.Value / 3)) / BasicCalculations.Impedance(RPh.Value + RPE.Value, XPh.Value + XPE.Value));
                    }
                }
            }
        }

        /// <summary>
        /// Calculates Zph in mOhms
        /// </summary>
        /// <param name="bModeCC">bModeCC = true : CC mode ; bModeCC = false : SC mode </param>
        protected void CalculateZPhase(bool bModeCC)
        {
            if (bModeCC)
            {
                double cmax = ElectricalResourcesFactory.Instance.RetrieveCmaxValue();
                // CC mode derives ZPh from Ik3max. Example: cmax 1.1, Vr 400 and Ik3max 10 give
                // 1.1·400/(10·√3) ≈ 25.4. If Ik3max is 0, ZPh becomes infinity.
                ZPh.Value = (cmax * Vr.Value) / (Ik3max.Value * Math.Sqrt(3));
                CalculateRPhase();
                CalculateXPhase();
            }
            else
            {
                // In SC mode the impedance is built from RPh and XPh, and cos φ is derived from
                // them. CosphiScChanging is detached so that writing the cos φ value does not
                // recompute RPh and XPh from ZPh and overwrite the user's resistances. Example:
                // RPh 3, XPh 4 gives ZPh 5 and cos φ 0.6.
                CosPhiShortCircuit.ValueChanging -= CosphiScChanging;
                ZPh.Value = BasicCalculations.Impedance(RPh.Value, XPh.Value);
                // CosPhiShortCircuit must be recalculated
                CosPhiShortCircuit.Value = RPh.Value / ZPh.Value;
                CosPhiShortCircuit.ValueChanging += CosphiScChanging;
            }
        }

        /// <summary>
        /// Calculates Rph in mOhms
        /// </summary>
        protected void CalculateRPhase()
        {
            RPh.Value = ZPh.Value * CosPhiShortCircuit.Value;
        }

        /// <summary>
        /// Calculates Xph in mOhms
        /// </summary>
        protected void CalculateXPhase()
        {
            XPh.Value = BasicCalculations.Reactance(ZPh.Value, RPh.Value);
        }

        /// <summary>
        /// Calculates zn
        /// </summary>
        protected void CalculateZNeutral(bool bModeCC)
        {
            if (!ZN.IsApplicable)
            {
                ZN.Value = 0;
                CalculateRNeutral();
                CalculateXNeutral();
            }
            else if (bModeCC)
            {
                if (NeutralDistributed.Value)
                {
                    double cmin = ElectricalResourcesFactory.Instance.RetrieveCminValue();
                    // Loop impedance minus phase impedance. A negative result means Ik1min is at
                    // least the phase-only current, so it is clamped at 0.
                    double zn = (cmin * Vr.Value) / (Ik1min.Value * Math.Sqrt(3)) - ZPh.Value;
                    if(zn < 0)
                    {
                        zn = 0;
                    }
                    ZN.Value = zn;
                    
                    if (SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TNC.ToString()
                        && IsEquipotentialBonding.Value)
                    {
                        // In TNC with bonding the neutral impedance is forced to 0. That also
                        // makes Ik1min calculable below.
                        ZN.Value = 0;
                    }
                    CalculateRNeutral();
                    CalculateXNeutral();
                }
            }
            else
            {
                ZN.Value = BasicCalculations.Impedance(RN.Value, XN.Value);
            }

            // Ik1min has to be calculable
            if (ZN.Value == 0)
            {
                // A zero ZN makes Ik1min calculable. Nothing here ever switches it back to
                // seizable.
                Ik1min.InputMode = InputMode.Calculable;
            }
        }

        /// <summary>
        /// Calculates Rneutral in mOhms
        /// </summary>
        protected void CalculateRNeutral()
        {
            RN.Value = ZN.Value * CosPhiShortCircuit.Value;
        }

        /// <summary>
        /// Calculates Xneutral in mOhms
        /// </summary>
        protected void CalculateXNeutral()
        {
            XN.Value = BasicCalculations.Reactance(ZN.Value, RN.Value);
        }

        /// <summary>
        /// Calculates ZPE in mOhms
        /// </summary>
        protected void CalculateZpe(bool bModeCc)
        {
            if (!ZPE.IsApplicable)
            {
                ZPE.Value = 0;
                CalculateRPE();
                CalculateXPE();
            }
            else if(bModeCc)
            {
                if (SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TNC.ToString())
                {
                    // In TNC the PE is the PEN, so it shares the neutral impedance. ZN must
                    // already be current.
                    ZPE.Value = ZN.Value;  
                }
                else if(SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TNS.ToString())
                {
                    // zPE =  cmin  Vr . If - cmax  Vr  3 . ik3
                    if(!IsEquipotentialBonding.Value)
                    {
                        double cmin = ElectricalResourcesFactory.Instance.RetrieveCminValue();
                        double cmax = ElectricalResourcesFactory.Instance.RetrieveCmaxValue();
                        // This is the fault-loop impedance at If minus the phase impedance at
                        // Ik3max, clamped at 0 when If is large relative to Ik3max.
                        double value = ((cmin * Vr.Value) / (If.Value * Math.Sqrt(3))) - ((cmax * Vr.Value) / (Ik3max.Value * Math.Sqrt(3)));

                        ZPE.Value = value < 0 ? 0 : value;
                    }
                    else
                    {
                        ZPE.Value = 0;
                    }
                }
                else if (ExposedConductiveParts.Value == ExposedConductivePartsTypeOfEnumeration.Interconnected.ToString())
                {
                    // In exposed conductive parts of LVNetworkFeederSubscriber within user's facility
                    // Impedance of PE conductor is equal to zpe
                    if (!IsEquipotentialBonding.Value)
                    {
                        double cmin = ElectricalResourcesFactory.Instance.RetrieveCminValue();
                        double cmax = ElectricalResourcesFactory.Instance.RetrieveCmaxValue();
                        double constant = NeutralDistributed.Value ? 1.0 : Math.Sqrt(3);
                        // This branch is reached for any other arrangement with interconnected
                        // exposed parts. The value is not clamped, so it can go negative when
                        // If2min is large.
                        double value = ((cmin * constant) / (2 * If2min.Value )) - (cmax / Ik3max.Value);
                        double valuePe = value * (Vr.Value / Math.Sqrt(3));

                        ZPE.Value = valuePe;
                    }
                    else
                    {
                        ZPE.Value = 0;
                    }
                }
                // R and X are split with the short-circuit cos φ. When no branch above matched,
                // they are recomputed from the current ZPE.
                CalculateRPE();
                CalculateXPE();
            }
            else
            {
                ZPE.Value = BasicCalculations.Impedance(RPE.Value, XPE.Value);
            }
        }

        /// <summary>
        /// Calculates RPE in mOhms
        /// </summary>
        protected void CalculateRPE()
        {
            RPE.Value = ZPE.Value * CosPhiShortCircuit.Value;
        }

        /// <summary>
        /// Calculates XPE in mOhms
        /// </summary>
        protected void CalculateXPE()
        {
            XPE.Value = BasicCalculations.Reactance(ZPE.Value, RPE.Value); 
        }
        #endregion
    }

    #endregion
}
