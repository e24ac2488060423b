using System;
using System.Drawing;
using JaldeMex.CustomerSoftware.IdqsFoundations.ContactManagement;
using JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Data;
using log4net;

namespace JaldeMex.CustomerSoftware.SRP.Report
{
    /// <summary>
    /// Translates specific tag in a text.
    /// </summary>
    public partial class TranslateTag : IDataReferenceResolver
    {
        #region Methods

        #region Internal methods

        private static string readIfName(ProtectionCouple protectionCouple)
        {
            string localIfname = "";
            if (protectionCouple.IfShortCircuit >= 0)
            {
                localIfname = protectionCouple.ReadLocalizedShortLabel("ProtectionIfName.If");
            }

            if (protectionCouple.If2minShortCircuit > 0)
            {
                localIfname = protectionCouple.ReadLocalizedShortLabel("ProtectionIfName.If2min");
            }

            return localIfname;
        }

        private static object getCurrentTitle(ProtectionCouple protectionCouple)
        {
            object result = null;

            string upCurveLabel = "";
            string downStreamLabel = "";
            // A downstream solution that is not a switchgear solution leaves its label empty but
            // still prints the component name.
            var downStreamCBS = protectionCouple.DownStreamProtection.DesignElectricalNetworkComponent.CurrentSolution as SwitchgearSolution;
            if (downStreamCBS != null)
            {
                downStreamLabel = buildProtectionExportCurveLabel(downStreamCBS);
            }

            if (protectionCouple.UpStreamProtection != null && protectionCouple.UpStreamProtection.DesignElectricalNetworkComponent.CurrentSolution != null)
            {
                var upStreamCBS = protectionCouple.UpStreamProtection.DesignElectricalNetworkComponent.CurrentSolution as SwitchgearSolution;
                if (upStreamCBS != null)
                {
                    upCurveLabel = buildProtectionExportCurveLabel(upStreamCBS);
                }
            }

            if (null != protectionCouple.UpStreamProtection)
            {
                result = protectionCouple.DownStreamProtection.DesignElectricalNetworkComponent.Name.DisplayedValue + " : " + downStreamLabel + "\r"
                         + protectionCouple.UpStreamProtection.DesignElectricalNetworkComponent.Name.DisplayedValue + " : " + upCurveLabel;
            }

            return result;
        }

        private static string resolveIkName(ProtectionCouple protectionCouple, IkSymbol symbol)
        {
            const string NOTAVAILABLE = "NA";
            string ikmax = NOTAVAILABLE;
            string ikmin = NOTAVAILABLE;
            // The polarities the kernel's components carry are read beside the names this switch was written for.
            switch (protectionCouple.DownStreamProtection.DesignElectricalNetworkComponent.ElectricalComponent.PolarityAsEnum)
            {
                case PolarityEnumeration.ThreePhases:
                case PolarityEnumeration.TripolarWithoutNeutral:
                    ikmax = protectionCouple.ReadLocalizedShortLabel("ProtectionIkMaxName.Ik3Max");
                    ikmin = protectionCouple.ReadLocalizedShortLabel("ProtectionIkminName.Ik2Min");
                    break;
                case PolarityEnumeration.ThreePhasesNeutral:
                case PolarityEnumeration.TranspositionPhaseNeutral:
                    ikmax = protectionCouple.ReadLocalizedShortLabel("ProtectionIkMaxName.Ik3Max");
                    ikmin = protectionCouple.ReadLocalizedShortLabel("ProtectionIkminName.Ik1Min");
                    break;
                case PolarityEnumeration.SinglePhaseNeutral:
                    ikmax = protectionCouple.ReadLocalizedShortLabel("ProtectionIkMaxName.Ik2Max");
                    ikmin = protectionCouple.ReadLocalizedShortLabel("ProtectionIkminName.Ik2Min");
                    break;
                case PolarityEnumeration.OnePhaseNeutral:
                case PolarityEnumeration.TriphasedWithNeutral:
                    ikmax = protectionCouple.ReadLocalizedShortLabel("ProtectionIkMaxName.Ik1Max");
                    ikmin = protectionCouple.ReadLocalizedShortLabel("ProtectionIkminName.Ik1Min");
                    break;
            }

            // Any symbol other than Min returns the max label.
            return symbol == IkSymbol.Min ? ikmin : ikmax;
        }

