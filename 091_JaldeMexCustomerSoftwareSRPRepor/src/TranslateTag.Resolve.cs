using System;
using System.Globalization;
using JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using System.Text.RegularExpressions;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Properties;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.SRP.Report
{
    public partial class TranslateTag : IDataReferenceResolver
    {
        #region IDataReferenceResolver Members

        /// <summary>
        /// Resolves one template tag into currentContent and returns this resolver. Control tags
        /// move shared cursor state (current block, component and list types), so tags must be
        /// resolved in template order. When raiseException is set, unresolved tags are recorded and
        /// thrown.
        /// </summary>
        public IDataReferenceResolver Resolve(DataReference path, CultureInfo culture)
        {
            object contentTemp = null;
            exceptionOccuredWhileResolving = false;
            Log4NetLogger.Info(GetType(), "Start Resolve(DataReference path, CultureInfo culture) path=" + path);

            string tagCompleteReference = path.Current;

            string fullPath = path.ToString();

            string enumName = "";
            string enumPropertyValue = "";
            string typeName = "";
            string globalTypeName = "";
            string column = "";
            string format = "";
            // An optional numeric format prefix "%left|right%" or "%left|right|pow%" may lead the
            // tag. The two-part pattern is tried first; the three-part form cannot match it
            // because of its extra "|".
            Regex r = new Regex(@"%[0-9]*\|[0-9]*%");
            MatchCollection m = r.Matches(tagCompleteReference);
            double divisor = 1;
            if (m.Count == 1)
            {
                // Each digit is matched on its own, so only single-digit widths give exactly two
                // matches. Otherwise no format is set, but the prefix is still stripped.
                Regex rConstants = new Regex(@"[0-9]");
                MatchCollection mConstants = rConstants.Matches(m[0].Value);
                if (mConstants.Count == 2)
                {
                    int left = Int32.Parse(mConstants[0].Value, culture);
                    int right = Int32.Parse(mConstants[1].Value, culture);
                    // The left count gets one extra zero. For example, "%2|3%" gives
                    // "{0:000.000}", which prints 3.14159 as "003.142".
                    format = "{0:" + new String('0', left + 1) + "." + new String('0', right) + "}";
                }
                // The prefix is removed from both the current segment and the full path, so the
                // later prefix tests and the dotted splits see the bare tag.
                tagCompleteReference = tagCompleteReference.Substring(m[0].Value.Length);
                fullPath = fullPath.Substring(m[0].Value.Length);
            }
            else
            {
                Regex r2 = new Regex(@"%[0-9]*\|[0-9]*\|[0-9]*%");
                m = r2.Matches(tagCompleteReference);
                if (m.Count == 1)
                {
                    Regex rConstants = new Regex(@"[0-9]");
                    MatchCollection mConstants = rConstants.Matches(m[0].Value);
                    if (mConstants.Count == 3)
                    {
                        int left = Int32.Parse(mConstants[0].Value, culture);
                        int right = Int32.Parse(mConstants[1].Value, culture);
                        int pow = Int32.Parse(mConstants[2].Value, culture);
                        format = "{0:" + new String('0', left + 1) + "." + new String('0', right) + "}";
                        // The third digit is a power of ten that the value is divided by before
                        // formatting. For example, pow 3 gives a divisor of 1000.
                        divisor = Math.Pow(10, pow);
                    }
                    tagCompleteReference = tagCompleteReference.Substring(m[0].Value.Length);
                    fullPath = fullPath.Substring(m[0].Value.Length);
                }
            }
            // Every tag starting with "TEMPLATEFILE=" is collapsed to the TEMPLATEFILE constant.
            // Because the chain below is a separate if, such a tag still runs through the
            // remaining prefix tests.
            if (tagCompleteReference.StartsWith("TEMPLATEFILE=", StringComparison.CurrentCulture))
            {
                tagCompleteReference = TEMPLATEFILE;
            }
            // Each "Prefix=Value" tag stores Value in a cursor field and is rewritten to a bare
            // key for the switch. These cursor fields persist across calls, so templates must set
            // them before the tags that read them.
            if (tagCompleteReference.StartsWith("ListFunctionalBlockCount=", StringComparison.CurrentCulture))
            {
                string newType = tagCompleteReference.Substring("ListFunctionalBlockCount=".Length, tagCompleteReference.Length - "ListFunctionalBlockCount=".Length);
                currentFunctionalBlockType = newType;
                tagCompleteReference = "ListFunctionalBlockCount";
            }
            else if (tagCompleteReference.StartsWith(NEWCIRCUIT, StringComparison.CurrentCulture))
            {
                string newType = tagCompleteReference.Substring(NEWCIRCUIT.Length, tagCompleteReference.Length - NEWCIRCUIT.Length);
                // The functional block index is reset only when the type changes. Repeating
                // NEWCIRCUIT for the same type keeps iterating instead of restarting.
                if (currentFunctionalBlockType != newType)
                {
                    currentFunctionalBlockType = newType;
                    reportFunctionalBlockList.ResetIndex(newType);

                }
                tagCompleteReference = "NewCircuit";
            }
            else if (tagCompleteReference.StartsWith(NEWCOMPONENT, StringComparison.CurrentCulture))
            {
                string newType = tagCompleteReference.Substring(NEWCOMPONENT.Length, tagCompleteReference.Length - NEWCOMPONENT.Length);
                // Switching component type clears the global component type. Later
                // NewGlobalComponent tags then see a change and reset their index.
                if (currentComponentType != newType)
                {
                    currentComponentType = newType;
                    currentGlobalComponentType = "";
                    reportFunctionalBlockList.CurrentElement(currentFunctionalBlockType);
                }
                tagCompleteReference = "NewComponent";
            }
            else if (tagCompleteReference.StartsWith(ENUMTEST, StringComparison.CurrentCulture))
            {
                string[] tokens;
                    // The enum test is split from the full path, not from the current segment,
                    // because the dotted property name spans several segments. Exactly one "=" is
                    // required; otherwise the type name stays empty and the test yields false.
                    tokens = fullPath.Substring(ENUMTEST.Length, fullPath.Length - ENUMTEST.Length).Split('=');

                 
                if (tokens != null && tokens.Length == 2)
                {
                    enumName = tokens[0];
                    enumPropertyValue = tokens[1];
                    // The part before the first dot selects which data type family is resolved.
                    typeName = tokens[0].Split('.')[0];
                }
                tagCompleteReference = ENUMTEST;
            }
            else if (tagCompleteReference.StartsWith("ResetComponent=", StringComparison.CurrentCulture))
            {
                string newType = tagCompleteReference.Substring("ResetComponent=".Length, tagCompleteReference.Length - "ResetComponent=".Length);
                ReportFunctionalBlock currentReportFunctionalBlockList = reportFunctionalBlockList.CurrentElement(currentFunctionalBlockType);
                if (currentReportFunctionalBlockList != null)
                {
                    if (currentComponentType != newType)
                    {
                        currentComponentType = newType;
                    }

                    currentReportFunctionalBlockList.ReportElectricalNetworkComponents.ResetIndex(newType);
                }
                tagCompleteReference = "ResetComponent";
            }
            else if (tagCompleteReference.StartsWith("NewGlobalComponent=", StringComparison.CurrentCulture))
            {
                string newType = tagCompleteReference.Substring("NewGlobalComponent=".Length, tagCompleteReference.Length - "NewGlobalComponent=".Length);
                // This is the mirror of NEWCOMPONENT: changing the global type resets its index
                // and clears the per-block component type.
                if (currentGlobalComponentType != newType)
                {
                    reportElectricalNetworkComponentBlockList.ResetIndex(newType);
                    currentGlobalComponentType = newType;
                    currentComponentType = "";
                }
                tagCompleteReference = "NewGlobalComponent";
            }
            else if (tagCompleteReference.StartsWith("GlobalList=", StringComparison.CurrentCulture))
            {
                string newType = tagCompleteReference.Substring("GlobalList=".Length, tagCompleteReference.Length - "GlobalList=".Length);
                currentGlobalListComponentType = newType;
                tagCompleteReference = "GlobalList";
            }

            else if (tagCompleteReference.StartsWith("NetComponentListAvailable=", StringComparison.CurrentCulture))
            {
                string newType = tagCompleteReference.Substring("NetComponentListAvailable=".Length, tagCompleteReference.Length - "NetComponentListAvailable=".Length);
                currentGlobalListComponentType = newType;
                tagCompleteReference = "NetComponentListAvailable";
            }
            else if (tagCompleteReference.StartsWith("DiscriminationComponentListAvailable=", StringComparison.CurrentCulture))
            {
                string newType = tagCompleteReference.Substring("DiscriminationComponentListAvailable=".Length, tagCompleteReference.Length - "DiscriminationComponentListAvailable=".Length);
                currentGlobalListComponentType = newType;
                tagCompleteReference = "DiscriminationComponentListAvailable";
            }
            else if (tagCompleteReference.StartsWith("DiscriminationRcdComponentListAvailable=", StringComparison.CurrentCulture))
            {
                string newType = tagCompleteReference.Substring("DiscriminationRcdComponentListAvailable=".Length, tagCompleteReference.Length - "DiscriminationRcdComponentListAvailable=".Length);
                currentGlobalListComponentType = newType;
                tagCompleteReference = "DiscriminationRcdComponentListAvailable";
            }
            else if (tagCompleteReference.StartsWith("Setting=", StringComparison.CurrentCulture))
            {
                string newType = tagCompleteReference.Substring("Setting=".Length, tagCompleteReference.Length - "Setting=".Length);
                currentSettingType = newType;
                tagCompleteReference = "SettingsIf";
            }
            else if (tagCompleteReference.StartsWith("ReportType=", StringComparison.CurrentCulture))
            {
                string newType = tagCompleteReference.Substring("ReportType=".Length, tagCompleteReference.Length - "ReportType=".Length);
                currentReportType = newType;
                tagCompleteReference = "ReportIf";
            }

            else if (tagCompleteReference.StartsWith("NetComponentList=", StringComparison.CurrentCulture))
            {
                string newType = tagCompleteReference.Substring("NetComponentList=".Length, tagCompleteReference.Length - "NetComponentList=".Length);
                currentGlobalListComponentType = newType;
                tagCompleteReference = "NetComponentList";
            }
            else if (tagCompleteReference.StartsWith("DiscriminationComponentList=", StringComparison.CurrentCulture))
            {
                string newType = tagCompleteReference.Substring("DiscriminationComponentList=".Length, tagCompleteReference.Length - "DiscriminationComponentList=".Length);
                currentGlobalListComponentType = newType;
                tagCompleteReference = "DiscriminationComponentList";
            }
            else if (tagCompleteReference.StartsWith("DiscriminationRcdComponentList=", StringComparison.CurrentCulture))
            {
                string newType = tagCompleteReference.Substring("DiscriminationRcdComponentList=".Length, tagCompleteReference.Length - "DiscriminationRcdComponentList=".Length);
                currentGlobalListComponentType = newType;
                tagCompleteReference = "DiscriminationRcdComponentList";
            }
            else if (tagCompleteReference.StartsWith("NetComponentInstance=", StringComparison.CurrentCulture))
            {
                // Instance tags take their argument from the full path because it contains dots
                // that the current segment would cut off.
                string newType = fullPath.ToString().Substring("NetComponentInstance=".Length, fullPath.ToString().Length - "NetComponentInstance=".Length);
                currentGlobalListComponentType = newType;
                tagCompleteReference = "NetComponentInstance";
            }
            else if (tagCompleteReference.StartsWith("DiscriminationComponentInstance=", StringComparison.CurrentCulture))
            {
                string newType = fullPath.ToString().Substring("DiscriminationComponentInstance=".Length, fullPath.ToString().Length - "DiscriminationComponentInstance=".Length);
                currentGlobalListComponentType = newType;
                tagCompleteReference = "DiscriminationComponentInstance";
            }
            else if (tagCompleteReference.StartsWith("DiscriminationRcdComponentInstance=", StringComparison.CurrentCulture))
            {
                string newType = fullPath.ToString().Substring("DiscriminationRcdComponentInstance=".Length, fullPath.ToString().Length - "DiscriminationRcdComponentInstance=".Length);
                currentGlobalListComponentType = newType;
                tagCompleteReference = "DiscriminationRcdComponentInstance";
            }
            else if (tagCompleteReference.StartsWith("ExploitationModeInstance=", StringComparison.CurrentCulture))
            {
                string newType = fullPath.ToString().Substring("ExploitationModeInstance=".Length, fullPath.ToString().Length - "ExploitationModeInstance=".Length);
                currentGlobalListComponentType = newType;
                tagCompleteReference = "ExploitationModeInstance";
            }
            else if (tagCompleteReference.StartsWith("NetComponentInstanceIncomer=", StringComparison.CurrentCulture))
            {
                string newType = fullPath.ToString().Substring("NetComponentInstanceIncomer=".Length, fullPath.ToString().Length - "NetComponentInstanceIncomer=".Length);
                currentGlobalListComponentType = newType;
                tagCompleteReference = "NetComponentInstanceIncomer";
            }
            else if (tagCompleteReference.StartsWith("NetComponentInstanceFeeder=", StringComparison.CurrentCulture))
            {
                string newType = fullPath.ToString().Substring("NetComponentInstanceFeeder=".Length, fullPath.ToString().Length - "NetComponentInstanceFeeder=".Length);
                currentGlobalListComponentType = newType;
                tagCompleteReference = "NetComponentInstanceFeeder";
            }
            else if (tagCompleteReference.StartsWith("NetComponentInstanceFeederNumber=", StringComparison.CurrentCulture))
            {
                string newType = fullPath.ToString().Substring("NetComponentInstanceFeederNumber=".Length, fullPath.ToString().Length - "NetComponentInstanceFeederNumber=".Length);
                currentGlobalListComponentType = newType;
                tagCompleteReference = "NetComponentInstanceFeederNumber";
            }
            else if (tagCompleteReference.StartsWith("IsAtLeastAFunctionalBlockInList=", StringComparison.CurrentCulture))
            {
                string newType = tagCompleteReference.Substring("IsAtLeastAFunctionalBlockInList=".Length, tagCompleteReference.Length - "IsAtLeastAFunctionalBlockInList=".Length);
                currentGlobalListFunctionalBlockType = newType;
                tagCompleteReference = "IsAtLeastAFunctionalBlockInList";
            }

            else if (fullPath.StartsWith("MVProtectionType=", StringComparison.Ordinal))
            {
                string newType = tagCompleteReference.Substring(fullPath.IndexOf('=') + 1, fullPath.Length - 1 - fullPath.IndexOf('='));
                currentMVProtectionType = newType;
                tagCompleteReference = "MVProtectionType";
            }
            else if (fullPath.StartsWith("FeedersDistributionType=", StringComparison.Ordinal))
            {
                string newType = tagCompleteReference.Substring(fullPath.IndexOf('=') + 1, fullPath.Length - 1 - fullPath.IndexOf('='));
                currentFeederType = newType;
                tagCompleteReference = "FeedersDistributionType";
            }
            else if (fullPath.StartsWith("UpFeedersDistributionType=", StringComparison.Ordinal))
            {
                string newType = tagCompleteReference.Substring(fullPath.IndexOf('=') + 1, fullPath.Length - 1 - fullPath.IndexOf('='));
                currentUpFeederType = newType;
                tagCompleteReference = "UpFeedersDistributionType";
            }
            else if (fullPath.StartsWith("SwitchgearType=", StringComparison.Ordinal))
            {
                string newType = tagCompleteReference.Substring(fullPath.IndexOf('=') + 1, fullPath.Length - 1 - fullPath.IndexOf('='));
                // Switchgear, power combo, wiring and Icw tags all reuse currentFeederType as
                // their comparison value, so each one overwrites the value the others left.
                currentFeederType = newType;
                tagCompleteReference = "SwitchgearType";
            }
            else if (fullPath.StartsWith("IsApplicablePowerCombo=", StringComparison.Ordinal))
            {
                string newType = tagCompleteReference.Substring(fullPath.IndexOf('=') + 1, fullPath.Length - 1 - fullPath.IndexOf('='));
                currentFeederType = newType;
                tagCompleteReference = "IsApplicablePowerCombo";
            }
            else if (fullPath.StartsWith("CableSummaryList=", StringComparison.CurrentCulture))
            {
                string newType = tagCompleteReference.Substring("CableSummaryList=".Length, tagCompleteReference.Length - "CableSummaryList=".Length);
                currentGlobalListComponentType = newType;
                tagCompleteReference = "CableSummaryList";
            }
            else if (fullPath.StartsWith("CableSummary=", StringComparison.CurrentCulture))
            {
                string newType = tagCompleteReference.Substring("CableSummary=".Length, tagCompleteReference.Length - "CableSummary=".Length);
                currentGlobalListComponentType = newType;
                tagCompleteReference = "CableSummary";
            }
            else if (fullPath.StartsWith("CableSummaryInstance=", StringComparison.CurrentCulture))
            {
                string newType = fullPath.ToString().Substring("CableSummaryInstance=".Length, fullPath.ToString().Length - "CableSummaryInstance=".Length);
                currentGlobalListComponentType = newType;
                tagCompleteReference = "CableSummaryInstance";
            }
            else if (fullPath.StartsWith("WiringSystemChoice=", StringComparison.Ordinal))
            {
                string newType = tagCompleteReference.Substring(fullPath.IndexOf('=') + 1, fullPath.Length - 1 - fullPath.IndexOf('='));
                currentFeederType = newType;
                tagCompleteReference = "WiringSystemChoice";
            }
            else if (fullPath.StartsWith("MVCableSummaryList=", StringComparison.CurrentCulture))
            {
                string newType = tagCompleteReference.Substring("MVCableSummaryList=".Length, tagCompleteReference.Length - "MVCableSummaryList=".Length);
                currentGlobalListComponentType = newType;
                tagCompleteReference = "MVCableSummaryList";
            }
            else if (fullPath.StartsWith("MVCableSummary=", StringComparison.CurrentCulture))
            {
                string newType = tagCompleteReference.Substring("MVCableSummary=".Length, tagCompleteReference.Length - "MVCableSummary=".Length);
                currentGlobalListComponentType = newType;
                tagCompleteReference = "MVCableSummary";
            }
            else if (fullPath.StartsWith("MVCableSummaryInstance=", StringComparison.CurrentCulture))
            {
                string newType = fullPath.ToString().Substring("MVCableSummaryInstance=".Length, fullPath.ToString().Length - "MVCableSummaryInstance=".Length);
                currentGlobalListComponentType = newType;
                tagCompleteReference = "MVCableSummaryInstance";
            }
            else if (fullPath.StartsWith("GetIcw", StringComparison.Ordinal))
            {
                string newType = tagCompleteReference.Substring(fullPath.IndexOf('=') + 1, fullPath.Length - 1 - fullPath.IndexOf('='));
                currentFeederType = newType;
                tagCompleteReference = "GetIcw";
            }

            if (tagCompleteReference != null)
            {
                switch (tagCompleteReference)
                {
                    case "TRUE":
                        contentTemp = true;
                        break;
                    case ENUMTEST:
                        switch (typeName)
                        {
                            case "NetComponentElectrical":
                                contentTemp = ResolveComponent(enumName, ComponentDataTypes.Electrical);

                                break;
                            case "NetComponentSolution":

                                contentTemp = ResolveComponent(enumName, ComponentDataTypes.Solution);
                                break;
                            case "NetComponentDisplaySolution":
                                contentTemp = ResolveComponent(enumName, ComponentDataTypes.DisplaySolution);
                                break;
                            default:
                                // An unknown family gives an empty string, which compares unequal
                                // to any non-empty expected value.
                                contentTemp = string.Empty;
                                break;
                        }

                        // The test yields a case-insensitive comparison of the resolved value's
                        // text with the expected value. Only a null resolution gives the error
                        // text.
                        if (contentTemp != null)
                        {
                            contentTemp = enumPropertyValue.Equals(contentTemp.ToString(), StringComparison.OrdinalIgnoreCase);
                        }
                        else
                        {
                            contentTemp = "erreur ENUMTEST";
                        }
                        break;
                    case "NewCircuit":

                        // Circuit and component tags only advance the iteration cursors. They
                        // output an empty string so the placeholder disappears.
                        this.reportFunctionalBlockList.IncrementIndex(currentFunctionalBlockType);
                        contentTemp = "";
                        break;
                    case "ListFunctionalBlockCount":
                        contentTemp = ResolveFunctionalBlock(path.ToString());
                        break;
                    case "FunctionalBlock":
                        contentTemp = ResolveFunctionalBlock(path.ToString());
                        break;
                    case "NewComponent":

                        this.reportFunctionalBlockList.CurrentElement(currentFunctionalBlockType).ReportElectricalNetworkComponents.IncrementIndex(currentComponentType);
                        contentTemp = "";
                        break;
                    case "GlobalList":

                        contentTemp = this.reportElectricalNetworkComponentBlockList.GetListForCount(currentGlobalListComponentType);

                        break;
                    case "NewGlobalComponent":

                        this.reportElectricalNetworkComponentBlockList.IncrementIndex(currentGlobalComponentType);
                        contentTemp = "";
                        break;
                    case "ResetComponent":

                        this.reportFunctionalBlockList.CurrentElement(currentFunctionalBlockType).ReportElectricalNetworkComponents.IncrementIndex(currentComponentType);
                        contentTemp = "";
                        break;
                    case "AddRCD":

                        ReportElectricalNetworkComponent currentReportrcd = this.getCurrentReportElectricalNetworkComponent();
                        IHasRcdResult rcdRes = currentReportrcd.ElectricalNetworkComponent as IHasRcdResult;
                        // Displayed results are collected once per component Id. Revisiting the
                        // same component through repeated template loops never adds a duplicate,
                        // and Dictionary.Add would throw on one.
                        if (rcdRes != null && rcdRes.RcdSizingResult != null && rcdRes.RcdDisplayedResult != null && globalRcdList != null && 
                            !globalRcdList.ContainsKey(currentReportrcd.
                                ElectricalNetworkComponent.Id))
                        {
                                globalRcdList.Add(currentReportrcd.
                                    ElectricalNetworkComponent.Id, rcdRes.RcdDisplayedResult);
                        }
                        
                        
                        contentTemp = "";
                        break;

                    case "AddSoftStarter":
                        ReportElectricalNetworkComponent crntRprtSft = this.getCurrentReportElectricalNetworkComponent();
                        IHasSoftStarterResult sftRes = crntRprtSft.ElectricalNetworkComponent as IHasSoftStarterResult;
                        if (sftRes != null && sftRes.SoftStarterSizingResult != null && sftRes.SoftStarterDisplayedResult != null && 
                            !globalSoftStarterList.ContainsKey(crntRprtSft.ElectricalNetworkComponent.Id))
                        {
                            globalSoftStarterList.Add(crntRprtSft.
                                ElectricalNetworkComponent.Id, sftRes.SoftStarterDisplayedResult);

                        }
                        contentTemp = "";
                        break;
                    case "AddVariableSpeedDrive":


                        contentTemp = "";
                        break;

                    case NEWRCD:

                        contentTemp = "";
                        break;
                        
                    case "AddContactor":

                        ReportElectricalNetworkComponent crntRprtCtr = this.getCurrentReportElectricalNetworkComponent();
                        IHasContactorResult ctrRes = crntRprtCtr.ElectricalNetworkComponent as IHasContactorResult;
                        if (ctrRes != null && ctrRes.ContactorSizingResult != null && ctrRes.ContactorDisplayedResult != null && 
                            !globalContactorList.ContainsKey(crntRprtCtr.ElectricalNetworkComponent.Id))
                        {                        
                            globalContactorList.Add(crntRprtCtr.
                                ElectricalNetworkComponent.Id, ctrRes.ContactorDisplayedResult);
                        }
                        
                        contentTemp = "";
                        break;

                    case "AddModularContactor":

                        ReportElectricalNetworkComponent crntRprtMCtr = this.getCurrentReportElectricalNetworkComponent();
                        IHasModularContactorResult mCtrRes = crntRprtMCtr.ElectricalNetworkComponent as IHasModularContactorResult;
                        if (mCtrRes != null && mCtrRes.ModularContactorSizingResult != null && mCtrRes.ModularContactorDisplayedResult != null &&
                            !globalModularContactorList.ContainsKey(crntRprtMCtr.ElectricalNetworkComponent.Id))
                        {
                            globalModularContactorList.Add(crntRprtMCtr.
                                ElectricalNetworkComponent.Id, mCtrRes.ModularContactorDisplayedResult);
                        }

                        contentTemp = "";
                        break;

                    case "AddThermalRelay":

                        ReportElectricalNetworkComponent crntRprtThrmRly = this.getCurrentReportElectricalNetworkComponent();
                        IHasThermalRelayResult thrmRlyRes = crntRprtThrmRly.ElectricalNetworkComponent as IHasThermalRelayResult;
                        if (thrmRlyRes != null && thrmRlyRes.ThermalRelaySizingResult != null && thrmRlyRes.ThermalRelayDisplayedResult != null &&
                            !globalThermalRelayList.ContainsKey(crntRprtThrmRly.ElectricalNetworkComponent.Id))
                        {
                            globalThermalRelayList.Add(crntRprtThrmRly.
                                ElectricalNetworkComponent.Id, thrmRlyRes.ThermalRelayDisplayedResult);
                        }

                        contentTemp = "";
                        break;

                    case "NewContactor":


                        contentTemp = "";
                        break;

                    case "NewModularContactor":


                        contentTemp = "";
                        break;

                    case "NewThermalRelay":


                        contentTemp = "";
                        break;

                    case "NewSoftStarter":


                        contentTemp = "";
                        break;
                        
                    case "AddCable":

                        NetCable currentNetCable = this.getCurrentReportElectricalNetworkComponent().ElectricalNetworkComponent as NetCable;
                        if (currentNetCable != null && !globalNetCableList.ContainsKey(currentNetCable.Id))
                        {
                            globalNetCableList.Add(currentNetCable.Id, currentNetCable);
                        }

                        contentTemp = "";
                        break;

                    case "NewCable":


                        contentTemp = "";
                        break;

                    case "NetCableFromList":

                        contentTemp = ResolveComponent(path.ToString(), ComponentDataTypes.NetCableFromList);
                        break;

                    case "NetComponentElectrical":

                        contentTemp = ResolveComponent(path.ToString(), ComponentDataTypes.Electrical);
                        break;
                    case "NetComponentSolution":

                        contentTemp = ResolveComponent(path.ToString(), ComponentDataTypes.Solution);
                        break;
                    case "NetComponentDisplaySolution":

                        contentTemp = ResolveComponent(path.ToString(), ComponentDataTypes.DisplaySolution);
                        break;
                    case "RcdDisplaySolution":

                        contentTemp = ResolveComponent(path.ToString(), ComponentDataTypes.RcdDisplaySolution);
                        break;
                    case "ModularContactorDisplaySolution":

                        contentTemp = ResolveComponent(path.ToString(), ComponentDataTypes.ModularContactorDisplaySolution);
                        break;
                    case "ContactorDisplaySolution":

                        contentTemp = ResolveComponent(path.ToString(), ComponentDataTypes.ContactorDisplaySolution);
                        break;
                    case "ThermalRelayDisplaySolution":

                        contentTemp = ResolveComponent(path.ToString(), ComponentDataTypes.ThermalRelayDisplaySolution);
                        break;
                    case "SoftStarterDisplaySolution":

                        contentTemp = ResolveComponent(path.ToString(), ComponentDataTypes.SoftStarterDisplaySolution);
                        break;
                    case "ProtectionCouple":

                        contentTemp = ResolveParticularTags(path.ToString(), ComponentDataTypes.ProtectionCouple);
                        break;


                    case "ComponentCalculation":
                        contentTemp = ResolveComponent(path.ToString(), ComponentDataTypes.ComponentCalculation);
                        // A zero calculation result is shown as "NA" rather than 0.
                        if (contentTemp.ToString() == "0")
                        {
                            contentTemp = "NA";
                        }

                        break;

                    case "ComponentCalculationUpStreamConnection":
                        contentTemp = ResolveComponent(path.ToString(), ComponentDataTypes.ComponentCalculationUpStreamConnection);

                        break;
                    case "ComponentCalculationDownStreamConnection":
                        contentTemp = ResolveComponent(path.ToString(), ComponentDataTypes.ComponentCalculationDownStreamConnection);

                        // When the downstream value is zero, the upstream connection is resolved
                        // instead. The goto makes the upstream value replace the result, so that
                        // value is not turned into "NA".
                        if (contentTemp.ToString() == "0")
                        {
                            goto case "ComponentCalculationUpStreamConnection";
                        }

                        break;
                    case "ExploitationModes":
                        contentTemp = this.exploitationModeDictionnary;


                        break;

                    case "NetCmtDiscrim":


                        ExploitationMode exploitationMode = null;
                        string fullpath = fullPath;
                        string dataType = "";
                        // The expected form is "NetCmtDiscrim.index.DataType". An index set by an
                        // enclosing exploitation mode loop takes precedence over the one written
                        // in the tag.
                        string[] splittedFullPath = fullpath.Split('.');
                        int dicEm = -1;
                        if (splittedFullPath.Length == 3)
                        {

                            if (currentExploitationModeDictionaryIndex > -1)
                            {
                                dicEm = currentExploitationModeDictionaryIndex;
                            }
                            else
                            {
                                dicEm = Int32.Parse(splittedFullPath[1], culture);

                            }
                            dataType = splittedFullPath[2];
                            exploitationMode = exploitationModeDictionnary[dicEm];
                        }
                        else
                        {
                            // With the wrong number of parts, exploitationMode stays null. The
                            // dereference below then throws, the exception is only logged, and
                            // this text is kept as the output.
                            contentTemp = fullpath + " Not Ok";
                        }
                        try
                        {

                            // An unknown data type name makes Enum.Parse throw. The exception is
                            // logged and the output keeps its previous value, which may be null
                            // and is then reported as a missing tag.
                            ComponentDataTypes type = (ComponentDataTypes)Enum.Parse(typeof(ComponentDataTypes), dataType);
                            contentTemp = ResolveNetComponentDiscrimination(type, exploitationMode.Id);

                        }
                        catch ( Exception ex)
                        {
                            log.Error(ex, ex);
                        }
                        break;
                    case "ExploitationMode":
                        ExploitationMode exploitationModeT = null;
                        string fullpathT = fullPath;
                        string componentIdT = "";
                        string dataTypeT = "";
                        string[] splittedFullPathT = fullpathT.Split('.');

                        int dic = -1;
                        // The expected form is "ExploitationMode.index.DataType.componentId". The
                        // component Id may itself contain dots, so every part from the fourth on
                        // is joined back together.
                        if (splittedFullPathT.Length > 3)
                        {

                            if (currentExploitationModeDictionaryIndex > -1)
                            {
                                dic = currentExploitationModeDictionaryIndex;
                            }
                            else
                            {
                                try
                                {
                                    dic = Int32.Parse(splittedFullPathT[1], culture);
                                }
                                catch (Exception)
                                {
                                    // An unparsable index falls back to the first exploitation
                                    // mode instead of failing.
                                    dic = 0;
                                }
                            }
                            dataTypeT = splittedFullPathT[2];

                     
                            for (int i = 3; i < splittedFullPathT.Length; i++)
                            {
                                componentIdT = componentIdT + splittedFullPathT[i] + ".";
                            }
                            componentIdT = componentIdT.TrimEnd('.');



                            exploitationModeT = exploitationModeDictionnary[dic];
                        }
                        else
                        {
                            contentTemp = fullpathT + " Not Ok";
                        }
                        try
                        {
                      
                            ComponentDataTypes typeT = (ComponentDataTypes)Enum.Parse(typeof(ComponentDataTypes), dataTypeT);
                            contentTemp = ResolveComponent(componentIdT, typeT, exploitationModeT.Id);

                        }
                        catch ( Exception ex)
                        {
                           log.Error(ex, ex);
                        }
                      break;
                    case "ListNetCircuitBreakerIZ":

                        contentTemp = "ListNetCircuitBreakerIZ";
                        break;

                    case "NetComponentListAvailable":

                        contentTemp = resolveNetComponentListAvailable(currentGlobalListComponentType);
                        break;
                    case "DiscriminationComponentListAvailable":

                        contentTemp = resolveDiscriminationComponentListAvailable(currentGlobalListComponentType);
                        break;
                    case "DiscriminationRcdComponentListAvailable":

                        contentTemp = resolveDiscriminationRcdComponentListAvailable(currentGlobalListComponentType);
                        break;

                    case "NetComponentList":

                        contentTemp = resolveNetComponentList(currentGlobalListComponentType);
                        break;
                    case "DiscriminationComponentList":

                        contentTemp = resolveDiscriminationComponentList(currentGlobalListComponentType);
                        break;
                    case "DiscriminationRcdComponentList":

                        contentTemp = resolveDiscriminationRcdComponentList(currentGlobalListComponentType);
                        break;


                    case "NetComponentInstance":


                        contentTemp = resolveNetComponentInstance(currentGlobalListComponentType);
                        break;
                    case "DiscriminationComponentInstance":

                        contentTemp = resolveDiscriminationComponentInstance(currentGlobalListComponentType);
                        break;
                    case "DiscriminationRcdComponentInstance":

                        contentTemp = resolveDiscriminationRcdComponentInstance(currentGlobalListComponentType);
                        break;
                    case "ExploitationModeInstance":

                        contentTemp = resolveExploitationModeInstance(currentGlobalListComponentType);
                        break;

                    case "NetComponentInstanceIncomer":

                        contentTemp = resolveNetComponentInstanceIncomerFeeder(currentGlobalListComponentType, true, false);
                        break;
                    case "NetComponentInstanceFeeder":

                        contentTemp = resolveNetComponentInstanceIncomerFeeder(currentGlobalListComponentType, false, false);
                        break;

                    case "NetComponentInstanceFeederNumber":

                        contentTemp = resolveNetComponentInstanceIncomerFeeder(currentGlobalListComponentType, false, true);
                        break;

                    case "IsAtLeastAFunctionalBlockInList":

                        contentTemp = resolveIsAtLeastAFunctionalBlockInList(currentGlobalListFunctionalBlockType);
                        break;

                    case "OutPutTerminal":
                        contentTemp = ("ResolveOutPutTerminal()");

                        break;

                    case "FunctionalBlockLayerNumberOf":
                        contentTemp = ResolveFunctionalBlockLayerNumberOf();

                        break;

                    case "ListNetCableSorted":
                        contentTemp = ResolveListNetCableSorted(path.ToString());
                        break;
                    case "NetBusbarFeeders":
                        ReportElectricalNetworkComponent currentNetBusbarFeeders = this.getCurrentReportElectricalNetworkComponent();
                        if (currentNetBusbarFeeders != null && reportNetBusbarFeederList.ContainsKey(currentNetBusbarFeeders.ElectricalNetworkComponent.Id))
                        {
                            contentTemp = this.reportNetBusbarFeederList[currentNetBusbarFeeders.ElectricalNetworkComponent.Id];
                        }
                        break;

                    case "NetBusbarFeeder":
                        string[] splittedNetBusbarFeeder = path.ToString().Split('.');
                        if (splittedNetBusbarFeeder.Length != 3)
                        {
                            break;
                        }
                        ReportElectricalNetworkComponent currentNetBusbarFeeder = this.getCurrentReportElectricalNetworkComponent();
                        if (currentNetBusbarFeeder != null && reportNetBusbarFeederList.ContainsKey(currentNetBusbarFeeder.ElectricalNetworkComponent.Id))
                        {
                            // The expected form is "NetBusbarFeeder.index.Property". The feeder
                            // list is looked up by component Id and then by the position from the
                            // tag. Unknown property names leave the content null, so they are
                            // reported as missing.
                            BusbarFeeder busbarFeeder = this.reportNetBusbarFeederList[currentNetBusbarFeeder.ElectricalNetworkComponent.Id][Int32.Parse(splittedNetBusbarFeeder[1], culture)];
                            if (busbarFeeder != null)
                            {
                                string propertyName = splittedNetBusbarFeeder[2];
                                switch (propertyName)
                                {
                                    case "CircuitName":
                                        contentTemp = busbarFeeder.CircuitName;

                                        break;

                                    case "ProtectionName":
                                        contentTemp = busbarFeeder.ProtectionName;
                                        break;

                                    case "ProtectionType":
                                        contentTemp = busbarFeeder.ProtectionType ?? "";

                                        break;
                                    case "TapOffUnit":
                                        contentTemp = busbarFeeder.TapOffUnit;
                                        break;

                                    default:
                                        break;
                                }
                            }
                        }
                        break;

                    case "IsLoadHarmonicGenerator":

                        ReportElectricalNetworkComponent curRprtElecNetCompo = this.getCurrentReportElectricalNetworkComponent();

                        if (curRprtElecNetCompo == null)
                        {
                            break;
                        }
                        NetLoad curRprtNetLoad = curRprtElecNetCompo.ElectricalNetworkComponent as NetLoad;
                        if (curRprtNetLoad == null)
                        {
                            break;
                        }

                        PassiveLoad curRprtPasLd = curRprtNetLoad.ElectricalComponent as PassiveLoad;
                        if (curRprtPasLd == null)
                        {
                            break;
                        }

                        // The load counts as harmonic only when it has a positive Thdi3 value and
                        // is also flagged as distorting. Non-load or non-passive components leave
                        // the content null.
                        contentTemp = curRprtPasLd.Thdi3.Value > 0 && curRprtPasLd.IsHarmonicDistorting.Value;
                        break;

                    case "AreDDR":
                        // Type-test tags default to false before their checks, so a missing or
                        // wrong component gives false rather than a missing-tag error.
                        contentTemp = false;

                        ReportElectricalNetworkComponent curCrtElecNetCompo = this.getCurrentReportElectricalNetworkComponent();

                        if (curCrtElecNetCompo == null)
                        {
                            break;
                        }
                        NetCircuitBreaker curCrtNetLoad = curCrtElecNetCompo.ElectricalNetworkComponent as NetCircuitBreaker;
                        if (curCrtNetLoad == null)
                        {
                            break;
                        }

                        contentTemp = curCrtNetLoad.ElectricalComponent.HasRcd.Value;

                        break;

                    case "Text":

                        contentTemp = this.ResolveText(path.ToString());
                        break;

                    case "Setting":

                        contentTemp = this.ResolveSetting(path.ToString());
                        break;

                    case "SettingsIf":
                        contentTemp = this.ResolveSettingIf();
                        break;

                    case "ReportIf":
                        contentTemp = this.ResolveReportIf();
                        break;

                      case "Logo":
                        contentTemp = this.ResolveLogo();
                        break;

                    case TEMPLATEFILE:
                        contentTemp = this.ResolveTemplateFile(path,tagCompleteReference);
                        break;
                        
                    case "Diagramm":
                        contentTemp = this.ResolveDiagramm(MaxDiagramWidth, MaxDiagramHeight);
                        break;
                    case "SurgeInstallationImage":
                        contentTemp = this.GetSurgeArresterImage();
                        break;
                    case "ReportName":
                        contentTemp = this.ResolveReportName();
                        break;
                    case "ProtectionDiagram":
                        contentTemp = this.ResolveProtectionCurve();
                        break;
                    case "RegulationArea":
                        contentTemp = ElectricalResourcesResources.Instance.RegulationAreaSetting;
                        break;
                    case "RegulationAreaInstallationNorme":
                        contentTemp = ElectricalResourcesResources.Instance.RegulationAreaInstallationNorme;
                        break;
                    case "RegulationAreaComputingNorme":
                        contentTemp = ElectricalResourcesResources.Instance.RegulationAreaComputingNorme;
                        break;
                    case "SubDiagramPart":
                        if (diagramSnapshot == null)
                            break;
                        // A new bitmap is handed out each time, so the consumer does not share the
                        // snapshot instance.
                        contentTemp = new System.Drawing.Bitmap(diagramSnapshot);
                        break;
                    case "MissingTemplateFile":
                        // With no missing files recorded, the root template itself is reported as
                        // missing.
                        if (missingFiles.Count == 0)
                        {
                            contentTemp = "Root template file missing";
                            break;
                        }
                        // The index is incremented before reading, so each call moves to the next
                        // missing file name.
                        contentTemp = missingFiles[++currentMissingFile];
                        break;

                    case "MVProtectionType":
                        contentTemp = false;

                        ReportElectricalNetworkComponent curMVPT = this.getCurrentReportElectricalNetworkComponent();

                        if (curMVPT == null)
                        {
                            break;
                        }
                        NetMVProtection curMVPTNetLoad = curMVPT.ElectricalNetworkComponent as NetMVProtection;
                        if (curMVPTNetLoad == null)
                        {
                            break;
                        }

                        MVProtection curRprtMVProt = curMVPTNetLoad.ElectricalComponent;
                        // For relays the relay type is compared. For fuse combination units the
                        // protection kind itself is compared with the requested value. Other kinds
                        // stay false.
                        if (curRprtMVProt.ProtectionMVTypeOf.Value == "Relay")
                        {
                            contentTemp = curRprtMVProt.RelayMVType.Value.Equals(currentMVProtectionType);
                        }
                        if (curRprtMVProt.ProtectionMVTypeOf.Value == "FuseCombinationUnit")
                        {
                            contentTemp = curRprtMVProt.ProtectionMVTypeOf.Value.Equals(currentMVProtectionType);
                        }

                        break;

                    case "FeedersDistributionType":

                        contentTemp = false;

                        ReportElectricalNetworkComponent currentBtDist = this.getCurrentReportElectricalNetworkComponent();

                        if (currentBtDist == null)
                        {
                            break;
                        }
                        NetBtsDistribution btDist = currentBtDist.ElectricalNetworkComponent as NetBtsDistribution;
                        if (btDist == null)
                        {
                            break;
                        }

                        contentTemp = btDist.ElectricalComponent.FeedersDistribution.Value == currentFeederType;
                        break;

                    case "UpFeedersDistributionType":

                        contentTemp = false;

                        ReportElectricalNetworkComponent currentBtInt = this.getCurrentReportElectricalNetworkComponent();

                        if (currentBtInt == null)
                        {
                            break;
                        }
                        NetInterconnectionSwitch btInt = currentBtInt.ElectricalNetworkComponent as NetInterconnectionSwitch;
                        if (btInt == null)
                        {
                            break;
                        }

                        contentTemp = currentUpFeederType == GetUpStreamFeederType(btInt);
                        break;

                    case "SwitchgearType":

                        contentTemp = false;

                        ReportElectricalNetworkComponent currentBtDistCirc = this.getCurrentReportElectricalNetworkComponent();

                        if (currentBtDistCirc == null)
                        {
                            break;
                        }

                        NetCircuitBreaker networkCB = currentBtDistCirc.ElectricalNetworkComponent as NetCircuitBreaker;

                        // A circuit breaker and a fuse combination unit are tested one after the
                        // other. The second test only overwrites the result when the component is
                        // a fuse combination unit.
                        if (networkCB != null)
                        {
                            contentTemp = networkCB.ElectricalComponent.ComponentChangeChoice.Value == currentFeederType;
                        }

                        NetFuseCombinationUnit networkFCU = currentBtDistCirc.ElectricalNetworkComponent as NetFuseCombinationUnit;

                        if (networkFCU == null)
                        {
                            break;
                        }
                        contentTemp = networkFCU.ElectricalComponent.ComponentChangeChoice.Value == currentFeederType;

                        break;

                    case "IsApplicablePowerCombo":
                        contentTemp = false;
                        if (switchBoards == null)
                        {
                            break;
                        }

                        foreach (NetLVSwitchboard item in switchBoards)
                        {
                            // The result is true as soon as one switchboard's display result
                            // carries the heat tag, compared case-insensitively.
                            if ((item.DisplayedResult as LVSwitchBoardDisplayResult).HeatTag.Value.ToUpper() == "HEATTAG")
                            {
                                contentTemp = true;
                                break;
                            }
                        }
                        break;

                    case "WiringSystemChoice":
                        contentTemp = false;

                        ReportElectricalNetworkComponent currentElecNetCompCable = this.getCurrentReportElectricalNetworkComponent();

                        if (currentElecNetCompCable == null)
                        {
                            break;
                        }

                        NetCable networkCable = currentElecNetCompCable.ElectricalNetworkComponent as NetCable;

                        // This follows the same pattern as the switchgear test: the cable result
                        // stands unless the component is a busbar trunking.
                        if (networkCable != null)
                        {
                            contentTemp = networkCable.ElectricalComponent.ComponentChangeChoice.Value == currentFeederType;
                        }

                        NetBts networkBTS = currentElecNetCompCable.ElectricalNetworkComponent as NetBts;

                        if (networkBTS == null)
                        {
                            break;
                        }
                        contentTemp = networkBTS.ElectricalComponent.ComponentChangeChoice.Value == currentFeederType;
                        break;

                    case "CableSummaryList":

                        contentTemp = this.ResolveListNetCableSummary(currentGlobalListComponentType);
                        break;

                    case "MVCableSummaryList":

                        contentTemp = this.ResolveListNetMVCableSummary(currentGlobalListComponentType);
                        break;

                    case "CableSummary":

                        contentTemp = this.ResolveNetCableSummary(currentGlobalListComponentType);
                        break;

                    case "MVCableSummary":

                        contentTemp = this.ResolveNetMVCableSummary(currentGlobalListComponentType);
                        break;


                    case "CableSummaryInstance":

                        contentTemp = this.ResolveNetCableSummaryInstance(currentGlobalListComponentType);
                        break;


                    case "MVCableSummaryInstance":

                        contentTemp = this.ResolveNetMVCableSummaryInstance(currentGlobalListComponentType);
                        break;

                    case "GetIcw":
                        {
                            contentTemp = false;

                            ReportElectricalNetworkComponent currentBtComp = this.getCurrentReportElectricalNetworkComponent();

                            if (currentBtComp == null)
                            {
                                break;
                            }

                            NetBts networkBts = currentBtComp.ElectricalNetworkComponent as NetBts;
                            NetBtsDistribution networkBtsDist = currentBtComp.ElectricalNetworkComponent as NetBtsDistribution;
                            NetBtsLighting networkBtsLight = currentBtComp.ElectricalNetworkComponent as NetBtsLighting;

                            BtsSolution btsSol = null;

                            // Only the first matching busbar trunking kind supplies the solution.
                            // Any other component type keeps the false default.
                            if (networkBts != null)
                            {
                                btsSol = networkBts.BtsCurrentSolution;

                            }
                            else if (networkBtsDist != null)
                            {
                                btsSol = networkBtsDist.BtsCurrentSolution;
                            }
                            else if (networkBtsLight != null)
                            {
                                btsSol = networkBtsLight.BtsCurrentSolution;
                            }

                            if (btsSol != null)
                            {
                                // The I2t value is divided by 1 000 000 before output, so any
                                // format prefix applies to the scaled figure.
                                contentTemp = btsSol.I2tPh / 1000000;
                            }
                        }

                        break;
                }
            }

            // Null content is the only case reported as a missing tag. Empty strings from the
            // control tags, false from the type tests and the "Not Ok" text count as resolved and
            // are written as they are.
            if (contentTemp != null)
            {
                // The numeric format applies only to a boxed double. Ints, strings and bools skip
                // it, so a format prefix on such a tag is silently ignored and the divisor is
                // never applied.
                if (!String.IsNullOrEmpty(format) && contentTemp is double)
                {
                    var doubleVal=(double)contentTemp;
                    // The division happens before formatting. For example, with "%2|1|3%" a value
                    // of 1234.5 becomes 1.2345 and prints as "001.2".
                    this.currentContent = string.Format(culture, format, doubleVal/divisor);
                }
                else
                {
                    this.currentContent = contentTemp;

                    // A resolver can return a "Property not found :" string instead of null. That
                    // string is treated as a failure here, but only when raiseException is set.
                    if (raiseException && (currentContent == null || currentContent.ToString() == null || currentContent.ToString().Contains("Property not found :")))
                    {
                        exceptionOccuredWhileResolving = true;
                    }
                }
            }
            else
            {
                this.currentContent = "MissingTag : " + path;
                exceptionOccuredWhileResolving = true;
            }
            // The path is consumed whether resolution succeeded or failed, so the caller never
            // resolves the same reference twice.
            path.Consume();

            if (raiseException && exceptionOccuredWhileResolving)
            {
                // The exception is recorded in ResolverExceptionList before it is thrown, so
                // callers can still list every failing tag when they catch and continue.
                ArgumentException ex = new ArgumentException("The document tag has not been found : [" + path + "]. Details : currentFunctionalBlockType=[" + currentFunctionalBlockType + "], currentGlobalListComponentType=[" + currentGlobalListComponentType + "]");
                ResolverExceptionList.Add(ex);
                throw ex;
            }

            Log4NetLogger.Info(GetType(), "End Resolve(DataReference path, CultureInfo culture) path=" + currentContent);
            return this;
        }

        #endregion
    }
}
