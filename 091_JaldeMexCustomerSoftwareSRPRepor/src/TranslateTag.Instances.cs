using JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using System;
using System.Linq;
using System.Text;
using Distribution = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Distribution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;

namespace JaldeMex.CustomerSoftware.SRP.Report
{
    /// <summary>
    /// Helper to translate image tag "{NetComponent:x:Name}" to an NetworkItem object in report
    /// </summary>
    public partial class TranslateTag : IDataReferenceResolver
    {
        /// <summary>
        /// getting the correct item instance used to resolve protection discrimination formula string.
        /// </summary>
        /// <param name="currentGlobalListComponentType">formula string</param>
        /// <returns>object resolved instance</returns>
        private object resolveDiscriminationComponentInstance(string currentGlobalListComponentType)
        {
            // Tags have the form key.index.property, for example "Prot.2.UpStreamProtection.Name",
            // which splits into key "Prot", index 2 and property "UpStreamProtection.Name". Fewer
            // than three segments resolve to null.
            string[] sstr = currentGlobalListComponentType.Split('.');
            if (sstr.Length >= 3)
            {
                // The index is parsed with no fallback, so a non-numeric second segment throws a
                // FormatException here, unlike the incomer/feeder resolver which falls back to 0.
                int instance = int.Parse(sstr[1], System.Globalization.CultureInfo.CurrentCulture);
                string proeprty = string.Empty;
                // Every segment from the third onward is rejoined with dots, so nested property
                // paths survive the split. For example "a.0.X.Y.Z" yields the path "X.Y.Z".
                for (int i = 2; i < sstr.Length; i++)
                {
                    proeprty = proeprty + sstr[i] + ".";
                }
                // The loop leaves one trailing dot after the last segment; trimming it gives the
                // exact reflection path.
                proeprty = proeprty.TrimEnd('.');
                if (listProtectionCoupleForDiscrimination.ContainsKey(sstr[0]))
                {
                    // A bare "Discrimination" property is rendered as localized selectivity text
                    // instead of the raw property value.
                    if (proeprty == "Discrimination")
                    {
                  
                        string desValue = string.Empty;
                        ProtectionCouple protectionCouple = this.GetPropertyObjectByReflection(listProtectionCoupleForDiscrimination[sstr[0]][instance], proeprty) as ProtectionCouple;
                        if (protectionCouple != null)
                        {
                            desValue = GetDiscriminationLimit(protectionCouple);
                        }

                        // An empty string is returned when the property is not a ProtectionCouple,
                        // so the tag renders blank rather than being left unresolved.
                        return  desValue;
                    }
                    else
                    {
                        string returnValue = GetPropertyObjectByReflection(listProtectionCoupleForDiscrimination[sstr[0]][instance], proeprty) as string;
                        // "NA" is passed through as is, with no equipment details appended after
                        // it.
                        if (returnValue == "NA")
                        {
                            return returnValue;
                        }
                        // The result is the reflected property value followed by up to three
                        // equipment lines, each preceded by a vertical tab.
                        StringBuilder str=new StringBuilder();
                        str.Append(returnValue);
                        // Only the third segment selects the side, so "DownStreamProtection.Name"
                        // and "DownStreamProtection" both get the downstream details.
                        if (sstr[2] == "DownStreamProtection")
                        {
                            NetMVProtection downStreamMVProtection = listProtectionCoupleForDiscrimination[sstr[0]][instance].DownStreamProtection.DesignElectricalNetworkComponent as NetMVProtection;
                            NetCircuitBreaker downStreamCircuitBraker = listProtectionCoupleForDiscrimination[sstr[0]][instance].DownStreamProtection.DesignElectricalNetworkComponent as NetCircuitBreaker;
                            // The component type decides the layout: circuit breaker first, then
                            // MV protection, then a fuse combination unit display result.
                            if (downStreamCircuitBraker != null)
                            {
                                CircuitBreakerDisplayResult breakerDownStreamDisplayResult = downStreamCircuitBraker.DisplayedResult as CircuitBreakerDisplayResult;
                                if (breakerDownStreamDisplayResult != null)
                                {
                                    str.Append('\x0B');
                                    RcdDisplayResult rcdResult = downStreamCircuitBraker.RcdDisplayedResult;
                                    // The RCD designation is added only when an RCD display result
                                    // exists and HasRcd is set. HasRcd.Value throws if HasRcd has
                                    // no value.
                                    if (rcdResult != null && downStreamCircuitBraker.ElectricalComponent.HasRcd.Value)
                                    {
                                        // The null-conditional leaves a trailing space when
                                        // DesignationForAnnotation is null.
                                        str.Append(breakerDownStreamDisplayResult.BreakerDesignation.DisplayedValue + " " + rcdResult.DesignationForAnnotation?.ToString());
                                    }
                                    else
                                    {
                                        str.Append(breakerDownStreamDisplayResult.BreakerDesignation.DisplayedValue);
                                    }
                                    str.Append('\x0B');
                                    str.Append(breakerDownStreamDisplayResult.ProtectionDesignation.DisplayedValue);
                                    str.Append('\x0B');
                                    // Rating line layout is "<rating> <unit> / <polarity>", for
                                    // example "63 A / 4P".
                                    str.Append(breakerDownStreamDisplayResult.ProtectionRating.DisplayedValue + " " + breakerDownStreamDisplayResult.ProtectionRating.UnitLabel + " / " + breakerDownStreamDisplayResult.Polarity.DisplayedValue);
                                }
                            }
                            else if (downStreamMVProtection != null)
                            {
                                MVProtectionDisplayResult downStreamMVDisplayResult = downStreamMVProtection.DisplayedResult as MVProtectionDisplayResult;
                                if (downStreamMVDisplayResult != null)
                                {
                                    // Only the "FuseCombinationUnit" and "Relay" MV types add a
                                    // line. Any other type leaves just the reflected value.
                                    if (downStreamMVProtection.ElectricalComponent.ProtectionMVTypeOf.Value == "FuseCombinationUnit")
                                    {
                                        str.Append('\x0B');
                                        // No space separates the fuse rating from its unit, unlike
                                        // the low-voltage lines.
                                        str.Append(downStreamMVDisplayResult.FuseRange.DisplayedValue + " / " + downStreamMVDisplayResult.FuseRating.DisplayedValue + downStreamMVDisplayResult.FuseRating.UnitLabel);
                                    }
                                    else if (downStreamMVProtection.ElectricalComponent.ProtectionMVTypeOf.Value == "Relay")
                                    {
                                        str.Append('\x0B');
                                        str.Append(downStreamMVDisplayResult.Range.DisplayedValue + " / " + downStreamMVDisplayResult.ProtectionRating.DisplayedValue + downStreamMVDisplayResult.ProtectionRating.UnitLabel);
                                    }
                                }
                            }
                            else
                            {
                                // This branch does not check the component type; it relies on the
                                // display result cast alone, and anything else adds nothing.
                                FuseCombinationUnitDisplayResult atsFuseCombinationUnitDisplayResult = (listProtectionCoupleForDiscrimination[sstr[0]][instance].DownStreamProtection.DesignElectricalNetworkComponent.DisplayedResult as FuseCombinationUnitDisplayResult);
                                if (atsFuseCombinationUnitDisplayResult != null)
                                {
                                    str.Append('\x0B');
                                    str.Append(
                                        atsFuseCombinationUnitDisplayResult.FuseCarrierDesignation.DisplayedValue
                                        );
                                    str.Append('\x0B');
                                    str.Append(
                                        atsFuseCombinationUnitDisplayResult.FuseTypeTechnology.DisplayedValue
                                        );
                                    str.Append('\x0B');
                                    str.Append(
                                        atsFuseCombinationUnitDisplayResult.PhaseRating.DisplayedValue + " " + atsFuseCombinationUnitDisplayResult.PhaseRating.UnitLabel + " / " + 
                                                                                    atsFuseCombinationUnitDisplayResult.Polarity.DisplayedValue
                                        );
                                }
                            }
                        }
                        else if (sstr[2] == "UpStreamProtection")
                        {
                            NetMVProtection upStreamMVProtection = listProtectionCoupleForDiscrimination[sstr[0]][instance].UpStreamProtection.DesignElectricalNetworkComponent as NetMVProtection;
                            // The breaker result is computed before the MV check, but it is used
                            // only when the component is not NetMVProtection.
                            CircuitBreakerDisplayResult breakerUpStreamDisplayResult = listProtectionCoupleForDiscrimination[sstr[0]][instance].UpStreamProtection.DesignElectricalNetworkComponent.DisplayedResult as CircuitBreakerDisplayResult;
                            // Upstream checks MV first and downstream checks breaker first. For
                            // these exclusive types the order gives the same result, but
                            // reordering changes which cast runs first.
                            if (upStreamMVProtection != null)
                            {
                                MVProtectionDisplayResult upStreamMVDisplayResult = listProtectionCoupleForDiscrimination[sstr[0]][instance].UpStreamProtection.DesignElectricalNetworkComponent.DisplayedResult as MVProtectionDisplayResult;
                                if (upStreamMVDisplayResult != null)
                                {
                                    if (upStreamMVProtection.ElectricalComponent.ProtectionMVTypeOf.Value == "FuseCombinationUnit")
                                    {
                                        str.Append('\x0B');
                                        str.Append(upStreamMVDisplayResult.FuseRange.DisplayedValue + " / " + upStreamMVDisplayResult.FuseRating.DisplayedValue + upStreamMVDisplayResult.FuseRating.UnitLabel);
                                    }
                                    else if (upStreamMVProtection.ElectricalComponent.ProtectionMVTypeOf.Value == "Relay")
                                    {
                                        str.Append('\x0B');
                                        str.Append(upStreamMVDisplayResult.Range.DisplayedValue + " / " + upStreamMVDisplayResult.ProtectionRating.DisplayedValue + upStreamMVDisplayResult.ProtectionRating.UnitLabel);
                                    }
                                }
                            }
                            else if (breakerUpStreamDisplayResult != null)
                            {
                                str.Append('\x0B');
                                str.Append(
                                    breakerUpStreamDisplayResult.BreakerDesignation.DisplayedValue
                                    );
                                str.Append('\x0B');
                                str.Append(
                                    breakerUpStreamDisplayResult.ProtectionDesignation.DisplayedValue
                                    );
                                str.Append('\x0B');
                                str.Append(
                                        breakerUpStreamDisplayResult.ProtectionRating.DisplayedValue + " " + breakerUpStreamDisplayResult.ProtectionRating.UnitLabel + " / " + 
                                                                                                   breakerUpStreamDisplayResult.Polarity.DisplayedValue
                                        );
                            }
                            else
                            {
                                FuseCombinationUnitDisplayResult upStreamFuseCombinationUnitDisplayResult = (listProtectionCoupleForDiscrimination[sstr[0]][instance].UpStreamProtection.DesignElectricalNetworkComponent.DisplayedResult as FuseCombinationUnitDisplayResult);
                                if (upStreamFuseCombinationUnitDisplayResult != null)
                                {
                                    str.Append('\x0B');
                                    str.Append(
                                        upStreamFuseCombinationUnitDisplayResult.FuseCarrierDesignation.DisplayedValue
                                        );
                                    str.Append('\x0B');
                                    str.Append(
                                        upStreamFuseCombinationUnitDisplayResult.FuseTypeTechnology.DisplayedValue
                                        );
                                    str.Append('\x0B');
                                    str.Append(
                                        upStreamFuseCombinationUnitDisplayResult.PhaseRating.DisplayedValue + " " + upStreamFuseCombinationUnitDisplayResult.PhaseRating.UnitLabel + " / " +
                                                                         upStreamFuseCombinationUnitDisplayResult.Polarity.DisplayedValue
                                        );
                                }

                            }

                        }
                        return str.ToString();
                    }

                }

            }
            // Null signals an unresolved tag: too few segments, an unknown key, or a property
            // other than the ones handled above.
            return null;
        }