        /// <summary>
        /// TagdataTypes "OutputValue" "OutputCalculationValue" "OutputDisplayValue"
        /// </summary>
        private object ResolveComponent(string path, ComponentDataTypes componentDataType)
        {

            object currentContentFound = null;
            var strPropertyName = ExtractPropertyNameFromPath(path);
            ReportElectricalNetworkComponent currentReportElectricalNetworkComponent = getCurrentReportElectricalNetworkComponent();

            if (!string.IsNullOrEmpty(strPropertyName) && null != currentReportElectricalNetworkComponent)
            {
                switch (componentDataType)
                {
                    case ComponentDataTypes.Electrical:
                        currentContentFound = GetPropertyObjectByReflection(currentReportElectricalNetworkComponent.ElectricalNetworkComponent, strPropertyName);
                        break;
                    case ComponentDataTypes.Solution:
                        currentContentFound = GetPropertyObjectByReflection(currentReportElectricalNetworkComponent.Solution, strPropertyName);
                        #region Trip unit trip threshold adjustement factor

                        // Appends the trip unit's Ii factor in parentheses after the instantaneous
                        // threshold, only when the display result is a circuit breaker result with
                        // a non-empty factor. Example: "800 A" becomes "800 A (x8)" when the
                        // factor is "x8".
                        if (strPropertyName.StartsWith("TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.IInstantaneousThreshold.DisplayedValue"))
                        {
                            var cbdr = currentReportElectricalNetworkComponent.DisplayResult as CircuitBreakerDisplayResult;

                            if (null != cbdr && !string.IsNullOrEmpty(cbdr.IiFactor))
                            {
                                currentContentFound += " (" + cbdr.IiFactor + ")";
                            }
                        }

                        #endregion
                        break;
                    case ComponentDataTypes.ComponentCalculation:
                        // Indexes the calculation dictionary directly, so the component must have
                        // a calculation entry or the lookup fails. The same precondition holds for
                        // the two connection cases below.
                        CalculationComponent component = project.NetworkCalculationController.NetworkComponentCalculationDictionary[currentReportElectricalNetworkComponent.ElectricalNetworkComponent.Id];
                        currentContentFound = GetPropertyObjectByReflection(component, strPropertyName);
                        break;
                    case ComponentDataTypes.DisplaySolution:
                        currentContentFound = GetPropertyObjectByReflection(currentReportElectricalNetworkComponent.DisplayResult, strPropertyName);

                        #region Tripping curves adjustement factor

                        // The Ir and Isd factors are appended the same way to the long and short
                        // time settings. The prefix match means longer property paths starting
                        // with these names also get the suffix.
                        if (strPropertyName.StartsWith("ILr.DisplayedValue"))
                        {
                            var cbdr = currentReportElectricalNetworkComponent.DisplayResult as CircuitBreakerDisplayResult;

                            if (null != cbdr && !string.IsNullOrEmpty(cbdr.IrFactor))
                            {
                                currentContentFound += " (" + cbdr.IrFactor + ")";
                            }
                        }

                        if (strPropertyName.StartsWith("ICr.DisplayedValue"))
                        {
                            var cbdr = currentReportElectricalNetworkComponent.DisplayResult as CircuitBreakerDisplayResult;

                            if (null != cbdr && !string.IsNullOrEmpty(cbdr.IsdFactor))
                            {
                                currentContentFound += " (" + cbdr.IsdFactor + ")";
                            }
                        }
                        #endregion

                        break;
                    case ComponentDataTypes.RcdDisplaySolution:
                        // The RCD and net cable lists are indexed without a key check, unlike the
                        // contactor, relay and soft starter lists, which fall back to "NA" or an
                        // empty string when the component has no entry.
                        currentContentFound = GetPropertyObjectByReflection(globalRcdList[currentReportElectricalNetworkComponent.ElectricalNetworkComponent.Id], strPropertyName);
                        break;
                    case ComponentDataTypes.ContactorDisplaySolution:
                        currentContentFound = globalContactorList.ContainsKey(currentReportElectricalNetworkComponent.ElectricalNetworkComponent.Id) ? GetPropertyObjectByReflection(globalContactorList[currentReportElectricalNetworkComponent.ElectricalNetworkComponent.Id], strPropertyName) : "NA";
                        break;
                    case ComponentDataTypes.ModularContactorDisplaySolution:
                        currentContentFound = globalModularContactorList.ContainsKey(currentReportElectricalNetworkComponent.ElectricalNetworkComponent.Id) ? GetPropertyObjectByReflection(globalModularContactorList[currentReportElectricalNetworkComponent.ElectricalNetworkComponent.Id], strPropertyName) : "NA";
                        break;
                    case ComponentDataTypes.ThermalRelayDisplaySolution:
                        currentContentFound = globalThermalRelayList.ContainsKey(currentReportElectricalNetworkComponent.ElectricalNetworkComponent.Id) ? GetPropertyObjectByReflection(globalThermalRelayList[currentReportElectricalNetworkComponent.ElectricalNetworkComponent.Id], strPropertyName) : "NA";
                        break;
                    case ComponentDataTypes.SoftStarterDisplaySolution:
                        // The soft starter fallback is an empty string rather than "NA", so a
                        // template shows a blank cell here.
                        currentContentFound = globalSoftStarterList.ContainsKey(currentReportElectricalNetworkComponent.ElectricalNetworkComponent.Id) ? GetPropertyObjectByReflection(globalSoftStarterList[currentReportElectricalNetworkComponent.ElectricalNetworkComponent.Id], strPropertyName) : "";
                        break;
                    case ComponentDataTypes.NetCableFromList:
                        currentContentFound = GetPropertyObjectByReflection(globalNetCableList[currentReportElectricalNetworkComponent.ElectricalNetworkComponent.Id], strPropertyName);
                        break;
                    case ComponentDataTypes.ComponentCalculationUpStreamConnection:

                        CalculationComponent componentUp = project.NetworkCalculationController.NetworkComponentCalculationDictionary[currentReportElectricalNetworkComponent.ElectricalNetworkComponent.Id];
                        // Only the first upstream connection is read; any further upstream
                        // connections are ignored in the report.
                        CalculationConnexion calculationConnexion = componentUp.UpstreamConnectionDictionary.FirstValue;
                        currentContentFound = GetPropertyObjectByReflection(calculationConnexion, strPropertyName);
                        break;
                    case ComponentDataTypes.ComponentCalculationDownStreamConnection:

                        CalculationComponent component2 = project.NetworkCalculationController.NetworkComponentCalculationDictionary[currentReportElectricalNetworkComponent.ElectricalNetworkComponent.Id];
                        CalculationConnexion calculationConnexion2 = component2.DownstreamConnectionDictionary.FirstValue;

                        // Case of transformers
                        if (null == calculationConnexion2)
                        {
                            calculationConnexion2 = component2.DownCalculationConnexion;
                        }

                        currentContentFound = GetPropertyObjectByReflection(calculationConnexion2, strPropertyName);
                        break;

                }
            }

