using System;
using JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using System.Globalization;
using JaldeMex.CustomerSoftware.SRP.Report.Properties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using System.Windows;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;

namespace JaldeMex.CustomerSoftware.SRP.Report
{
    public partial class TranslateTag : IDataReferenceResolver
    {
        /// <summary>
        /// Method to resolve particular path.
        /// </summary>
        /// <param name="path">string containing the path refered by the DDT</param>
        /// <param name="componentDataType">enumeration for the component data type</param>
        /// <returns>object the tag value</returns>
        private object ResolveParticularTags(string path, ComponentDataTypes componentDataType)
        {
            // Resolves protection-couple report tags. Returns null when the component data type is
            // not ProtectionCouple or when no selectivity controller exists, and "NA" when no
            // protection couple is found for the component.
            object tagValue = null;
            CustomTags tag = ExtractTagFromPath(path);
            ReportElectricalNetworkComponent component = getCurrentReportElectricalNetworkComponent();

            // Index into ANSI5051TrippingCurves. It is always zero here, so only the first
            // tripping curve of a circuit breaker is ever reported.
            int z = 0;

            // Every lookup below depends on the selectivity controller. Without it the method
            // falls through and returns null rather than "NA".
            if (componentDataType == ComponentDataTypes.ProtectionCouple
                && project.NetworkSelectivityController != null)
            {
                // This stays null when no couple list matches. In that case the else branch at the
                // end returns "NA" for every tag.
                ProtectionCouple currentprotectionCouple=null;
                // currentComponentId is Guid.Empty when no specific component was selected. The
                // couple is then looked up by the current report component's own id.
                if (currentComponentId != Guid.Empty)
                {
                    //if not a voltage transformer    
                    if (currentComponentId != component.ElectricalNetworkComponent.ElectricalComponent.Id)
                    {
                        // This checks that the lists for the report component and for
                        // currentComponentId are non-null, then calls Count on the list for
                        // currentComponentId. Both lists come from
                        // separate calls. Only the first couple in the list is used.
                        if (project.NetworkSelectivityController.GetProtectionCouple(currentExploitationMode,
                        component.ElectricalNetworkComponent.ElectricalComponent.Id) != null &&
                        project.NetworkSelectivityController.GetProtectionCouple(currentExploitationMode,
                        currentComponentId) != null &&
                        project.NetworkSelectivityController.GetProtectionCouple(currentExploitationMode,
                        currentComponentId).Count > 0)
                            {
                                // GetProtectionCouple is called again rather than reusing the
                                // earlier result. Any change to its cost or side effects affects
                                // this branch.
                                currentprotectionCouple = project.NetworkSelectivityController.GetProtectionCouple(currentExploitationMode,
                            currentComponentId)[0];
                            }
                    }
                    //in case of voltage transformer    
                    else if (project.NetworkSelectivityController.GetProtectionCouple(currentExploitationMode,
                        component.ElectricalNetworkComponent.ElectricalComponent.Id) != null && project.NetworkSelectivityController.GetProtectionCouple(currentExploitationMode,
                        component.ElectricalNetworkComponent.ElectricalComponent.Id).Count > 0)
                    {
                        // Here the selected id equals the component's own id, so the component's
                        // own couple list is used. Its first entry is taken.
                        currentprotectionCouple = project.NetworkSelectivityController.GetProtectionCouple(currentExploitationMode,
                            component.ElectricalNetworkComponent.ElectricalComponent.Id)[0];
                    }
                }
                //in case of voltage transformer from mediam switchboard
                else if (project.NetworkSelectivityController.GetProtectionCouple(currentExploitationMode,
                        component.ElectricalNetworkComponent.ElectricalComponent.Id) != null && project.NetworkSelectivityController.GetProtectionCouple(currentExploitationMode,
                        component.ElectricalNetworkComponent.ElectricalComponent.Id).Count > 0)
                {
                    // Same lookup as the branch above, applied when no component id is selected.
                    currentprotectionCouple = project.NetworkSelectivityController.GetProtectionCouple(currentExploitationMode,
                        component.ElectricalNetworkComponent.ElectricalComponent.Id)[0];
                }
                // RCD couples are always looked up in the main exploitation mode, whereas
                // protection couples use currentExploitationMode. The two can therefore describe
                // different modes.
                RcdCouple currentRcdCouple = project.NetworkSelectivityController.GetRcdCouple(
                project.CurrentElectricalNetwork.ExploitationModeDictionary.MainExploitationMode.Id,
                component.ElectricalNetworkComponent.ElectricalComponent.Id);
                // Overrides the initial RCD lookup using the same id selection as the protection
                // couple. When no id is selected, or the id equals the component's own, the call
                // repeats the initial lookup.
                if (currentComponentId != Guid.Empty)
                {
                    if (currentComponentId != component.ElectricalNetworkComponent.ElectricalComponent.Id)
                    {
	                    currentRcdCouple = project.NetworkSelectivityController.GetRcdCouple(
	                    project.CurrentElectricalNetwork.ExploitationModeDictionary.MainExploitationMode.Id,
	                    currentComponentId);
	                }
	                else
	                {
	                    currentRcdCouple = project.NetworkSelectivityController.GetRcdCouple(
	                    project.CurrentElectricalNetwork.ExploitationModeDictionary.MainExploitationMode.Id,
	                    component.ElectricalNetworkComponent.ElectricalComponent.Id);
                    }
                }
                else
                {
                                currentRcdCouple = project.NetworkSelectivityController.GetRcdCouple(
                    project.CurrentElectricalNetwork.ExploitationModeDictionary.MainExploitationMode.Id,
                    component.ElectricalNetworkComponent.ElectricalComponent.Id);
                }
                // Every tag handled below requires a protection couple, even the RCD-only tags.
                // Without a couple they all report "NA".
                if (currentprotectionCouple != null)
                {
                    // The 'as' casts yield null when the device is not of that kind. Each range,
                    // rating or setting case tries circuit breaker first, then fuse combination
                    // unit, then MV protection.
                    CircuitBreakerSolution downstreamCbSolution = currentprotectionCouple.DownStreamProtection.DesignElectricalNetworkComponent.CurrentSolution as CircuitBreakerSolution;
                    CircuitBreakerDisplayResult downstreamCbDisplayResult = currentprotectionCouple.DownStreamProtection.DesignElectricalNetworkComponent.DisplayedResult as CircuitBreakerDisplayResult;
                    // Upstream protection may be absent, so every upstream lookup is guarded.
                    // Downstream protection is dereferenced without a null check on the lines
                    // above.
                    CircuitBreakerSolution upstreamCbSolution = currentprotectionCouple.UpStreamProtection != null ? currentprotectionCouple.UpStreamProtection.DesignElectricalNetworkComponent.CurrentSolution as CircuitBreakerSolution : null;
                    CircuitBreakerDisplayResult upstreamCbDisplayResult = currentprotectionCouple.UpStreamProtection != null ? currentprotectionCouple.UpStreamProtection.DesignElectricalNetworkComponent.DisplayedResult as CircuitBreakerDisplayResult : null;
                    FuseCombinationUnitDisplayResult downstreamFuDisplayResult = currentprotectionCouple.DownStreamProtection.DesignElectricalNetworkComponent.DisplayedResult as FuseCombinationUnitDisplayResult;
                    FuseCombinationUnitDisplayResult upstreamFuDisplayResult = currentprotectionCouple.UpStreamProtection != null ? currentprotectionCouple.UpStreamProtection.DesignElectricalNetworkComponent.DisplayedResult as FuseCombinationUnitDisplayResult : null;
                    // This null check on DownStreamProtection comes too late to matter. Lines 104,
                    // 105 and 108 have already dereferenced it.
                    MVProtectionDisplayResult downstreamMVFuseDisplayResult = currentprotectionCouple.DownStreamProtection !=null ? currentprotectionCouple.DownStreamProtection.DesignElectricalNetworkComponent.DisplayedResult as MVProtectionDisplayResult : null;
                    MVProtectionDisplayResult upstreamMVFuseDisplayResult = currentprotectionCouple.UpStreamProtection != null ? currentprotectionCouple.UpStreamProtection.DesignElectricalNetworkComponent.DisplayedResult as MVProtectionDisplayResult : null;

                    switch (tag)
                    {
                        // The Discrimination case writes SelectivityStatus back onto the couple
                        // before returning it. Later reads of the couple therefore see the report
                        // text.
                        case CustomTags.Discrimination:
                            if (currentprotectionCouple.UpStreamProtection != null)
                            {
                                switch (currentprotectionCouple.Selectivity)
                                {
                                    // Leaves SelectivityStatus unchanged, so whatever value it
                                    // already held is reported. If that value is null, the tag
                                    // falls back to "NA".
                                    case SelectivityStates.DownStreamProtectionDeviceNotConfigured:
                                        break;
                                    case SelectivityStates.NotFullyDiscriminated:
                                    case SelectivityStates.NoDiscrimination:
                                        // double.MinValue marks "no limit computed". Any real
                                        // limit is floored to whole units before formatting. For
                                        // example, a limit of 1234.9 is shown as 1234.
                                        if (currentprotectionCouple.SelectivityLimit > double.MinValue)
                                        {
                                            currentprotectionCouple.SelectivityStatus = string.Format(CultureInfo.CurrentUICulture, Resources.CurveModule_Protection_LimitedDiscrimination,
                                            Math.Floor(currentprotectionCouple.SelectivityLimit));
                                        }
                                        else
                                        {
                                            currentprotectionCouple.SelectivityStatus = Resources.CurveModule_Protection_NoDiscrimination;
                                        }
                                        break;
                                    case SelectivityStates.NoDiscriminationForLVLVTransformer:
                                        currentprotectionCouple.SelectivityStatus = Resources.CurveModule_Protection_DiscrimanationNonApplicableForLvLvTransformer;
                                        break;
                                    case SelectivityStates.NoDiscriminationForVoltageTransformers:
                                        currentprotectionCouple.SelectivityStatus = Resources.CurveModule_Protection_DiscrimanationNonApplicableForMutualisation;
                                        break;
                                    // Every other state, including FullDiscrimination, is reported
                                    // as full discrimination.
                                    default:
                                        currentprotectionCouple.SelectivityStatus = Resources.CurveModule_Protection_FullDiscrimination;
                                        break;
                                }
                            }
                            else
                            {
                                // With no upstream device, discrimination does not apply and the
                                // non-applicable message is used.
                                currentprotectionCouple.SelectivityStatus = Resources.CurveModule_Protection_DiscrimanationNonApplicableForNoneUpstreamLvProtection;
                            }

                            // A null status is turned into "NA" so the placeholder is never left
                            // empty.
                            tagValue = currentprotectionCouple.SelectivityStatus;
                            if (tagValue == null)
                            {
                                tagValue = "NA";
                            }

                            break;

                        case CustomTags.ProtectionCurveTitle:
                            // Each name/title tag prefers a value stored on the couple and
                            // computes a fallback only when that value is null.
                            tagValue = currentprotectionCouple.ProtectionCurveTitle;
                            if (tagValue == null)
                            {
                                tagValue = getCurrentTitle(currentprotectionCouple);
                            }
                            break;
                        case CustomTags.ProtectionIb:
                            // Ehpi blocks report Ib as "NA". Otherwise Ib is truncated toward zero
                            // and suffixed with "A". For example, 63.8 becomes "63A".
                            if (currentprotectionCouple.DownStreamProtection.DesignElectricalNetworkComponent.OwnerFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.Ehpi)
                            {
                                tagValue = "NA";
                            }
                            else
                            {
                                tagValue = (int)currentprotectionCouple.ProtectionIb + "A";
                            }
                            break;
                        case CustomTags.ProtectionIkMaxName:
                            tagValue = currentprotectionCouple.ProtectionIkMaxName;
                            if (tagValue == null)
                            {
                                tagValue = resolveIkName(currentprotectionCouple, IkSymbol.Max);
                            }
                            break;
                        case CustomTags.ProtectionIkMax:
                            tagValue = currentprotectionCouple.ProtectionIkMax;
                            break;
                        case CustomTags.ProtectionIkminName:
                            tagValue = currentprotectionCouple.ProtectionIkminName;
                            if (tagValue == null)
                            {
                                tagValue = resolveIkName(currentprotectionCouple, IkSymbol.Min);
                            }
                            break;
                        case CustomTags.ProtectionIkmin:
                            tagValue = currentprotectionCouple.ProtectionIkmin;
                            break;
                        case CustomTags.ProtectionIfPresent:
                            // Presence is derived only from the stored If name. The readIfName
                            // fallback is not considered here.
                            tagValue = currentprotectionCouple.ProtectionIfName != null ? true : false;
                            break;
                        case CustomTags.ProtectionIfName:
                            tagValue = currentprotectionCouple.ProtectionIfName;
                            if (tagValue == null)
                            {
                                tagValue = readIfName(currentprotectionCouple);
                            }
                            break;
                        case CustomTags.ProtectionIf:
                            tagValue = currentprotectionCouple.ProtectionIf;
                            break;
                        case CustomTags.DownstreamName:
                            if (currentprotectionCouple.DownStreamProtection != null)
                            {
                                tagValue = currentprotectionCouple.DownStreamProtection.DesignElectricalNetworkComponent.Name.DisplayedValue;
                            }
                            else
                                tagValue = "NA";
                            break;
                        case CustomTags.UpstreamName:
                            if (currentprotectionCouple.UpStreamProtection != null)
                            {
                                tagValue = currentprotectionCouple.UpStreamProtection.DesignElectricalNetworkComponent.Name.DisplayedValue;
                            }
                            else
                                tagValue = "NA";
                            break;
                        case CustomTags.DownstreamRange:
                            // Each range, designation and rating case starts from "NA". The value
                            // stays "NA" when no display result matches, or when an MV display
                            // field is null.
                            tagValue = "NA";
                            if (downstreamCbDisplayResult != null)
                            {
                                tagValue = downstreamCbDisplayResult.BreakerRangeName.DisplayedValue;
                            }
                            else if (downstreamFuDisplayResult != null)
                            {
                                // The fuse range is built from the range name and the carrier
                                // designation, joined by a space.
                                tagValue = downstreamFuDisplayResult.RangeName.DisplayedValue + " " + downstreamFuDisplayResult.FuseCarrierDesignation.DisplayedValue;
                            }
                            else if (downstreamMVFuseDisplayResult != null)
							{
								if (downstreamMVFuseDisplayResult.FuseRange.DisplayedValue != null) tagValue = downstreamMVFuseDisplayResult.FuseRange.DisplayedValue;
							}
                            break;
                        case CustomTags.UpstreamRange:
                            tagValue = "NA";
                            if (upstreamCbDisplayResult != null)
                            {
                                tagValue = upstreamCbDisplayResult.BreakerRangeName.DisplayedValue;
                            }
                            else if (upstreamFuDisplayResult != null)
                            {
                                tagValue = upstreamFuDisplayResult.RangeName.DisplayedValue + " " + upstreamFuDisplayResult.FuseCarrierDesignation.DisplayedValue;
                            }
                            else if (upstreamMVFuseDisplayResult != null)
                            {
                                if (upstreamMVFuseDisplayResult.FuseRange.DisplayedValue != null) tagValue = upstreamMVFuseDisplayResult.FuseRange.DisplayedValue;
                            }
                            break;
                        case CustomTags.DownstreamDesignation:
                            tagValue = "NA";
                            if (downstreamCbDisplayResult != null)
                            {
                                tagValue = downstreamCbDisplayResult.BreakerDesignation.DisplayedValue;
                            }
                            else if (downstreamFuDisplayResult != null)
                            {
                                tagValue = downstreamFuDisplayResult.FuseTechnology.DisplayedValue;
                            }
                            else if (downstreamMVFuseDisplayResult != null)
                            {
                                if (downstreamMVFuseDisplayResult.Range.DisplayedValue != null) tagValue = downstreamMVFuseDisplayResult.Range.DisplayedValue;
                            }
                            break;
                        case CustomTags.UpstreamDesignation:
                            tagValue = "NA";
                            if (upstreamCbDisplayResult != null)
                            {
                                tagValue = upstreamCbDisplayResult.BreakerDesignation.DisplayedValue;
                            }
                            else if (upstreamFuDisplayResult != null)
                            {
                                tagValue = upstreamFuDisplayResult.FuseTechnology.DisplayedValue;
                            }
                            else if (upstreamMVFuseDisplayResult != null)
                            {
                                if (upstreamMVFuseDisplayResult.Range.DisplayedValue != null) tagValue = upstreamMVFuseDisplayResult.Range.DisplayedValue;
                            }
                            break;
                        case CustomTags.DownstreamRating:
                            tagValue = "NA";
                            if (downstreamCbDisplayResult != null)
                            {
                                tagValue = downstreamCbDisplayResult.BreakerRating.DisplayedValue;
                            }
                            else if (downstreamFuDisplayResult != null)
                            {
                                tagValue = downstreamFuDisplayResult.PhaseRating.DisplayedValue;
                            }
                            else if (downstreamMVFuseDisplayResult != null)
                            {
                                // For MV protection, a non-null Range selects the protection
                                // rating. Otherwise a non-null FuseRange selects the fuse rating.
                                // If neither is set, the value stays "NA".
                                if (downstreamMVFuseDisplayResult.Range.DisplayedValue != null) tagValue = downstreamMVFuseDisplayResult.ProtectionRating.DisplayedValue;
								else
									if (downstreamMVFuseDisplayResult.FuseRange.DisplayedValue != null) tagValue = downstreamMVFuseDisplayResult.FuseRating.DisplayedValue;
                            }
                            break;
                        case CustomTags.UpstreamRating:
                            tagValue = "NA";
                            if (upstreamCbDisplayResult != null)
                            {
                                tagValue = upstreamCbDisplayResult.BreakerRating.DisplayedValue;
                            }
                            else if (upstreamFuDisplayResult != null)
                            {
                                tagValue = upstreamFuDisplayResult.PhaseRating.DisplayedValue;
                            }
                            else if (upstreamMVFuseDisplayResult != null)
                            {
                                if (upstreamMVFuseDisplayResult.Range.DisplayedValue != null) tagValue = upstreamMVFuseDisplayResult.ProtectionRating.DisplayedValue;
                                else
                                    if (upstreamMVFuseDisplayResult.FuseRange.DisplayedValue != null) tagValue = upstreamMVFuseDisplayResult.FuseRating.DisplayedValue;
                            }
                            break;
                        // Trip unit tags apply only to circuit breakers. Fuses and MV devices
                        // always report "NA".
                        case CustomTags.DownstreamTUDesignation:
                            tagValue = "NA";
                            if (downstreamCbDisplayResult != null)
                            {
                                tagValue = downstreamCbDisplayResult.ProtectionDesignation.DisplayedValue;
                            }
                            break;
                        case CustomTags.UpstreamTUDesignation:
                            tagValue = "NA";
                            if (upstreamCbDisplayResult != null)
                            {
                                tagValue = upstreamCbDisplayResult.ProtectionDesignation.DisplayedValue;
                            }
                            break;
                        case CustomTags.DownstreamTURating:
                            tagValue = "NA";
                            if (downstreamCbDisplayResult != null)
                            {
                                tagValue = downstreamCbDisplayResult.ProtectionRating.DisplayedValue;
                            }
                            break;
                        case CustomTags.UpstreamTURating:
                            tagValue = "NA";
                            if (upstreamCbDisplayResult != null)
                            {
                                tagValue = upstreamCbDisplayResult.ProtectionRating.DisplayedValue;
                            }
                            break;
                        // DDR name tags always report "NA". Both RCD couple and RCD device may be
                        // null, so each field is guarded twice.
                        case CustomTags.DownstreamDDRName:
                            tagValue = "NA";
                            break;
                        case CustomTags.DownstreamDDRDesignation:
                            tagValue = "NA";
                            if (currentRcdCouple != null)
                            {
                                if (currentRcdCouple.DownStreamRcd != null)
                                {
                                    tagValue = currentRcdCouple.DownStreamRcd.Designation;
                                }
                            }
                            break;
                        case CustomTags.DownstreamDDRClass:
                            tagValue = "NA";
                            if (currentRcdCouple != null)
                            {
                                if (currentRcdCouple.DownStreamRcd != null)
                                {
                                    tagValue = currentRcdCouple.DownStreamRcd.Class.ToString();
                                }
                            }
                            break;
                        case CustomTags.DownstreamDDRSensitivity:
                            tagValue = "NA";
                            if (currentRcdCouple != null)
                            {
                                if (currentRcdCouple.DownStreamRcd != null)
                                {
                                   // The downstream sensitivity is returned as its raw value. The
                                   // upstream sensitivity is formatted with the current culture
                                   // instead.
                                   tagValue = currentRcdCouple.DownStreamRcd.Sensivity;
                                }
                            }
                            break;
                        case CustomTags.DownstreamDDRTempo:
                            tagValue = "NA";
                            if (currentRcdCouple != null)
                            {
                                if (currentRcdCouple.DownStreamRcd != null)
                                {
                                    tagValue = currentRcdCouple.DownStreamRcd.Tempo;
                                }
                            }
                            break;
                        case CustomTags.DownstreamDDRBreaktime:
                            tagValue = "NA";
                            if (currentRcdCouple != null)
                            {
                                if (currentRcdCouple.DownStreamRcd != null)
                                {
                                    tagValue = currentRcdCouple.DownStreamRcd.BreakTime;
                                }
                            }
                            break;
                        case CustomTags.UpstreamDDRName:
                            tagValue = "NA";
                            break;
                        case CustomTags.UpstreamDDRDesignation:
                            tagValue = "NA";
                            if (currentRcdCouple != null)
                            {
                                if (currentRcdCouple.UpStreamRcd != null)
                                {
                                    tagValue = currentRcdCouple.UpStreamRcd.Designation;
                                }
                            }
                            break;
                        case CustomTags.UpstreamDDRClass:
                            tagValue = "NA";
                            if (currentRcdCouple != null)
                            {
                                if (currentRcdCouple.UpStreamRcd != null)
                                {
                                    tagValue = currentRcdCouple.UpStreamRcd.Class.ToString();
                                }
                            }
                            break;
                        case CustomTags.UpstreamDDRSensitivity:
                            tagValue = "NA";
                            if (currentRcdCouple != null)
                            {
                                if (currentRcdCouple.UpStreamRcd != null)
                                {
                                    tagValue = currentRcdCouple.UpStreamRcd.Sensivity.ToString(CultureInfo.CurrentCulture);
                                }
                            }
                            break;
                        case CustomTags.UpstreamDDRTempo:
                            tagValue = "NA";
                            if (currentRcdCouple != null)
                            {
                                if (currentRcdCouple.UpStreamRcd != null)
                                {
                                    tagValue = currentRcdCouple.UpStreamRcd.Tempo;
                                }
                            }
                            break;
                        case CustomTags.UpstreamDDRBreaktime:
                            tagValue = "NA";
                            if (currentRcdCouple != null)
                            {
                                if (currentRcdCouple.UpStreamRcd != null)
                                {
                                    tagValue = currentRcdCouple.UpStreamRcd.BreakTime;
                                }
                            }
                            break;
                        case CustomTags.DDRCurveTitle:
                            tagValue = "NA";
                            if (currentRcdCouple != null)
                            {
                                tagValue = currentRcdCouple.RcdCurveTitle;
                            }
                            // "NA" here means that no RCD couple was found. A null title also
                            // falls back to the protection couple's title.
                            if (tagValue == null || (string)tagValue == "NA")
                            {
                                tagValue = getCurrentTitle(currentprotectionCouple);
                            }
                            break;
                        // The text is written back onto the RCD couple. States not listed leave
                        // the previous RcdSelectivityStatus in place, and that value is returned
                        // as it is, even if null.
                        case CustomTags.DDRDiscrimination:
                            tagValue = "NA";
                            if (currentRcdCouple != null)
                            {
                               if (currentRcdCouple.UpStreamRcd != null)
                               {
                                   switch(currentRcdCouple.Selectivity)
                                   {
                                       case SelectivityStates.FullDiscrimination:
                                            currentRcdCouple.RcdSelectivityStatus = Resources.CurveModule_Rcd_FullDiscrimination;
                                            break;
                                       case SelectivityStates.NotFullyDiscriminated:
                                            currentRcdCouple.RcdSelectivityStatus = Resources.CurveModule_Rcd_LimitedDiscrimination;
                                            break;
                                       case SelectivityStates.NoDiscrimination:
                                            currentRcdCouple.RcdSelectivityStatus = Resources.CurveModule_Rcd_NoDiscrimination;
                                            break;
                                       case SelectivityStates.DownStreamProtectionDeviceNotConfigured:
                                            currentRcdCouple.RcdSelectivityStatus = Resources.CurveModule_Rcd_NonApplicableDiscrimination;
                                            break;
                                   }
                               }
                               else
                               {
                                   currentRcdCouple.RcdSelectivityStatus = Resources.CurveModule_Rcd_NonApplicableDiscrimination;
                               }
                               tagValue = currentRcdCouple.RcdSelectivityStatus;
                            }
                            break;
                        case CustomTags.DownstreamIr:
                            tagValue = "NA";
                            if (downstreamCbSolution != null)
                            {
                                // ANSI5051TrippingCurves must have at least one entry for any
                                // circuit breaker solution. Otherwise indexing throws.
                                tagValue = downstreamCbSolution.ANSI5051TrippingCurves[z].ProtectionFunctionSetting.ThermalSettings.ILongThreshold.DisplayedValue;
                                if (downstreamCbDisplayResult != null && !string.IsNullOrEmpty(downstreamCbDisplayResult.IrFactor))
                                {
                                    // When a factor string is present, it is appended in
                                    // parentheses. For example, "400" with factor "0.8" gives "400
                                    // (0.8)".
                                    tagValue = tagValue + " (" + downstreamCbDisplayResult.IrFactor + ")";
                                }
                            }
                            break;
                        case CustomTags.DownstreamTr:
                            tagValue = "NA";
                            if (downstreamCbSolution != null)
                            {
                                tagValue = downstreamCbSolution.ANSI5051TrippingCurves[z].ProtectionFunctionSetting.ThermalSettings.TLongDelay.DisplayedValue;
                            }
                            break;
                        case CustomTags.DownstreamIsd:
                            tagValue = "NA";
                            if (downstreamCbSolution != null)
                            {
                                tagValue = downstreamCbSolution.ANSI5051TrippingCurves[z].ProtectionFunctionSetting.MagneticSettings.IShortThreshold.DisplayedValue;
                                if (downstreamCbDisplayResult != null && !string.IsNullOrEmpty(downstreamCbDisplayResult.IsdFactor))
                                {
                                    tagValue = tagValue + " (" + downstreamCbDisplayResult.IsdFactor + ")";
                                }
                            }
                            break;
                        case CustomTags.DownstreamTsd:
                            tagValue = "NA";
                            if (downstreamCbSolution != null)
                            {
                                tagValue = downstreamCbSolution.ANSI5051TrippingCurves[z].ProtectionFunctionSetting.MagneticSettings.TShortDelay.DisplayedValue;
                            }
                            break;
                        case CustomTags.DownstreamIi:
                            tagValue = "NA";
                            if (downstreamCbSolution != null)
                            {
                                tagValue = downstreamCbSolution.ANSI5051TrippingCurves[z].ProtectionFunctionSetting.InstantaneousSettings.IInstantaneousThreshold.DisplayedValue;
                                if (downstreamCbDisplayResult != null && !string.IsNullOrEmpty(downstreamCbDisplayResult.IiFactor))
                                {
                                    tagValue = tagValue + " (" + downstreamCbDisplayResult.IiFactor + ")";
                                }
                            }
                            break;
                        case CustomTags.UpstreamIr:
                            tagValue = "NA";
                            if (upstreamCbSolution != null)
                            {
                                tagValue = upstreamCbSolution.ANSI5051TrippingCurves[z].ProtectionFunctionSetting.ThermalSettings.ILongThreshold.DisplayedValue;
                                if (upstreamCbDisplayResult != null && !string.IsNullOrEmpty(upstreamCbDisplayResult.IrFactor))
                                {
                                    tagValue = tagValue + " (" + upstreamCbDisplayResult.IrFactor + ")";
                                }
                            }
                            break;
                        case CustomTags.UpstreamTr:
                            tagValue = "NA";
                            if (upstreamCbSolution != null)
                            {
                                tagValue = upstreamCbSolution.ANSI5051TrippingCurves[z].ProtectionFunctionSetting.ThermalSettings.TLongDelay.DisplayedValue;
                            }
                            break;
                        case CustomTags.UpstreamIsd:
                            tagValue = "NA";
                            if (upstreamCbSolution != null)
                            {
                                tagValue = upstreamCbSolution.ANSI5051TrippingCurves[z].ProtectionFunctionSetting.MagneticSettings.IShortThreshold.DisplayedValue;
                                if (upstreamCbDisplayResult != null && !string.IsNullOrEmpty(upstreamCbDisplayResult.IsdFactor))
                                {
                                    tagValue = tagValue + " (" + upstreamCbDisplayResult.IsdFactor + ")";
                                }
                            }
                            break;
                        case CustomTags.UpstreamTsd:
                            tagValue = "NA";
                            if (upstreamCbSolution != null)
                            {
                                tagValue = upstreamCbSolution.ANSI5051TrippingCurves[z].ProtectionFunctionSetting.MagneticSettings.TShortDelay.DisplayedValue;
                            }
                            break;
                        case CustomTags.UpstreamIi:
                            tagValue = "NA";
                            if (upstreamCbSolution != null)
                            {
                                // Only upstream Ii checks IsApplicable. A disabled instantaneous
                                // stage is reported as "OFF". The downstream Ii case does not make
                                // this check.
                                if (upstreamCbSolution.ANSI5051TrippingCurves[z].ProtectionFunctionSetting.InstantaneousSettings.IInstantaneousThreshold.IsApplicable)
                                {
                                    tagValue = upstreamCbSolution.ANSI5051TrippingCurves[z].ProtectionFunctionSetting.InstantaneousSettings.IInstantaneousThreshold.DisplayedValue;
                                    if (upstreamCbDisplayResult != null && !string.IsNullOrEmpty(upstreamCbDisplayResult.IiFactor))
                                    {
                                        tagValue = tagValue + " (" + upstreamCbDisplayResult.IiFactor + ")";
                                    }
                                }
                                else
                                {
                                    tagValue = "OFF";
                                }
                            }
                            break;
                        case CustomTags.CableCurveTitle:
                            tagValue = currentprotectionCouple.CableCurveTitle;
                            break;
                        case CustomTags.ProtectedCableName:
                            // The cable tags dereference the protected cable and its thermal
                            // settings without null checks. Those values must be set for any
                            // couple used with these tags.
                            tagValue = currentprotectionCouple.ProtectedCalculationCable.DesignElectricalNetworkComponent.Name.DisplayedValue;
                            break;
                        case CustomTags.CableKKSSPhase:
                            tagValue = currentprotectionCouple.CableThermalSettings.PhaseSetting.K2S2;
                            break;
                        case CustomTags.CableKKSSNeutral:
                            tagValue = currentprotectionCouple.CableThermalSettings.NeutralseSetting.K2S2;
                            break;
                        case CustomTags.CableKKSSPe:
                            tagValue = currentprotectionCouple.CableThermalSettings.PeSetting.K2S2;
                            break;
                        case CustomTags.CableIz:
                            tagValue = currentprotectionCouple.IzRealConditions;
                            break;
                        // An unhandled tag yields a visible "<tag> Not Found" text instead of
                        // null, so unsupported placeholders show up in the report.
                        default:
                            tagValue = tag.ToString() + " Not Found";
                            break;
                    }
                }
                else
                {
                    tagValue = "NA";
                }
            }
            return tagValue;
        }
    }
}
