using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using System.Text;
using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// CalculationCircuitBreaker enabling to calculate all types of circuit breaker ratings
    /// </summary>
    public partial class CalculationCircuitBreaker : CalculationProtection
    {
    

        #region Static methods

        /// <summary>
        /// Picks the limit that the magnetic (Im) setting must stay under. The base value depends
        /// on polarity: Ik1Min for NP, P or OnePhaseNeutral, Ik2Min otherwise. For TN and IT earthing it is then
        /// lowered to the fault current If (If2Min for "IT") when that is smaller, and the text
        /// label is swapped to match. Example: TN, If = 800, Ik2Min = 1200 gives a limit of 800
        /// labelled If.
        /// </summary>
        static public ShortCircuitImLimit GetScImSettingLimit(string protectionSEA, PolarityEnumeration polarity,
            double scIf2Min, double scIf, double scIk1Min, double scIk2Min)
        {
            ShortCircuitImLimit returnValue = new ShortCircuitImLimit();
            string scIfUsedLikeSEAUsedForNormativeRuleRegardingImSetting;
         
            // Only the exact string "IT" takes If2Min here. Longer IT variants such as "ITM" or
            // "ITL" fall to the else branch and use If, although they still reach the IT
            // comparison further down.
            if (protectionSEA == "IT")
            {
                returnValue.ShortCircuitIfToUseForSEA = scIf2Min;
                scIfUsedLikeSEAUsedForNormativeRuleRegardingImSetting =
                    ElectricalNetworkCalculationDictionaryAccessor.Instance.GetString(
                        "ShortCircuitUsedForNormativeRuleRegardingImSetting.If2Min");
            }
            else
            {
                returnValue.ShortCircuitIfToUseForSEA = scIf;
                scIfUsedLikeSEAUsedForNormativeRuleRegardingImSetting =
                    ElectricalNetworkCalculationDictionaryAccessor.Instance.GetString(
                        "ShortCircuitUsedForNormativeRuleRegardingImSetting.If");
            }

            // Any polarity other than NP, P or OnePhaseNeutral (NP as 071 names it), including values added later to the enumeration,
            // falls to Ik2Min.
            if (polarity == PolarityEnumeration.NP || polarity == PolarityEnumeration.P || polarity == PolarityEnumeration.OnePhaseNeutral)
            {
                returnValue.ShortCircuitImSettingLimit = scIk1Min;
                returnValue.ShortCircuitUsedForNormativeRuleRegardingImSetting =
                    ElectricalNetworkCalculationDictionaryAccessor.Instance.GetString(
                        "ShortCircuitUsedForNormativeRuleRegardingImSetting.Ik1Min");
            }
            else
            {
                returnValue.ShortCircuitImSettingLimit = scIk2Min;
                returnValue.ShortCircuitUsedForNormativeRuleRegardingImSetting =
                    ElectricalNetworkCalculationDictionaryAccessor.Instance.GetString(
                        "ShortCircuitUsedForNormativeRuleRegardingImSetting.Ik2Min");
            }


            // The comparison is culture-sensitive, and protectionSEA must not be null. Earthing
            // systems that start with neither "TN" nor "IT" keep the polarity-based limit
            // unchanged.
            if (protectionSEA.StartsWith("TN", StringComparison.CurrentCulture))
            {
                if (returnValue.ShortCircuitIfToUseForSEA < returnValue.ShortCircuitImSettingLimit)
                {
                    returnValue.ShortCircuitImSettingLimit = returnValue.ShortCircuitIfToUseForSEA;
                    returnValue.ShortCircuitUsedForNormativeRuleRegardingImSetting = scIfUsedLikeSEAUsedForNormativeRuleRegardingImSetting;
                }
            }
            //case of ITM & ITL
            else if (protectionSEA.StartsWith("IT", StringComparison.CurrentCulture))
            {
                if (returnValue.ShortCircuitIfToUseForSEA < returnValue.ShortCircuitImSettingLimit)
                {
                    returnValue.ShortCircuitImSettingLimit = returnValue.ShortCircuitIfToUseForSEA;
                    returnValue.ShortCircuitUsedForNormativeRuleRegardingImSetting = scIfUsedLikeSEAUsedForNormativeRuleRegardingImSetting;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Calcul the possibility of using setting adjustment value of a circuitBreaker against the Max Isd of the downstream curve.
        /// SEA used has to be sent to the method.
        /// </summary>
        static public NormativeRuleRegardingImSettingEnumeration VerifyNormativeRuleRegardingImSetting(SwitchgearSolution cbs, ShortCircuitImLimit shortCircuitLimit, bool forMaxCableLength)
        {
            // Both rules compare against this limit. It is usually the output of
            // GetScImSettingLimit.
            double scImSiSetting = shortCircuitLimit.ShortCircuitImSettingLimit;

            NormativeRuleRegardingImSettingEnumeration result = NormativeRuleRegardingImSettingEnumeration.None;

            //rule 1
            //boolean initialized to true
            bool resultRuleSEA = true;

            //rule 2
            //boolean initialized to true
            bool resultRule1 = true;

            // The type is checked only after the locals are set up, and nothing is mutated before
            // it, so a wrong type leaves shortCircuitLimit untouched.
            if (!(cbs is CircuitBreakerSolution))
                throw new ArgumentException("cbs argument is not of type CircuitBreakerSolution", "cbs");

            //ESA: no rule applied without short fragment
            if (cbs.CurveUsedToVerifyNormativeRuleRegardingImSetting.ShortFragment != null)
            {
                // Without a short fragment both rules stay true, so the result has both flags set
                // and MinimumAdmissibleShortCircuitLimitForMagnetic is not written.
                double maxIsdDownStreamCurve;
                //setting if needed when comparing with Max Cable Length
                if (forMaxCableLength == true)
                {
                    maxIsdDownStreamCurve = cbs.CurveUsedToVerifyNormativeRuleRegardingImSetting.CalculateUpperIsd();
                }
                //setting to default value if it is to used in the standard computation of current
                else
                {
                    // When not computing max cable length, the breaking-time minimum stands in for
                    // the downstream Isd.
                    maxIsdDownStreamCurve = shortCircuitLimit.MinimumAdmissibleShortCircuitLimitForBreakingTime;
                }
                // This is written back into the caller's object, so the call has a side effect on
                // shortCircuitLimit.
                shortCircuitLimit.MinimumAdmissibleShortCircuitLimitForMagnetic = maxIsdDownStreamCurve;

                //SEA : if actual setting (Im) is > to (82% of max(max Isd upstream, maxIsd9'))=> the rule isn't validated
                //case when Im is compared to Max Isd downstream: used to calculate Max Cable Length
                if (maxIsdDownStreamCurve > scImSiSetting * 0.82)
                    resultRuleSEA = false;
                else
                    resultRuleSEA = true;

                //RULE1: if actual setting (Im) is > to (max(max Isd upstream, maxIsd9'))=> the rule isn't validated
                if (maxIsdDownStreamCurve > scImSiSetting)
                    resultRule1 = false;
            }

            // resultRule1 (plain comparison) sets the ...ForSEASatisfied flag, and resultRuleSEA
            // (82% margin) sets ...Satisfied. The flags are crossed relative to the variable
            // names, so check callers before swapping them.
            if (resultRule1 == true)
                result = result | NormativeRuleRegardingImSettingEnumeration.NormativeRuleRegardingImSettingForSEASatisfied;

            if (resultRuleSEA == true)
                result = result | NormativeRuleRegardingImSettingEnumeration.NormativeRuleRegardingImSettingSatisfied;

            return result;
        }

        /// <summary>
        /// Returns the smallest MaxShortCircuitCurrent over every upstream connection and
        /// exploitation. If none has a ShortCircuitSetValue it returns double.MaxValue, which
        /// callers must treat as "no value".
        /// </summary>
        private double MinIccMax()
        {
            double minIcc = double.MaxValue;
            foreach (CalculationConnexion calculationConnexion in UpstreamConnectionDictionary.Values)
            {
                foreach (ExploitationCalculationConnexion exploitationConnexion in calculationConnexion.ExploitationCalculationConnexionDictionary.Values)
                {
                    if ((exploitationConnexion.ShortCircuitSetValue != null) && (minIcc > exploitationConnexion.ShortCircuitSetValue.MaxShortCircuitCurrent))
                        minIcc = exploitationConnexion.ShortCircuitSetValue.MaxShortCircuitCurrent;
                }
            }
            return minIcc;
        }

        /// <summary>
        /// Ik1Min
        /// </summary>
        static public double Ik1Min(IIdentifiableDictionary<CalculationConnexion> shortCircuitConnexions)
        {
            double minIcc = double.MaxValue;
            if (shortCircuitConnexions != null)
            {
                foreach (CalculationConnexion calculationConnexion in shortCircuitConnexions.Values)
                {
                    foreach (ExploitationCalculationConnexion exploitationConnexion in calculationConnexion.ExploitationCalculationConnexionDictionary.Values)
                    {
                        if ((exploitationConnexion.ShortCircuitSetValue != null) && (minIcc > exploitationConnexion.ShortCircuitSetValue.Ik1Min))
                            minIcc = exploitationConnexion.ShortCircuitSetValue.Ik1Min;
                    }
                }
            }
            return minIcc;
        }

        /// <summary>
        /// Ik2Min
        /// </summary>
        static public double Ik2Min(IIdentifiableDictionary<CalculationConnexion> shortCircuitConnexions)
        {
            double minIcc = double.MaxValue;
            if (shortCircuitConnexions != null)
            {
                foreach (CalculationConnexion calculationConnexion in shortCircuitConnexions.Values)
                {
                    foreach (ExploitationCalculationConnexion exploitationConnexion in calculationConnexion.ExploitationCalculationConnexionDictionary.Values)
                    {
                        if ((exploitationConnexion.ShortCircuitSetValue != null) && (minIcc > exploitationConnexion.ShortCircuitSetValue.Ik2Min))
                            minIcc = exploitationConnexion.ShortCircuitSetValue.Ik2Min;
                    }
                }
            }
            return minIcc;
        }

        /// <summary>
        /// If
        /// </summary>
        static public double IfMin(IIdentifiableDictionary<CalculationConnexion> shortCircuitConnexions)
        {
            double minIcc = double.MaxValue;
            if (shortCircuitConnexions != null)
            {
                foreach (CalculationConnexion calculationConnexion in shortCircuitConnexions.Values)
                {
                    foreach (ExploitationCalculationConnexion exploitationConnexion in calculationConnexion.ExploitationCalculationConnexionDictionary.Values)
                    {
                        if ((exploitationConnexion.ShortCircuitSetValue != null) && (minIcc > exploitationConnexion.ShortCircuitSetValue.If))
                            minIcc = exploitationConnexion.ShortCircuitSetValue.If;
                    }
                }
            }
            return minIcc;
        }

        /// <summary>
        /// If2Min
        /// </summary>
        static public double If2Min(IIdentifiableDictionary<CalculationConnexion> shortCircuitConnexions)
        {
            double minIcc = double.MaxValue;
            if (shortCircuitConnexions != null)
            {
                foreach (CalculationConnexion calculationConnexion in shortCircuitConnexions.Values)
                {
                    foreach (ExploitationCalculationConnexion exploitationConnexion in calculationConnexion.ExploitationCalculationConnexionDictionary.Values)
                    {
                        if ((exploitationConnexion.ShortCircuitSetValue != null) && (minIcc > exploitationConnexion.ShortCircuitSetValue.If2Min))
                            minIcc = exploitationConnexion.ShortCircuitSetValue.If2Min;
                    }
                }
            }
            return minIcc;
        }

        /// <summary>
        /// Manages the differences according to the type of functional block downstream
        /// </summary>
        public static IProtectApplication GetIProtectApplicationBasedOnTopology(FunctionalBlock theFunctionalBlock, ElectricalEquipment.ElectricalComponent theElectricalComponentToSize)
        {
            // Surge arresters return before any topology checks.
            if (theFunctionalBlock is SurgeArresterBlock)
                return IProtectApplication.ExternalSupply;//Not used anyway

            IProtectApplication result = IProtectApplication.StandardApplication;

            //specific management regarding upstream component)
            SourceBlock theSourceBlock = theFunctionalBlock as SourceBlock;
            if (theSourceBlock != null)
            {
                //AG Source
                if (theSourceBlock.SourceItem is NetSynchronousGenerator)
                {
                    result = IProtectApplication.GeneratorApplication;
                }
                //out of feeder in LV
                else
                {
                    // The cast assumes every non-generator SourceItem is an
                    // ElectricalNetworkComponent; any other type throws InvalidCastException. Only
                    // an LV feeder changes the result, and a grid-supply feeder stays Standard.
                    LVNetworkFeeder feeder = theSourceBlock.SourceItem.ElectricalComponent as LVNetworkFeeder;
                    if (feeder != null)
                        result = feeder.TypeOf.Value == LvFeederTypeofSourceEnumeration.GridPowerSupply.ToString() ? IProtectApplication.StandardApplication : IProtectApplication.LvFeeder;
                }
            }

            //case where the "component" is upstream devices
            else if (theFunctionalBlock.isLVTransformerBlock())
            {
                // if the lv current is calculated for the "TransformerIT". theElectricalComponentToSize is transformer
                if (((LVTransformerBlock)theFunctionalBlock).SwitchgearItem.ElectricalComponent.Id == theElectricalComponentToSize.Id)
                    result = IProtectApplication.TransformerSecondary;
            }

            else
            {
                //case of OMB
                if (theFunctionalBlock.IsMotorBlock())
                {
                    result = IProtectApplication.MotorApplication;
                }

                //non specific management case of LVMotor and LVCapacitor (compared to the line above)
                if (theFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.LVCapacitor || theFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.LVMotors)
                {
                    result = IProtectApplication.ExternalSupply | IProtectApplication.StandardApplication;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the max number of R2  on a route
        /// </summary>
        private int GetNumberOfBypass(Guid expIdGuid)
        {
            // -1 means no bypass was found: there is no upstream UPS, R1 is closed, or NbR2 is
            // below 1.
            int nbOfBypass = -1;
            Terminal theTerminalUpstreamOfR2 = null;
            Terminal theR2TerminalInput = null;
            ElectricalNetworkComponent theR2Component = null;

            // If there are several input terminals, the last one enumerated wins.
            foreach (var upStreamTerminal in DesignElectricalNetworkComponent.AllTerminals.Where(terminal => terminal.Value != null && terminal.Value.Type == TerminalType.Input))
            {
                theR2TerminalInput = upStreamTerminal.Value;
            }

            if (theR2TerminalInput != null && theR2TerminalInput.ConnectedConnection != null)
            {
                theR2Component = theR2TerminalInput.ConnectedConnection.NetworkComponentInput;
            }

            if (theR2Component != null)
            {
                // Again, the last input terminal of the upstream component is used.
                foreach (var upStreamTerminal in theR2Component.AllTerminals.Where(terminal => terminal.Value != null && terminal.Value.Type == TerminalType.Input))
                {
                    theTerminalUpstreamOfR2 = upStreamTerminal.Value;
                }

                // Only follows the link when the far end is an output terminal, which is taken to
                // be the UPS output.
                if (theTerminalUpstreamOfR2 != null && theTerminalUpstreamOfR2.ConnectedConnection != null
                    && theTerminalUpstreamOfR2.ConnectedConnection.InputTerminal.Type == TerminalType.Output)
                {
                    Terminal theUpsTerminal = theTerminalUpstreamOfR2.ConnectedConnection.InputTerminal;
                    // The indexer throws if the UPS has no entry for expIdGuid. The 'as' yields
                    // null when the entry is not an ExploitationNetUps.
                    ExploitationNetUps upsExp = theUpsTerminal.OwnerComponent.ExploitationElectricalComponentDictionary[expIdGuid] as ExploitationNetUps;


                    //check that UPS is not bypassed... SEA sheet behaves like this
                    //knowing that the result should typically be the same and that the condition wouldn't add more flexibility to the calculation
                    if (upsExp != null)
                    {
                        // IsR1Closed must have a value; .Value throws when it is empty.
                        if (!upsExp.IsR1Closed.Value)
                        {
                            // Assumes the UPS's current solution is an UpsSolution; otherwise this
                            // dereferences null.
                            double numberOfR2 = (theUpsTerminal.OwnerComponent.CurrentSolution as UpsSolution).NbR2;
                            if (numberOfR2 >= 1)
                            {
                                nbOfBypass = Convert.ToInt32(numberOfR2);
                                return nbOfBypass;
                            }
                        }
                    }
                }
            }
            return nbOfBypass;
        }

        #endregion

    }
}