            // Any value whose text is exactly "0" becomes "NA". This applies to every branch
            // above, so a true zero reading is also shown as "NA", while "0.0" or "0 A" pass
            // through unchanged.
            if (null != currentContentFound && currentContentFound.ToString() == "0")
            {
                currentContentFound = "NA";
            }

            return currentContentFound;
        }

        private object ResolveFunctionalBlock(string path)
        {
            object currentContentFound = null;
            string strPropertyName = ExtractPropertyNameFromPath(path);
            var currentReportFunctionalBlock = reportFunctionalBlockList.CurrentElement(currentFunctionalBlockType);
            if (!string.IsNullOrEmpty(strPropertyName) && null != currentReportFunctionalBlock)
            {
                currentContentFound = GetPropertyObjectByReflection(currentReportFunctionalBlock.FunctionalBlock, strPropertyName);
            }
            else
            {
                // It means the report is using the count, so returns the list
                currentContentFound = reportFunctionalBlockList.GetListForCount(currentFunctionalBlockType);
            }

            return currentContentFound;
        }

        private object ResolveFunctionalBlockLayerNumberOf()
        {
            object currentContentFound = "Tag unknown";
            var currentReportElectricalNetworkComponent = getCurrentReportElectricalNetworkComponent();
            if (null != currentReportElectricalNetworkComponent && null != currentReportElectricalNetworkComponent.ElectricalNetworkComponent)
            {
                var cable = currentReportElectricalNetworkComponent.ElectricalNetworkComponent.ElectricalComponent as Kernel.ElectricalEquipment.FranceNfc.Cable;
                if (null != cable)
                {
                    // Assumes the installation method and its layer count are set for every cable.
                    // When no component is current, the result stays "Tag unknown"; a component
                    // that is not a cable gives "-".
                    currentContentFound = cable.MethodOfInstallation.NumberOfLayer.Value.ToString(culture);
                }
                else
                {
                    currentContentFound = "-";
                }
            }