        /// <summary>
        /// Gets the protection discrimination limit.
        /// </summary>
        /// <param name="rcdCouple">rccd couple</param>
        /// <returns>string value of discrimination</returns>
        private static string GetDiscriminationLimit(RcdCouple rcdCouple)
        {
            // RCD selectivity texts come from the RcdProtection resources. Ignored, unknown and
            // not-calculated states render empty.
            string desValue = string.Empty;
            if (rcdCouple == null)
            {
                return desValue;
            }
            // States not listed keep the empty default.
            switch (rcdCouple.Selectivity)
            {
                case SelectivityStates.FullDiscrimination:
                    desValue = Properties.Resources.Report_RcdProtection_FullDiscrimination;
                    break;
                case SelectivityStates.LimitedDiscrimination:
                    desValue = Properties.Resources.Report_RcdProtection_LimitedDiscrimination;
                    break;
                case SelectivityStates.NoDiscrimination:
                    desValue = Properties.Resources.Report_RcdProtection_NoneDiscrimination;                   
                    break;
                case SelectivityStates.NonApplicableProtectionCouple:
                    desValue = Properties.Resources.Report_RcdProtection_NonApplicableDiscrimination;  
                    break;
                case SelectivityStates.IgnoredProtectionCouple:
                    desValue = string.Empty;
                    break;
                case SelectivityStates.UnknownState:
                    desValue = string.Empty;
                    break;
                case SelectivityStates.NotCalculated:
                    desValue = string.Empty;
                    break;

            }
            return desValue;
        }


