using System;
using System.Globalization;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.SRP.Diagram.Components;

namespace JaldeMex.CustomerSoftware.SRP.Diagram
{
    /// <summary>
    /// Turns the electrical properties that a component's symbol depends on into diagram visual
    /// events, and builds the annotation of a component.
    /// </summary>
    public partial class SingleLineDiagramData
    {
        /// <summary>
        /// Raised by a business component when a property its symbol depends on changes (and
        /// called directly to draw the first state). The property is told by the name of the
        /// member that holds it; a value with no diagram mapping sends no event, so the previous
        /// style stays.
        /// </summary>
        private void signalComponentVisualChanged(object sender, ComponentVisualChangedEventArg e)
        {
            BusinessComponent businessComponent = e.Component as BusinessComponent;
            ElectricalProperty property = e.ElectricalProperty;
            if (businessComponent == null || property == null)
            {
                return;
            }

            switch (property.OwnerObjectPropertyName)
            {
                case "IsPowerDemand":
                    // Only the power demand of the current exploitation mode is drawn.
                    ExploitationElectricalNetworkComponent exploitationComponent = property.OwnerObject as ExploitationElectricalNetworkComponent;
                    BooleanElectricalProperty powerDemand = property as BooleanElectricalProperty;
                    if (powerDemand != null && (exploitationComponent == null || exploitationComponent.ExploitationModeId == currentExploitationModeIdentifier))
                    {
                        SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(businessComponent, kernelToSchematicFeedTypeOfMapping[powerDemand.Value]));
                    }
                    break;

                case "Conductors":
                    Cable cable = property.OwnerObject as Cable;
                    if (cable != null)
                    {
                        CableConductors cableConductors = (CableConductors)Enum.Parse(typeof(CableConductors), cable.Conductors.Value.ToString(CultureInfo.InvariantCulture));
                        if (kernelToSchematicPolarityTypeMapping.ContainsKey(cableConductors))
                        {
                            SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(businessComponent, kernelToSchematicPolarityTypeMapping[cableConductors]));
                        }
                    }
                    break;

                case "SystemEarthingArrangement":
                    SystemEarthingArrangementEnumeration earthingArrangement;
                    if (Enum.TryParse(property.ReadValue().ToString(), out earthingArrangement) && kernelToSchematicSystemEarthingArrangementMapping.ContainsKey(earthingArrangement))
                    {
                        SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(businessComponent, kernelToSchematicSystemEarthingArrangementMapping[earthingArrangement]));
                    }
                    // The busbars downstream of an LV/LV transformer take their earth style from it.
                    Kernel.ElectricalEquipment.LVLVPowerTransformer lvlvPowerTransformer = property.OwnerObject as Kernel.ElectricalEquipment.LVLVPowerTransformer;
                    if (lvlvPowerTransformer != null && ElectricalNetwork != null)
                    {
                        updateLVLVTransformerAndDownstreamBusbarSymbols(businessComponent, lvlvPowerTransformer);
                    }
                    break;

                case "EquipotentialBoundingTypeOf":
                    updateBusbarSEAVisualStyle(businessComponent, property.OwnerObject as Kernel.ElectricalEquipment.Busbar);
                    break;

                case "ProtectionMVTypeOf":
                    string protectionMVTypeOf = property.ReadValue() == null ? null : property.ReadValue().ToString();
                    if (protectionMVTypeOf != null && kernelToSchematicVisualProtectionMVTypeOfMapping.ContainsKey(protectionMVTypeOf))
                    {
                        SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(businessComponent, kernelToSchematicVisualProtectionMVTypeOfMapping[protectionMVTypeOf]));
                    }
                    break;

                case "ComponentChangeChoice":
                    // The change choice of a wiring system tells a cable, a busbar trunking or a
                    // direct link; the one of a switchgear tells whether it protects.
                    object choice = property.ReadValue();
                    if (choice == null)
                    {
                        break;
                    }
                    if (property.OwnerObject is Switchgear)
                    {
                        SwitchgearChoice switchgearChoice;
                        if (Enum.TryParse(choice.ToString(), out switchgearChoice) && kernelToSchematicVisualNoProtectionMapping.ContainsKey(switchgearChoice))
                        {
                            SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(businessComponent, kernelToSchematicVisualNoProtectionMapping[switchgearChoice]));
                        }
                    }
                    else
                    {
                        WiringSystemChoice wiringSystemChoice;
                        if (Enum.TryParse(choice.ToString(), out wiringSystemChoice) && kernelToSchematicVisualDirectLinkMapping.ContainsKey(wiringSystemChoice))
                        {
                            SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(businessComponent, kernelToSchematicVisualDirectLinkMapping[wiringSystemChoice]));
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// The annotation of a network component: its name, shown in every display mode.
        /// </summary>
        private ComponentAnnotations createAnnotation(ElectricalNetworkComponent electricalNetworkComponent)
        {
            ComponentAnnotations annotations = new ComponentAnnotations();
            annotations.Add(BusinessAnnotationTypes.Name, new Annotation(string.Empty, BusinessAnnotationDisplayMode.All, electricalNetworkComponent.Name, BusinessAnnotationTypes.Name, false));
            return annotations;
        }
    }
}