            return currentContentFound;
        }

        private ReportElectricalNetworkComponent getCurrentReportElectricalNetworkComponent()
        {
            ReportElectricalNetworkComponent currentReportElectricalNetworkComponent = null;

            if (!string.IsNullOrEmpty(currentComponentType))
            {
                var currentReportFunctionalBlock = reportFunctionalBlockList.CurrentElement(currentFunctionalBlockType);
                if (null != currentReportFunctionalBlock)
                {
                    currentReportElectricalNetworkComponent = currentReportFunctionalBlock.ReportElectricalNetworkComponents.CurrentElement(currentComponentType);
                }
            }
            else if (!string.IsNullOrEmpty(currentGlobalComponentType))
            {
                currentReportElectricalNetworkComponent = reportElectricalNetworkComponentBlockList.CurrentElement(currentGlobalComponentType);
            }

            return currentReportElectricalNetworkComponent;
        }

        private object ResolveDiagramm(int maxWidth, int maxHeight)
        {
            object currentContentFound;

            // The snapshot is returned as is only when both size limits are positive; the sizes
            // are not otherwise applied. A snapshot that is not a Bitmap yields null.
            if (null != diagramSnapshot && maxWidth > 0 && maxHeight > 0)
            {
                currentContentFound = diagramSnapshot as Bitmap;
            }
            else
            {
                currentContentFound = "No diagram";
            }

            return currentContentFound;
        }

        private object ResolveProtectionCurve()
        {
            object currentContentFound;

            if (null != protectionCurveSnapshot)
            {
                // Returns a new Bitmap copy so the caller owns the image it receives.
                currentContentFound = new Bitmap(protectionCurveSnapshot);
            }
            else
            {
                currentContentFound = "No diagram";
            }

            return currentContentFound;
        }

        private static string buildProtectionExportCurveLabel(SwitchgearSolution downStreamCBS)
        {
            return downStreamCBS.IBreakDesignation.Value +
                   " - " +
                   downStreamCBS.IProtectDesignation.Value +
                   " - " +
                   downStreamCBS.IProtectRating.DisplayedValue +
                   " A";
        }

        private object ResolveReportName()
        {
            object currentContentFound;
            if (reportName != null)
            {
                currentContentFound = reportName;
            }
            else
            {
                currentContentFound = "";
            }
            return currentContentFound;
        }

        private object ResolveTemplateFile(DataReference path, object currentContentFound)
        {
            // Takes everything after the TEMPLATEFILE prefix and one separator character; the
            // incoming value is overwritten.
            string strPropertyName = path.Current.Substring(TEMPLATEFILE.Length + 1);
            currentContentFound = GetWordTemplateReportElement(strPropertyName);
            return currentContentFound;
        }

        private object ResolveText(string path)
        {
            string strPropertyName = ExtractPropertyNameFromPath(path);
            return CheckResult(GetPropertyObjectByReflection(project, strPropertyName) as string);
        }

        private object ResolveLogo()
        {
            Logo questionDataValue = null;
            // Only the first selected logo is used. When no logo is selected or it has no original
            // image, "-" is returned.
            if (guiProject.Settings.SingleQuestion<Logo>(QuestionFormsId.UserCompanyLogoFieldId).SelectedValues.Count > 0)
            {
                questionDataValue = guiProject.Settings.SingleQuestion<Logo>(QuestionFormsId.UserCompanyLogoFieldId).SelectedValues[0].Value;
            }

            if (questionDataValue != null && questionDataValue.OriginalImage != null)
            {
                return questionDataValue.OriginalImage;
            }

            return "-";
        }