        /// <summary>
        /// Gets the protection discrimination.
        /// </summary>
        /// <param name="protectionCouple">The protection couple.</param>
        /// <returns>string value of discrimination</returns>
        private static string GetDiscriminationLimit(ProtectionCouple protectionCouple)
        {
            // Each state the kernel sets is read beside the name this switch was written for:
            // Total, Limited, None, NonApplicable and the three NonApplicableFor states.
            string desValue = string.Empty;
            if (protectionCouple == null)
            {
                return desValue;
            }
            switch (protectionCouple.Selectivity)
            {
                // Limited and no discrimination share one rule: if a limit was computed, it is
                // shown as the limited text.
                case SelectivityStates.Limited:
                case SelectivityStates.None:
                case SelectivityStates.LimitedDiscrimination:
                case SelectivityStates.NoDiscrimination:
                    // Double.MinValue marks an absent limit. Any real value, including zero or
                    // negative, counts as computed.
                    if (protectionCouple.SelectivityLimit > Double.MinValue)
                    {
                        // The limit is floored before formatting, for example 12.97 becomes 12,
                        // and it is formatted with the UI culture.
                        desValue = string.Format(System.Globalization.CultureInfo.CurrentUICulture, Properties.Resources.Report_Protection_LimitedDiscrimination, Math.Floor(protectionCouple.SelectivityLimit));
                    }
                    else
                    {
                        desValue = Properties.Resources.Report_Protection_NoDiscrimination;
                    }
                    break;
                case SelectivityStates.NonApplicable:
                case SelectivityStates.NonApplicableProtectionCouple:
                    desValue = Properties.Resources.Report_Protection_DiscrimanationNonApplicableForNoneUpstreamLvProtection;
                    break;
                case SelectivityStates.Total:
                case SelectivityStates.FullDiscrimination:
                    desValue = Properties.Resources.Report_Protection_FullDiscrimination;
                    break;
                case SelectivityStates.NonApplicableForLvLvTransformer:
                case SelectivityStates.IgnoredProtectionCouple:
                    desValue = Properties.Resources.Report_Protection_DiscrimanationNonApplicableForLvLvTransformer;
                    break;
                case SelectivityStates.NonApplicableForMutualisation:
                case SelectivityStates.UnknownState:
                    desValue = Properties.Resources.Report_Protection_DiscrimanationNonApplicableForMutualisation;
                    break;
                case SelectivityStates.NonApplicableForCoupling:
                case SelectivityStates.NotCalculated:  
                    desValue = Properties.Resources.Report_Protection_DiscrimanationNonApplicableForCoupling;
                    break;
            }
            return desValue;
        }

