namespace JaldeMex.Tests.ElectricalEquipment
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>The property grid's lists: each value a list offers has its displayed text, by which a choice maps back.</summary>
    [Collection("RegulationArea")]
    public class PropertyListChoiceTests
    {
        [Fact]
        public void EveryListChoiceOfThePaletteBlocksAndTheNetworkSettingsCanBeChosen()
        {
            using (var project = new KernelNetworkScope())
            {
                foreach (string name in Enum.GetNames(typeof(PaletteElementCircuitTypeEnumeration)))
                {
                    if (Enum.TryParse(name, out FunctionalBlockTypeEnumeration type))
                    {
                        project.Add(type);
                    }
                }

                var owners = new List<object> { (ElectricalDistribution)project.Controller.CurrentProject };
                owners.AddRange(project.Network.FunctionalBlocks.Values.SelectMany(block => block.ElectricalComponents.Values).Select(component => component.ElectricalComponent));
                owners.AddRange(project.Network.LVSwitchboardDictionary.Values);
                var refused = new List<string>();
                foreach (object owner in owners)
                {
                    foreach (var property in owner.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0 && p.PropertyType.Name.StartsWith("String")).Select(p => p.GetValue(owner)).OfType<ElectricalProperty>())
                    {
                        // The kind of a breaker or cable has its own test: its choice rebuilds the block.
                        if (!property.IsApplicable || property.Key == "EC.CMP.ATT.ComponentChangeChoice")
                        {
                            continue;
                        }

                        string chosen = property.DisplayedValue;
                        foreach (string text in property.AllowedDisplayedValues)
                        {
                            try
                            {
                                property.DisplayedValue = text;
                            }
                            catch (Exception exception)
                            {
                                refused.Add(owner.GetType().Name + " " + property.Key + " " + text + " " + exception.GetType().Name + " " + exception.Message);
                            }
                        }

                        try
                        {
                            property.DisplayedValue = chosen;
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            // A choice may take a value (Undefined) out of the list.
                        }
                    }
                }

                Assert.Empty(refused);
            }
        }
    }
}