        /// <summary>
        /// TagdataTypes "Setting"
        /// </summary>
        private object ResolveSetting(string path)
        {
            object currentContentFound = "-";
            // Keeps only the second segment, so a path without a dot throws here. Person, company
            // and project switches run in sequence; a later match overrides an earlier one, and an
            // unknown key stays "-".
            path = path.Split('.')[1];

            Person person = null;
            if (guiProject.Settings.SingleQuestion<Person>(QuestionFormsId.UserFieldId).SelectedValues.Count > 0)
            {
                person = guiProject.Settings.SingleQuestion<Person>(QuestionFormsId.UserFieldId).SelectedValues[0].Value;
            }

            Company company = null;
            if (guiProject.Settings.SingleQuestion<Company>(QuestionFormsId.CompanyFieldId).SelectedValues.Count > 0)
            {
                company = guiProject.Settings.SingleQuestion<Company>(QuestionFormsId.CompanyFieldId).SelectedValues[0].Value;
            }

            if (null != person && null != path)
            {
                switch (path)
                {
                    case "UserName":
                        currentContentFound = person.Name;
                        break;
                    case "UserFirstname":
                        currentContentFound = person.FirstName;
                        break;
                    case "UserPhone":
                        // The phone and address collections are indexed by the "WORK" and "MOBILE"
                        // keys without a check, so an entry for each key must exist.
                        currentContentFound = person.PhoneCollection["WORK"].Number;
                        break;
                    case "UserMobile":
                        currentContentFound = person.PhoneCollection["MOBILE"].Number;
                        break;
                }
            }

            if (null != company && null != path)
            {
                switch (path)
                {
                    case "CompanyName":
                        currentContentFound = company.Name;
                        break;
                    case "CompanyStreet":
                        // Empty or missing company fields map to null, which CheckResult turns into "-".
                        currentContentFound = !company.AddressCollection.ContainsKey("WORK") || string.IsNullOrEmpty(company.AddressCollection["WORK"].Street) ? null : company.AddressCollection["WORK"].Street;
                        break;
                    case "CompanyCity":
                        currentContentFound = !company.AddressCollection.ContainsKey("WORK") || string.IsNullOrEmpty(company.AddressCollection["WORK"].Locality) ? null : company.AddressCollection["WORK"].Locality;
                        break;
                    case "CompanyZipcode":
                        currentContentFound = !company.AddressCollection.ContainsKey("WORK") || string.IsNullOrEmpty(company.AddressCollection["WORK"].ZipCode) ? null : company.AddressCollection["WORK"].ZipCode;
                        break;
                    case "CompanyPhone":
                        currentContentFound = string.IsNullOrEmpty(company.PhoneCollection["WORK"].Number) ? null : company.PhoneCollection["WORK"].Number;
                        break;
                    case "CompanyWebsite":
                        currentContentFound = null == company.Website ? null : company.Website.Uri;
                        break;
                }
            }

            if (null != guiProject.ProjectSettingsData && null != path)
            {
                switch (path)
                {
                    case "ProjectName":
                        currentContentFound = guiProject.ProjectSettingsData.ProjectName;
                        break;
                    case "ProjectPlace":
                        currentContentFound = guiProject.ProjectSettingsData.ProjectPlace;
                        break;
                    case "ProjectCustomerName":
                        currentContentFound = guiProject.ProjectSettingsData.ProjectCustomerName;
                        break;
                    case "ProjectRevision":
                        currentContentFound = guiProject.ProjectSettingsData.ProjectRevision;
                        break;
                }
            }

            return CheckResult(currentContentFound as string);
        }

        /// <summary>
        /// TagdataTypes "SettingIf"
        /// </summary>
        private object ResolveSettingIf()
        {
            bool isexisting = false;
            switch (currentSettingType)
            {
                case "User":
                    isexisting = guiProject.Settings.SingleQuestion<Person>(QuestionFormsId.UserFieldId).SelectedValues.Count > 0;
                    break;
                case "Logo":
                    if (guiProject.Settings.SingleQuestion<Logo>(QuestionFormsId.UserCompanyLogoFieldId).SelectedValues.Count > 0)
                    {
                        // Unlike ResolveLogo, this tests Image rather than OriginalImage, so the
                        // two can disagree on whether a logo exists.
                        isexisting = guiProject.Settings.SingleQuestion<Logo>(QuestionFormsId.UserCompanyLogoFieldId).SelectedValues[0].Value.Image != null;
                    }
                    break;
                case "Company":
                    isexisting = guiProject.Settings.SingleQuestion<Company>(QuestionFormsId.CompanyFieldId).SelectedValues.Count > 0;
                    break;
                case "Project":
                    // Assumes ProjectSettingsData is not null, which ResolveSetting checks for but
                    // this method does not. Any one non-null project field makes the check true,
                    // even an empty string.
                    isexisting = null != guiProject.ProjectSettingsData.ProjectCustomerName || null != guiProject.ProjectSettingsData.ProjectName || null != guiProject.ProjectSettingsData.ProjectPlace || null != guiProject.ProjectSettingsData.ProjectRevision;
                    break;
            }
            return isexisting;
        }