        /// <summary>
        /// get the correct item instance used to resolve RCD details discrimination formula string.
        /// </summary>
        /// <param name="currentGlobalListComponentType">formula string</param>
        /// <returns>object resolved instance</returns>
        private object resolveDiscriminationRcdComponentInstance(string currentGlobalListComponentType)
        {
            // Tags use the same key.index.property layout as protection couples, but they are
            // looked up in the RCD couple table.
            string[] sstr = currentGlobalListComponentType.Split('.');
            if (sstr.Length >= 3)
            {
                // A non-numeric index throws here, and an index out of range throws when the list
                // is indexed.
                int instance = int.Parse(sstr[1], System.Globalization.CultureInfo.CurrentCulture);
                string proeprty = string.Empty;
                for (int i = 2; i < sstr.Length; i++)
                {
                    proeprty = proeprty + sstr[i] + ".";
                }
                proeprty = proeprty.TrimEnd('.');

                if (listRcdCoupleForDiscrimination.ContainsKey(sstr[0]))
                {
                    // "Discrimination" resolves to the RCD selectivity text, or to empty if the
                    // reflected object is not an RcdCouple.
                    if (proeprty == "Discrimination")
                    {
                        string desValue = string.Empty;
                        RcdCouple rcdCouple = this.GetPropertyObjectByReflection(listRcdCoupleForDiscrimination[sstr[0]][instance], proeprty) as RcdCouple;
                        if (rcdCouple != null)
                        {
                            desValue = GetDiscriminationLimit(rcdCouple);
                        }
                        return desValue;
                    }
                    else
                    {
                        string propReflection = GetPropertyObjectByReflection(listRcdCoupleForDiscrimination[sstr[0]][instance], proeprty) as string;
                        // "NA" is returned unchanged with no component name appended.
                        if (propReflection == "NA")
                        {
                            return propReflection;
                        }
                        // The output is "<value> (<component name>)", for example "30 mA (Q12)".
                        // The pattern is fixed by the invariant culture, and the name is included
                        // only for the side named in the third segment.
                        StringBuilder sb = new StringBuilder();

                        if (sstr[2] == "DownStreamRcd" && listRcdCoupleForDiscrimination[sstr[0]][instance].DownStreamElectricalComponent != null)
                        {
                            NetworkItem nitem = listRcdCoupleForDiscrimination[sstr[0]][instance].DownStreamElectricalComponent;
                            sb.Append(String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} ({1})", propReflection, nitem.Name.DisplayedValue));
                        }
                        else
                        {
                            if (sstr[2] == "UpStreamRcd" && listRcdCoupleForDiscrimination[sstr[0]][instance].UpStreamElectricalComponent != null)
                            {
                                NetworkItem nitem = listRcdCoupleForDiscrimination[sstr[0]][instance].UpStreamElectricalComponent;
                                sb.Append(String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} ({1})", propReflection, nitem.Name.DisplayedValue));
                            }
                        }
                        // An empty string results when the side is neither DownStreamRcd nor
                        // UpStreamRcd, or when its component is null.
                        return sb.ToString();
                    }
                }

            }
            return null;
        }

