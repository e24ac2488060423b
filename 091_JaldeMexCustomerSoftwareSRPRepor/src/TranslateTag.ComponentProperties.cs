using System;
using JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;

namespace JaldeMex.CustomerSoftware.SRP.Report
{
    public partial class TranslateTag : IDataReferenceResolver
    {
        /// <summary>
        /// Resolves one property of the current report component for a data category. For the
        /// exploitation categories, guid selects the operating mode. For the other categories, guid
        /// is not used.
        /// </summary>
        private object ResolveComponent(string propertyName, ComponentDataTypes componentDataType, Guid guid)
        {
            object propertyObject = null;
            ReportElectricalNetworkComponent reportElectricalNetworkComponent = getCurrentReportElectricalNetworkComponent();

            // With an empty property name or no current component, nothing is looked up and null
            // is returned, which is distinct from the "NA" used for a missing per-mode entry.
            if (!string.IsNullOrEmpty(propertyName) && reportElectricalNetworkComponent != null)
            {
                switch (componentDataType)
                {
                    case ComponentDataTypes.ExploitationMode:
                        {
                            // Looked up without a ContainsKey check, unlike the other per-mode
                            // categories, so an unknown mode never yields "NA" here.
                            ExploitationMode exploitationMode = project.CurrentElectricalNetwork.ExploitationModeDictionary[guid];
                            propertyObject = GetPropertyObjectByReflection(exploitationMode, propertyName);
                            break;
                        }
                    case ComponentDataTypes.ExploitationModeDisplaySolution:
                        {
                            DisplayResult displayResult = reportElectricalNetworkComponent.DisplayResult;
                            if (displayResult.ExploitationDisplayResultDictionaryProperty.ContainsKey(guid))
                            {
                                var exploitationDisplayResult = displayResult.ExploitationDisplayResultDictionaryProperty[guid];
                                propertyObject = GetPropertyObjectByReflection(exploitationDisplayResult, propertyName);
                            }
                            else
                            {
                                propertyObject = "NA";
                            }
                            break;
                        }
                    case ComponentDataTypes.ExploitationComponentCalculation:
                        {
                            // The calculation entry is keyed by the network component's Id and is
                            // expected to exist once the network has been calculated.
                            CalculationComponent calculationComponent = project.NetworkCalculationController.NetworkComponentCalculationDictionary[reportElectricalNetworkComponent.ElectricalNetworkComponent.Id];
                            if (calculationComponent.ExploitationComponentCalculationDictionary.ContainsKey(guid))
                            {
                                var exploitationComponentCalculation = calculationComponent.ExploitationComponentCalculationDictionary[guid];
                                propertyObject = GetPropertyObjectByReflection(exploitationComponentCalculation, propertyName);
                            }
                            else
                            {
                                propertyObject = "NA";
                            }
                            break;
                        }
                    case ComponentDataTypes.ExploitationComponentCalculationDownStreamConnection:
                        {
                            CalculationComponent calculationComponent = project.NetworkCalculationController.NetworkComponentCalculationDictionary[reportElectricalNetworkComponent.ElectricalNetworkComponent.Id];
                            if (calculationComponent.DownstreamConnectionDictionary.Count > 0)
                            {
                                // As upstream, the first connection with an entry and a
                                // ShortCircuitSetValue wins. If none matches, "NA" is left.
                                foreach (CalculationConnexion downstreamCalculationConnection in calculationComponent.DownstreamConnectionDictionary.Values)
                                {
                                    // A connection counts only if it has an entry for this mode
                                    // and a ShortCircuitSetValue; an entry without one is treated
                                    // like a missing entry.
                                    if (
                                        downstreamCalculationConnection.
                                            ExploitationCalculationConnexionDictionary.
                                            ContainsKey(guid) && downstreamCalculationConnection.ExploitationCalculationConnexionDictionary[guid].ShortCircuitSetValue !=null)
                                    {
                                        propertyObject = GetPropertyObjectByReflection(downstreamCalculationConnection.ExploitationCalculationConnexionDictionary[guid], propertyName);
                                        break;
                                    }
                                    // This connection has no entry for this mode, or its
                                    // ShortCircuitSetValue is unset.
                                    propertyObject = "NA";
                                }
                            }
                            else if (calculationComponent.DownCalculationConnexion!=null)
                            {
                                if (calculationComponent.DownCalculationConnexion.ExploitationCalculationConnexionDictionary.ContainsKey(guid) && calculationComponent.DownCalculationConnexion.ExploitationCalculationConnexionDictionary[guid].ShortCircuitSetValue != null)
                                {
                                    propertyObject = GetPropertyObjectByReflection(calculationComponent.DownCalculationConnexion.ExploitationCalculationConnexionDictionary[guid], propertyName);
                                    // This break leaves the switch, so the "0"-to-"NA" rule below
                                    // is not applied to this branch.
                                    break;
                                }
                                propertyObject = "NA";
                                break;
                            }
                            else
                            {
                                propertyObject = "NA";
                            }
                            // Reached only from the downstream-dictionary branch or the
                            // empty-fallback branch, since the DownCalculationConnexion branch
                            // leaves the switch early. A value whose text is "0" is reported as
                            // "NA", so a zero short-circuit result prints as unavailable rather
                            // than as 0.
                            if( propertyObject.ToString()=="0")   propertyObject = "NA";
                            break;
                        }
                    case ComponentDataTypes.ExploitationElectricalComponent:
                        {
                            // Reads the per-mode data from the project's network by Id rather than
                            // from the report wrapper.
                            ElectricalNetworkComponent electricalNetworkComponent = project.CurrentElectricalNetwork.ElectricalComponents[reportElectricalNetworkComponent.ElectricalNetworkComponent.Id];
                            if (electricalNetworkComponent.ExploitationElectricalComponentDictionary.ContainsKey(guid))
                            {
                                var exploitationElectricalComponent = electricalNetworkComponent.ExploitationElectricalComponentDictionary[guid];
                                propertyObject = GetPropertyObjectByReflection(exploitationElectricalComponent, propertyName);
                            }
                            else
                            {
                                propertyObject = "NA";
                            }
                            break;
                        }
                    case ComponentDataTypes.ExploitationComponentCalculationUpStreamConnection:
                        {
                            CalculationComponent calculationComponent = project.NetworkCalculationController.NetworkComponentCalculationDictionary[reportElectricalNetworkComponent.ElectricalNetworkComponent.Id];
                            if (calculationComponent.UpstreamConnectionDictionary.Count > 0)
                            {
                                // Unlike the downstream case, this loop keeps going past
                                // connections that don't match. The first connection with an entry
                                // and a ShortCircuitSetValue wins. If none matches, the last
                                // assignment leaves "NA".
                                foreach (CalculationConnexion upStreamCalculationConnection in calculationComponent.UpstreamConnectionDictionary.Values)
                                {
                                    if (upStreamCalculationConnection.ExploitationCalculationConnexionDictionary.ContainsKey(guid) && upStreamCalculationConnection.ExploitationCalculationConnexionDictionary[guid].ShortCircuitSetValue != null)
                                    {
                                        propertyObject = GetPropertyObjectByReflection(upStreamCalculationConnection.ExploitationCalculationConnexionDictionary[guid], propertyName);
                                        break;
                                    }
                                    propertyObject = "NA";
                                }
                            }
                            else
                            {
                                propertyObject = "NA";
                            }
                            // No "0"-to-"NA" conversion here, so an upstream zero is reported as
                            // returned by reflection.
                            break;
                        }
                    case ComponentDataTypes.ComponentCalculationUpStreamConnection:
                        {
                            // Uses the first upstream connection regardless of operating mode.
                            CalculationConnexion calculationConnexionComputationResult = project.NetworkCalculationController.NetworkComponentCalculationDictionary[
                                                        reportElectricalNetworkComponent.ElectricalNetworkComponent.Id].UpstreamConnectionDictionary.FirstValue;
                            propertyObject = GetPropertyObjectByReflection(calculationConnexionComputationResult, propertyName);
                            break;
                        }
                    case ComponentDataTypes.ComponentCalculationDownStreamConnection:
                        {
                            // Uses the first downstream connection regardless of operating mode.
                            CalculationConnexion calculationConnexionComputationResult = project.NetworkCalculationController.NetworkComponentCalculationDictionary[
                                                        reportElectricalNetworkComponent.ElectricalNetworkComponent.Id].DownstreamConnectionDictionary.FirstValue;
                            propertyObject = GetPropertyObjectByReflection(calculationConnexionComputationResult, propertyName);
                            break;
                        }
                    case ComponentDataTypes.DisplaySolution:
                        {
                            propertyObject = GetPropertyObjectByReflection(reportElectricalNetworkComponent.DisplayResult, propertyName);
                            break;
                        }
                    case ComponentDataTypes.RcdDisplaySolution:
                        {
                            propertyObject = GetPropertyObjectByReflection(reportElectricalNetworkComponent.RcdDisplayResult, propertyName);
                            break;
                        }
                    case ComponentDataTypes.ModularContactorDisplaySolution:
                        {
                            propertyObject = GetPropertyObjectByReflection(reportElectricalNetworkComponent.ModularContactorDisplayResult, propertyName);
                            break;
                        }
                    case ComponentDataTypes.ContactorDisplaySolution:
                        {
                            propertyObject = GetPropertyObjectByReflection(reportElectricalNetworkComponent.ContactorDisplayResult, propertyName);
                            break;
                        }
                }
            }

            // The result is null, "NA", or whatever reflection returned for the property.
            return propertyObject;
        }

    }
}