        /// <summary>
        /// TagdataTypes "ReportIf"
        /// </summary>
        private object ResolveReportIf()
        {
            bool isReportType = false;
            switch (currentReportType)
            {
                case "Full":
                case "Main":
                case "Part":
                    // Compares enum names as text, so the template values must match the
                    // ReportType member names exactly. Unknown values give false.
                    isReportType = reportType.ToString() == currentReportType;
                    break;
                case "FullOrMain":
                    isReportType = reportType.ToString() == ReportType.Full.ToString() ||
                                   reportType.ToString() == ReportType.Main.ToString();
                    break;
                case "FullOrPart":
                    isReportType = reportType.ToString() == ReportType.Full.ToString() ||
                                   reportType.ToString() == ReportType.Part.ToString();
                    break;
            }
            return isReportType;
        }

        /// <summary>
        /// Resolve tag to NetCableSorted.
        /// </summary>
        /// <param name="path"> The tag </param>
        /// <returns> The list iteration. </returns>
        private object ResolveListNetCableSorted(string path)
        {
            string strPropertyName;
            int index = ExtractIterationNumberFromPath(path);
            // With an index, reads one element of the sorted cable list, which must be in range.
            // Without an index, returns the whole list for iteration.
            if (-1 < index)
            {
                strPropertyName = ExtractPropertyNameFromPath(path);
                return GetPropertyObjectByReflection(reportNetCableSortedList[index], strPropertyName);
            }
            return reportNetCableSortedList;
        }

        private static string CheckResult(string result)
        {
            // Maps null and the "Non Numérique" marker to "-"; every other string, including an
            // empty one, passes through.
            return result == "Non Numérique" || result == null ? "-" : result;
        }

        private int ExtractIterationNumberFromPath(string path)
        {
            string[] tagDescriptions = path.Split('.');
            int result = -1;

            if (3 <= tagDescriptions.Length)
            {
                result = Convert.ToInt32(tagDescriptions[1], culture);
            }
            return result;
        }

        private static string ExtractPropertyNameFromPath(string path)
        {
            string[] tagDescriptions = path.Split('.');
            string result = "";

            if (1 < tagDescriptions.Length)
            {
                double realInt;
                // The numeric test uses double.TryParse with the current thread culture, whereas
                // ExtractIterationNumberFromPath converts with the report culture. The two can
                // disagree on the same segment.
                bool secondSegmentIsNumber = double.TryParse(tagDescriptions[1], out realInt);
                if (3 <= tagDescriptions.Length && secondSegmentIsNumber)
                {
                    result = tagDescriptions[2];
                    for (int i = 3; i < tagDescriptions.Length; i++)
                    {
                        result += "." + tagDescriptions[i];
                    }
                }
                else if (2 <= tagDescriptions.Length)
                {
                    result = tagDescriptions[1];
                    for (int i = 2; i < tagDescriptions.Length; i++)
                    {
                        result += "." + tagDescriptions[i];
                    }
                }
            }

            return result;
        }

        private static CustomTags ExtractTagFromPath(string path)
        {
            string[] tagDescriptions = path.Split('.');
            string tagString = string.Empty;
            CustomTags tag = CustomTags.Undefined;

            if (2 == tagDescriptions.Length)
            {
                tagString = tagDescriptions[1];
            }

            try
            {
                tag = (CustomTags)Enum.Parse(typeof(CustomTags), tagString);
            }
            catch (Exception e)
            {
                log.Error(e, e);
            }

            return tag;
        }

        #endregion

        #endregion
    }
}