        /// <summary>
        /// resolves the exploitation mode instance.
        /// </summary>
        /// <param name="currentGlobalListComponentType">type of the current items list.</param>
        /// <returns>object resolved instance</returns>
        private object resolveExploitationModeInstance(string currentGlobalListComponentType)
        {
            // The whole tag is the numeric mode index. Non-numeric input throws a FormatException.
            int exploIndex = int.Parse(currentGlobalListComponentType, System.Globalization.CultureInfo.CurrentCulture);
            if (exploitationModeDictionnaryForDiscrimination.ContainsKey(exploIndex))
            {
                // An unknown index, a missing mode, a missing name, or an empty display name all
                // resolve to null.
                if (exploitationModeDictionnaryForDiscrimination[exploIndex] != null
                    && exploitationModeDictionnaryForDiscrimination[exploIndex].Name != null
                    && !string.IsNullOrEmpty(exploitationModeDictionnaryForDiscrimination[exploIndex].Name.DisplayedValue))
                {
                    return exploitationModeDictionnaryForDiscrimination[exploIndex].Name.DisplayedValue;
                }
            }
            return null;
        }

        /// <summary>
        /// Resolve NetComponent Instance for incomer or outcomer
        /// </summary>
        /// <param name="currentGlobalListComponentType">Tag of the network component. On the form &lt;TypeEquipment&gt;_ID.key.property</param>
        /// <returns>Resolved equipement</returns>
        private object resolveNetComponentInstanceIncomerFeeder(string currentGlobalListComponentType, bool incomer, bool nbFeeder)
        {
            // Tags follow the same key.index.property layout, where incomer selects the supplying
            // side and nbFeeder allows returning the switchboard itself.
            string[] sstr = currentGlobalListComponentType.Split('.');
            if (sstr.Length >= 3)
            {
                int instance = 0;
                // A bad index falls back to 0, so a malformed tag resolves against the first
                // component of that key.
                try
                {
                    instance = int.Parse(sstr[1], System.Globalization.CultureInfo.CurrentCulture);
                }
                catch (Exception)
                {
                    instance = 0;
                }
                string proeprty = "";
                for (int i = 2; i < sstr.Length; i++)
                {
                    proeprty = proeprty + sstr[i] + ".";
                }
                proeprty = proeprty.TrimEnd('.');

                if (listElectricalNetworkComponent.ContainsKey(sstr[0]))
                {
                    object netComponent = null;
                    Interconnection interconnectComponent = listElectricalNetworkComponent[sstr[0]][instance] as Interconnection;
                    if (interconnectComponent != null)
                    {
                        // The incomer comes from the first terminal's connection output.
                        // Otherwise, or when the first terminal is unconnected, the second
                        // terminal's input is used even if incomer is true.
                        if (incomer == true && interconnectComponent.FirstTerminal.ConnectedConnection != null)
                        {
                            netComponent = interconnectComponent.FirstTerminal.ConnectedConnection.NetworkComponentOutput;
                        }
                        else if (interconnectComponent.SecondTerminal.ConnectedConnection != null)
                        {
                            netComponent = interconnectComponent.SecondTerminal.ConnectedConnection.NetworkComponentInput;
                        }
                        else
                        {
                            // "-" is shown when no terminal connection is available on the chosen
                            // side.
                            return "-";
                        }
                    }
                    else
                    {
                        Distribution distComponent = listElectricalNetworkComponent[sstr[0]][instance] as Distribution;
                        if (distComponent != null)
                        {
                            if (incomer == true)
                            {
                                // Only the first connected sink or source-sink terminal counts, in
                                // dictionary order, so a board fed from several sides reports a
                                // single incomer.
                                foreach (Terminal terminal in distComponent.AllTerminals.Values)
                                {
                                    if (terminal.Type == TerminalType.Sink || terminal.Type == TerminalType.SourceSink)
                                    {
                                        if (terminal.ConnectedConnection != null)
                                        {
                                            netComponent = terminal.ConnectedConnection.NetworkComponentOutput;
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // For outgoing requests the switchboard itself is the target, and
                                // only when nbFeeder is set. Otherwise netComponent stays null.
                                if (nbFeeder == true)
                                {
                                    netComponent = distComponent;
                                }
                            }

                        }
                    }
                        // Reflection is given a null object when nothing was found, including for
                        // components that are neither interconnections nor distributions.
                        return this.GetPropertyObjectByReflection(netComponent, proeprty);

                }
            }
            return null;
        }
    }
}
