using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;
using System.Collections.Generic;
using System.Xml.XPath;
using Syncfusion.Windows.Forms.Diagram;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram
{
    public partial class SyncfusionSymbolCreator : ISimpleComponentCreator, IComplexeComponentCreator
    {
        #region Creation of Complexe Components

        /// <summary>
        /// Builds the composite symbol for one circuit type by cloning prototype parts from
        /// simpleComponents and adding them to a SortedDictionary. The integer keys fix the drawing
        /// order from 0 upward, so each key within one case must be unique and the keys should stay
        /// contiguous. Returns null for any type with no case below.
        /// </summary>
        private SRPCircuit createSrpCircuit(ComplexeComponentType circuitType, IXPathNavigable componentDescription)
        {
            // Stays null when a description is passed, because the navigator branch builds
            // nothing; only the parameterless path yields a circuit.
            SRPCircuit srpCircuit = null;
            if (componentDescription != null)
            {
                XPathNavigator _xPathNavigator = componentDescription.CreateNavigator();
                if (_xPathNavigator != null)
                {
                }
            }
            else
            {
                // Keys give the top-to-bottom order of the parts. SortedDictionary.Add throws
                // ArgumentException on a repeated key, so copying a case and adding a part means
                // renumbering the later keys.
                SortedDictionary<int, SRPComponent> _srpComponents = new SortedDictionary<int, SRPComponent>();
                // Reused for every part in turn. Where a part is changed after creation, such as
                // IsRigid or the fake-ending link, the change must come before the variable is
                // reassigned.
                SRPComponent _srpComponent;
                switch (circuitType)
                {
                    case ComplexeComponentType.ACMotorStarterLoad://B2
                    case ComplexeComponentType.ACMotorBasicLoad://B3
                    case ComplexeComponentType.InductiveHeatingLoad://B105
                    case ComplexeComponentType.IndRectifierChargerLoad://B122

                        // Each part is a Clone of a shared prototype, so editing one circuit's
                        // parts never touches the prototypes or other circuits. Adding a prototype
                        // itself instead of a clone would tie every circuit to that one instance.
                        _srpComponent = simpleComponents[ComponentType.FakeSource].Clone() as SRPComponent;
                        _srpComponents.Add(0, _srpComponent);

                        _srpComponent = simpleComponents[ComponentType.Transformer].Clone() as SRPComponent;
                        _srpComponents.Add(1, _srpComponent);

                        _srpComponent = simpleComponents[ComponentType.FakeEndingClosed].Clone() as SRPComponent;
                        _srpComponents.Add(2, _srpComponent);

                        // The single-argument overload is used here. The substation cases pass an
                        // explicit part index instead.
                        _srpComponent = createCepOrCableComponent(circuitType);
                        _srpComponents.Add(3, _srpComponent);

                        // Index 2 is passed although this is the only breaker in the circuit, so
                        // the part that gets built depends on that index and not on the key.
                        _srpComponent = createCbOrFuseComponent(circuitType, 2);
                        _srpComponents.Add(4, _srpComponent);


                        // The size is taken only after every part is in the dictionary, so it
                        // covers the whole stack. Moving this call above any Add would give a
                        // symbol that is too small.
                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;
                    case ComplexeComponentType.CondenserMotorStarterLoad://B187
                    case ComplexeComponentType.CondenserMotorBasicLoad://B188
                    case ComplexeComponentType.InductionHeatingGeneratorLoad://B189
                    case ComplexeComponentType.DirectCurrentRectifierLoad://B190

                        // Same layout as the load cases above, except that the transformer is
                        // replaced by a current source and a voltage source. This shifts every
                        // later key up by one.
                        _srpComponent = simpleComponents[ComponentType.FakeSource].Clone() as SRPComponent;
                        _srpComponents.Add(0, _srpComponent);

                        _srpComponent = simpleComponents[ComponentType.FakeCurrentSource].Clone() as SRPComponent;
                        _srpComponents.Add(1, _srpComponent);

                        _srpComponent = simpleComponents[ComponentType.FakeVoltageSource].Clone() as SRPComponent;
                        _srpComponents.Add(2, _srpComponent);

                        _srpComponent = simpleComponents[ComponentType.FakeEndingClosed].Clone() as SRPComponent;
                        _srpComponents.Add(3, _srpComponent);

                        _srpComponent = createCepOrCableComponent(circuitType);
                        _srpComponents.Add(4, _srpComponent);

                        _srpComponent = createCbOrFuseComponent(circuitType, 2);
                        _srpComponents.Add(5, _srpComponent);

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;

                    case ComplexeComponentType.ACMotorStarterSubstation://B163
                    case ComplexeComponentType.ACMotorBasicSubstation://B164
                    case ComplexeComponentType.TransformerStarterSubstation://B165
                    case ComplexeComponentType.TransformerBasicSubstation://B166
                    case ComplexeComponentType.CondenserMotorStarterSubstation://B167
                    case ComplexeComponentType.CondenserMotorBasicSubstation://B168
                    case ComplexeComponentType.InductionHeatingStarterSubstation://B169
                    case ComplexeComponentType.InductionHeatingBasicSubstation://B170
                    case ComplexeComponentType.RectifierChargerStarterSubstation://B171
                    case ComplexeComponentType.RectifierChargerBasicSubstation://B172
                    case ComplexeComponentType.DirectCurrentRectifierStarterSubstation://B173
                    case ComplexeComponentType.DirectCurrentRectifierBasicSubstation://B174
                    case ComplexeComponentType.FilterVibratorStarterSubstation://B175
                    case ComplexeComponentType.FilterVibratorBasicSubstation://B176
                    case ComplexeComponentType.DistributionPanelStarterSubstation://B177
                    case ComplexeComponentType.DistributionPanelBasicSubstation://B178

                        // Substation layout: a rigid upstream cable and switch, then a non-rigid
                        // downstream cable and switch. The part indices 1, 2 and 3 passed to the
                        // creators pick which cable or switch each slot gets.
                        _srpComponent = simpleComponents[ComponentType.FakeSource].Clone() as SRPComponent;
                        _srpComponents.Add(0, _srpComponent);

                        _srpComponent = simpleComponents[ComponentType.Transformer].Clone() as SRPComponent;
                        _srpComponents.Add(1, _srpComponent);

                        _srpComponent = simpleComponents[ComponentType.FakeEndingClosed].Clone() as SRPComponent;
                        _srpComponents.Add(2, _srpComponent);

                        _srpComponent = createCepOrCableComponent(circuitType, 1);
                        // The upstream cable is fixed in place, while the downstream cable at key
                        // 5 is explicitly left movable. Swapping these flags changes which section
                        // the user can stretch.
                        _srpComponent.IsRigid = true;
                        _srpComponents.Add(3, _srpComponent);

                        // The substation creator returns null for types that have no switch in
                        // this slot.
                        _srpComponent = createCbOrFuseComponentForSubstation(circuitType, 2);
                        // A null part would be stored in the dictionary and later dereferenced, so
                        // an explicit NoSwitch placeholder keeps the slot filled and the key order
                        // intact.
                        if (_srpComponent == null)
                        {
                            _srpComponent = simpleComponents[ComponentType.NoSwitch].Clone() as SRPComponent;
                        }
                        // Keys 4 and 6 always receive a part, either a real switch or NoSwitch.
                        _srpComponents.Add(4, _srpComponent);

                        _srpComponent = createCepOrCableComponent(circuitType, 2);
                        // Set explicitly rather than relying on whatever rigidity the cloned
                        // prototype carries.
                        _srpComponent.IsRigid = false;
                        _srpComponents.Add(5, _srpComponent);

                        _srpComponent = createCbOrFuseComponentForSubstation(circuitType, 3);
                        if (_srpComponent == null)
                        {
                            _srpComponent = simpleComponents[ComponentType.NoSwitch].Clone() as SRPComponent;
                        }
                        _srpComponents.Add(6, _srpComponent);


                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;
                    case ComplexeComponentType.TransformerStarterRackSubstation://B179
                    case ComplexeComponentType.TransformerBasicRackSubstation://B180
                    case ComplexeComponentType.DBTStarterRackLoad://B181
                    case ComplexeComponentType.DBTBasicRackLoad://B182
                    case ComplexeComponentType.GeneratorSetStarterRackSubstation://B183
                    case ComplexeComponentType.GeneratorSetBasicRackSubstation://B184
                    case ComplexeComponentType.CapacitorBankStarterRackSubstation://B185
                    case ComplexeComponentType.CapacitorBankBasicRackSubstation://B186

                        // Rack variant of the substation layout. It ends in a Source at key 6
                        // instead of a second switch.
                        _srpComponent = simpleComponents[ComponentType.FakeSource].Clone() as SRPComponent;
                        _srpComponents.Add(0, _srpComponent);

                        _srpComponent = simpleComponents[ComponentType.Transformer].Clone() as SRPComponent;
                        _srpComponents.Add(1, _srpComponent);

                        _srpComponent = simpleComponents[ComponentType.FakeEndingClosed].Clone() as SRPComponent;
                        _srpComponents.Add(2, _srpComponent);

                        _srpComponent = createCepOrCableComponent(circuitType, 1);
                        _srpComponent.IsRigid = true;
                        _srpComponents.Add(3, _srpComponent);

                        _srpComponent = createCbOrFuseComponentForSubstation(circuitType, 2);
                        if (_srpComponent == null)
                        {
                            _srpComponent = simpleComponents[ComponentType.NoSwitch].Clone() as SRPComponent;
                        }
                        _srpComponents.Add(4, _srpComponent);

                        _srpComponent = createCepOrCableComponent(circuitType, 2);
                        _srpComponent.IsRigid = false;
                        _srpComponents.Add(5, _srpComponent);

                        // No null check is needed here, because a Source is always a plain
                        // prototype clone.
                        _srpComponent = simpleComponents[ComponentType.Source].Clone() as SRPComponent;
                        _srpComponents.Add(6, _srpComponent);


                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;
                    case ComplexeComponentType.ACMotorStarterRackSubstation://B191
                    case ComplexeComponentType.ACMotorBasicRackSubstation://B192
                    case ComplexeComponentType.DCMotorStarterRackSubstation://B193
                    case ComplexeComponentType.DCMotorBasicRackSubstation://B194
                    case ComplexeComponentType.InductionHeatingStarterRackSubstation://B195
                    case ComplexeComponentType.InductionHeatingBasicRackSubstation://B196
                    case ComplexeComponentType.RectifierChargerStarterRackSubstation://B197
                    case ComplexeComponentType.RectifierChargerBasicRackSubstation://B198
                    case ComplexeComponentType.DirectCurrentRectifierStarterRackSubstation://B199
                    case ComplexeComponentType.DirectCurrentRectifierBasicRackSubstation://B200
                    case ComplexeComponentType.FilterVibratorStarterRackSubstation://B201
                    case ComplexeComponentType.FilterVibratorBasicRackSubstation://B202
                    case ComplexeComponentType.LoadLCAStarterRackSubstation://B203
                    case ComplexeComponentType.LoadLCABasicRackSubstation://B204
                    case ComplexeComponentType.DistributionPanelStarterRackSubstation://B205
                    case ComplexeComponentType.DistributionPanelBasicRackSubstation://B206

                        // Same order as the substation cases but with the two fake sources. Here
                        // the indices are offset: cables use 2 and 3, and switches use 1 and 2.
                        // Keep each index paired with its own slot when editing.
                        _srpComponent = simpleComponents[ComponentType.FakeSource].Clone() as SRPComponent;
                        _srpComponents.Add(0, _srpComponent);

                        _srpComponent = simpleComponents[ComponentType.FakeCurrentSource].Clone() as SRPComponent;
                        _srpComponents.Add(1, _srpComponent);

                        _srpComponent = simpleComponents[ComponentType.FakeVoltageSource].Clone() as SRPComponent;
                        _srpComponents.Add(2, _srpComponent);

                        _srpComponent = simpleComponents[ComponentType.FakeEndingClosed].Clone() as SRPComponent;
                        _srpComponents.Add(3, _srpComponent);

                        _srpComponent = createCepOrCableComponent(circuitType, 2);
                        _srpComponent.IsRigid = true;
                        _srpComponents.Add(4, _srpComponent);

                        // Switch index 1 follows cable index 2 here, which is the reverse of the
                        // substation case above. Do not align the two cases without checking what
                        // each index produces.
                        _srpComponent = createCbOrFuseComponentForSubstation(circuitType, 1);
                        if (_srpComponent == null)
                        {
                            _srpComponent = simpleComponents[ComponentType.NoSwitch].Clone() as SRPComponent;
                        }
                        _srpComponents.Add(5, _srpComponent);

                        _srpComponent = createCepOrCableComponent(circuitType, 3);
                        _srpComponent.IsRigid = false;
                        _srpComponents.Add(6, _srpComponent);

                        _srpComponent = createCbOrFuseComponentForSubstation(circuitType, 2);
                        if (_srpComponent == null)
                        {
                            _srpComponent = simpleComponents[ComponentType.NoSwitch].Clone() as SRPComponent;
                        }
                        _srpComponents.Add(7, _srpComponent);

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;
                    case ComplexeComponentType.CondenserMotorStarterRackSubstation://B207
                    case ComplexeComponentType.CondenserMotorBasicRackSubstation://B208
                    case ComplexeComponentType.InductionHeatingGeneratorStarterRackSubstation://B209
                    case ComplexeComponentType.InductionHeatingGeneratorBasicRackSubstation://B210
                    case ComplexeComponentType.RectifierTransformerStarterRackSubstation://B211
                    case ComplexeComponentType.RectifierTransformerBasicRackSubstation://B212
                    case ComplexeComponentType.DCLoadRectifierStarterRackSubstation://B213
                    case ComplexeComponentType.DCLoadRectifierBasicRackSubstation://B214

                        // Like the previous rack case, but the second switch is replaced by a
                        // Source at key 7.
                        _srpComponent = simpleComponents[ComponentType.FakeSource].Clone() as SRPComponent;
                        _srpComponents.Add(0, _srpComponent);

                        _srpComponent = simpleComponents[ComponentType.FakeCurrentSource].Clone() as SRPComponent;
                        _srpComponents.Add(1, _srpComponent);

                        _srpComponent = simpleComponents[ComponentType.FakeVoltageSource].Clone() as SRPComponent;
                        _srpComponents.Add(2, _srpComponent);

                        _srpComponent = simpleComponents[ComponentType.FakeEndingClosed].Clone() as SRPComponent;
                        _srpComponents.Add(3, _srpComponent);

                        _srpComponent = createCepOrCableComponent(circuitType, 2);
                        _srpComponent.IsRigid = true;
                        _srpComponents.Add(4, _srpComponent);

                        _srpComponent = createCbOrFuseComponentForSubstation(circuitType, 1);
                        if (_srpComponent == null)
                        {
                            _srpComponent = simpleComponents[ComponentType.NoSwitch].Clone() as SRPComponent;
                        }
                        _srpComponents.Add(5, _srpComponent);

                        _srpComponent = createCepOrCableComponent(circuitType, 3);
                        _srpComponent.IsRigid = false;
                        _srpComponents.Add(6, _srpComponent);

                        _srpComponent = simpleComponents[ComponentType.Source].Clone() as SRPComponent;
                        _srpComponents.Add(7, _srpComponent);

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;

                    case ComplexeComponentType.MainIncomer://B4
                    case ComplexeComponentType.MainIncomerWithBusBar://B5
                    case ComplexeComponentType.MainIncomerWithBusBarFromTransformer://B131
                    case ComplexeComponentType.MainIncomerWithBusBarFromRack://B133

                        // Incomer layout from top to bottom: incomer symbol, cable, then switch.
                        _srpComponent = simpleComponents[ComponentType.MainIncomer].Clone() as SRPComponent;
                        _srpComponents.Add(0, _srpComponent);
                        _srpComponents.Add(1, createCepOrCableComponent(circuitType));
                        _srpComponents.Add(2, createCbOrFuseComponent(circuitType, 1));

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;

                    case ComplexeComponentType.MainIncomerFromTransformer://B6
                    case ComplexeComponentType.MainIncomerFromRack://B7
                    case ComplexeComponentType.MainIncomerWithBusBarFromVSDTransformerStarter://B110
                    case ComplexeComponentType.MainIncomerWithBusBarFromVSDTransformerBasic://B111
                        _srpComponent = simpleComponents[ComponentType.IncomerFromTransformer].Clone() as SRPComponent;
                        _srpComponents.Add(0, _srpComponent);
                        _srpComponents.Add(1, createCepOrCableComponent(circuitType));
                        _srpComponents.Add(2, createCbOrFuseComponent(circuitType, 1));

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;
                    case ComplexeComponentType.ResizeableLink://B8
                        // Resizeable circuits hold exactly one part at key 0.
                        _srpComponent = simpleComponents[ComponentType.FreeLink].Clone() as SRPComponent;
                        _srpComponents.Add(0, _srpComponent);

                        // The trailing bool differs between the link (true) and the busbars
                        // (false). Keep each type's value when copying a case.
                        srpCircuit = new SRPResizeableCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, true);
                        // Width changes must be enabled on both the inner part and the wrapping
                        // circuit; enabling only one of them leaves the symbol unable to stretch.
                        // This is set after construction so that it overrides whatever the
                        // constructor set.
                        _srpComponent.EditStyle.AllowChangeWidth = true;
                        srpCircuit.EditStyle.AllowChangeWidth = true;
                        // Resizeable symbols are marked as not disconnectable.
                        srpCircuit.IsDisconnectable = false;
                        break;

                    case ComplexeComponentType.ResizeableBusbar://B9
                        _srpComponent = simpleComponents[ComponentType.FreeBusBar].Clone() as SRPComponent;
                        _srpComponents.Add(0, _srpComponent);

                        srpCircuit = new SRPResizeableCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, false);
                        _srpComponent.EditStyle.AllowChangeWidth = true;
                        srpCircuit.EditStyle.AllowChangeWidth = true;
                        srpCircuit.IsDisconnectable = false;
                        break;

                    case ComplexeComponentType.SwitchBusbar://B40
                        _srpComponent = simpleComponents[ComponentType.SwitchBusBar].Clone() as SRPComponent;
                        _srpComponents.Add(0, _srpComponent);

                        srpCircuit = new SRPResizeableCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, false);
                        _srpComponent.EditStyle.AllowChangeWidth = true;
                        srpCircuit.EditStyle.AllowChangeWidth = true;
                        srpCircuit.IsDisconnectable = false;
                        break;

                    case ComplexeComponentType.RisingMainsIncomer://B37
                        _srpComponent = simpleComponents[ComponentType.RisingMains].Clone() as SRPComponent;
                        _srpComponents.Add(0, _srpComponent);

                        srpCircuit = new SRPResizeableCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, false);
                        _srpComponent.EditStyle.AllowChangeWidth = true;
                        srpCircuit.EditStyle.AllowChangeWidth = true;
                        srpCircuit.IsDisconnectable = false;
                        break;

                    case ComplexeComponentType.ShortCircuitRisingMainsIncomer://B34
                    case ComplexeComponentType.ShortCircuitMainIncomer://B33
                    case ComplexeComponentType.MainIncomerFromVSDTransformerStarter://B39
                    case ComplexeComponentType.MainIncomerFromVSDTransformerBasic://B38

                        // Reversed order: the switch comes first at key 0 and the Source at the
                        // bottom.
                        _srpComponents.Add(0, createCbOrFuseComponent(circuitType, 1));
                        _srpComponents.Add(1, createCepOrCableComponent(circuitType));
                        _srpComponent = simpleComponents[ComponentType.Source].Clone() as SRPComponent;
                        _srpComponents.Add(2, _srpComponent);

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        // Set after construction, so it overrides any rigidity the constructor
                        // applied to this circuit.
                        srpCircuit.IsRigid = false;
                        break;

                    case ComplexeComponentType.DistributionPanelSwitchBusbarTransformer://B13
                    case ComplexeComponentType.DistributionPanelSwitchBusbarRack://B14
                    case ComplexeComponentType.DistributionPanelFromTransformer://B101
                    case ComplexeComponentType.DistributionPanelFromRack://B102
                        _srpComponents.Add(0, createCbOrFuseComponent(circuitType, 1));
                        _srpComponents.Add(1, createCepOrCableComponent(circuitType));
                        _srpComponent = simpleComponents[ComponentType.RectifierDiode].Clone() as SRPComponent;
                        _srpComponents.Add(2, _srpComponent);

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;

                    case ComplexeComponentType.TransformerSecondary://B15
                    case ComplexeComponentType.TransformerSecondaryPrimaryAndSecondary://B16
                    case ComplexeComponentType.TransformerSecondaryFromRack://B112
                    case ComplexeComponentType.TransformerSecondaryPrimaryAndSecondaryFromRack://B113
                        _srpComponents.Add(0, createCbOrFuseComponent(circuitType, 1));
                        _srpComponents.Add(1, createCepOrCableComponent(circuitType));
                        _srpComponent = simpleComponents[ComponentType.TransformerSecondary].Clone() as SRPComponent;
                        _srpComponents.Add(2, _srpComponent);

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;

                    case ComplexeComponentType.TransformerPrimary://B17
                    case ComplexeComponentType.TransformerPrimaryPrimaryAndSecondary://B18
                    case ComplexeComponentType.TransformerPrimaryFromRack://B118
                    case ComplexeComponentType.TransformerPrimaryPrimaryAndSecondaryFromRack://B119
                        _srpComponents.Add(0, createCbOrFuseComponent(circuitType, 1));
                        _srpComponents.Add(1, createCepOrCableComponent(circuitType));
                        _srpComponent = simpleComponents[ComponentType.TransformerPrimary].Clone() as SRPComponent;
                        _srpComponents.Add(2, _srpComponent);

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;

                    case ComplexeComponentType.TransformerFromRackStarter://B19
                    case ComplexeComponentType.TransformerFromRackBasic://B20
                    case ComplexeComponentType.TransformerToRackStarter://B125
                    case ComplexeComponentType.TransformerToRackBasic://B126
                        _srpComponents.Add(0, createCbOrFuseComponent(circuitType, 1));
                        _srpComponents.Add(1, createCepOrCableComponent(circuitType));
                        _srpComponent = simpleComponents[ComponentType.Load].Clone() as SRPComponent;
                        _srpComponents.Add(2, _srpComponent);

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;

                    case ComplexeComponentType.TransformerFromRackStarterWithFakeEnding://B21
                    case ComplexeComponentType.TransformerFromRackBasicWithFakeEnding://B22
                        _srpComponents.Add(0, createCepOrCableComponent(circuitType));
                        _srpComponent = simpleComponents[ComponentType.Load].Clone() as SRPComponent;
                        _srpComponents.Add(1, _srpComponent);

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;

                    case ComplexeComponentType.PowerFactorCorrectionCapacitorFromRackStarterCircuitBreaker://B23
                    case ComplexeComponentType.PowerFactorCorrectionCapacitorFromRackBasicCircuitBreaker://B24
                    case ComplexeComponentType.PowerFactorCorrectionCapacitorFromRackStarterCircuitBreakerWithCylinder://B25
                    case ComplexeComponentType.PowerFactorCorrectionCapacitorFromRackBasicCircuitBreakerWithCylinder://B26
                    case ComplexeComponentType.PowerFactorCorrectionCapacitorToRackStarterCircuitBreaker://B116
                    case ComplexeComponentType.PowerFactorCorrectionCapacitorToRackBasicCircuitBreaker://B117
                    case ComplexeComponentType.PowerFactorCorrectionCapacitorToRackStarterCircuitBreakerWithCylinder://B114
                    case ComplexeComponentType.PowerFactorCorrectionCapacitorToRackBasicCircuitBreakerWithCylinder://B115

                        _srpComponents.Add(0, createCbOrFuseComponent(circuitType, 1));
                        _srpComponents.Add(1, createCepOrCableComponent(circuitType));
                        // Both candidate parts are cloned up front, and the inner switch only
                        // decides their order.
                        SRPComponent compo1 = simpleComponents[ComponentType.Source].Clone() as SRPComponent;
                        SRPComponent compo2 = simpleComponents[ComponentType.TransformerPrimary].Clone() as SRPComponent;
                        // Only the with-cylinder types put TransformerPrimary above Source. Every
                        // outer case must appear in one of the inner branches; otherwise keys 2
                        // and 3 stay empty and the circuit has only two parts.
                        switch (circuitType)
                        {
                            case ComplexeComponentType.PowerFactorCorrectionCapacitorFromRackStarterCircuitBreaker://B23
                            case ComplexeComponentType.PowerFactorCorrectionCapacitorFromRackBasicCircuitBreaker://B24
                            case ComplexeComponentType.PowerFactorCorrectionCapacitorToRackStarterCircuitBreaker://B116
                            case ComplexeComponentType.PowerFactorCorrectionCapacitorToRackBasicCircuitBreaker://B117
                                _srpComponents.Add(2, compo1);
                                _srpComponents.Add(3, compo2);
                                break;
                            case ComplexeComponentType.PowerFactorCorrectionCapacitorFromRackStarterCircuitBreakerWithCylinder://B25
                            case ComplexeComponentType.PowerFactorCorrectionCapacitorFromRackBasicCircuitBreakerWithCylinder://B26
                            case ComplexeComponentType.PowerFactorCorrectionCapacitorToRackStarterCircuitBreakerWithCylinder://B114
                            case ComplexeComponentType.PowerFactorCorrectionCapacitorToRackBasicCircuitBreakerWithCylinder://B115
                                _srpComponents.Add(2, compo2);
                                _srpComponents.Add(3, compo1);
                                break;
                        }

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;

                    case ComplexeComponentType.FilterVibratorDeviceStarter://B27
                    case ComplexeComponentType.FilterVibratorDeviceBasic://B28
                    case ComplexeComponentType.ACMotorStarterLoadWithFakeEndingInverter://B128
                    case ComplexeComponentType.ACMotorBasicLoadWithFakeEndingInverter://B134
                        _srpComponents.Add(0, createCbOrFuseComponent(circuitType, 1));
                        _srpComponents.Add(1, createCepOrCableComponent(circuitType));
                        // compo1 and compo2 are declared in the case above. C# scopes them to the
                        // whole switch block, so later cases reuse them with plain assignment.
                        // Renaming or moving that declaration breaks these cases.
                        compo1 = simpleComponents[ComponentType.FakeEnding].Clone() as SRPComponent;
                        _srpComponents.Add(2, compo1);
                        // Indexes by key, not by position. Key 1 is the cable added above, and it
                        // records the fake ending's BusinessIdentifier so the ending can be found
                        // again.
                        _srpComponents[1].HasFakeEnding = true;
                        // The fake ending is cloned before it is linked, so this stores the
                        // clone's identifier and not the prototype's.
                        _srpComponents[1].FakeEndingGuid = compo1.BusinessIdentifier;

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        srpCircuit.IsRigid = false;
                        break;

                    case ComplexeComponentType.ACMotorStarterSetting://B29
                        // Two-part circuit: a non-rigid Source that owns the fake ending below it.
                        compo1 = simpleComponents[ComponentType.Source].Clone() as SRPComponent;
                        _srpComponents.Add(0, compo1);
                        compo1.IsRigid = false;
                        compo2 = simpleComponents[ComponentType.FakeEnding].Clone() as SRPComponent;
                        _srpComponents.Add(1, compo2);
                        // Both the flag and the identifier are set so the Source points at its own
                        // cloned ending.
                        compo1.HasFakeEnding = true;
                        compo1.FakeEndingGuid = compo2.BusinessIdentifier;

                        // The final bool is false here, as in the other owner-plus-fake-ending
                        // circuits (auto-transformer, UPS), whereas the stacked circuits pass
                        // true.
                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, false);
                        srpCircuit.IsRigid = false;

                        break;

                    case ComplexeComponentType.AutoTransformer://B30
                    case ComplexeComponentType.AutoTransformerWithoutSwitch://B136
                        // Same pattern as the setting case, but a switch owns the fake ending
                        // instead of a Source.
                        compo1 = createCbOrFuseComponent(circuitType, 1);
                        _srpComponents.Add(0, compo1);
                        compo1.IsRigid = false;
                        compo2 = simpleComponents[ComponentType.FakeEnding].Clone() as SRPComponent;
                        _srpComponents.Add(1, compo2);
                        compo1.HasFakeEnding = true;
                        compo1.FakeEndingGuid = compo2.BusinessIdentifier;

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, false);
                        srpCircuit.IsRigid = false;

                        break;

                    case ComplexeComponentType.DistributionCapacitorBatteryStarter://B31
                    case ComplexeComponentType.DistributionCapacitorBatteryBasic://B32
                        _srpComponents.Add(0, createCepOrCableComponent(circuitType));
                        compo1 = simpleComponents[ComponentType.TransformerSecondary].Clone() as SRPComponent;
                        _srpComponents.Add(1, compo1);

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;

                    case ComplexeComponentType.ACMotorStarter://B153
                    case ComplexeComponentType.ACMotorStarterLCA://B154
                    case ComplexeComponentType.ACMotorBasic://B155
                    case ComplexeComponentType.ACMotorBasicLCA://B156

                        // Motor-load cases use the dedicated motor-load switch creator instead of
                        // the general one.
                        _srpComponents.Add(0, createCbOrFuseComponentForMotorLoad(circuitType, 1));
                        _srpComponents.Add(1, createCepOrCableComponent(circuitType));
                        compo1 = simpleComponents[ComponentType.MotorLink].Clone() as SRPComponent;
                        _srpComponents.Add(2, compo1);

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;

                    case ComplexeComponentType.TransformerStarter://B157
                    case ComplexeComponentType.TransformerStarterLCA://B158
                    case ComplexeComponentType.TransformerBasic://B159
                    case ComplexeComponentType.TransformerBasicLCA://B160
                        _srpComponents.Add(0, createCbOrFuseComponentForMotorLoad(circuitType, 1));
                        _srpComponents.Add(1, createCepOrCableComponent(circuitType));
                        // The transformer variants stack PrimaryMotorLink above MotorLink, so they
                        // have four parts instead of three.
                        compo1 = simpleComponents[ComponentType.PrimaryMotorLink].Clone() as SRPComponent;
                        _srpComponents.Add(2, compo1);
                        compo2 = simpleComponents[ComponentType.MotorLink].Clone() as SRPComponent;
                        _srpComponents.Add(3, compo2);

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;

                    case ComplexeComponentType.CouplerAutomaticTransferSwitchWithCircuitBrakerToNormalComponent://B10
                    case ComplexeComponentType.CouplerAutomaticTransferSwitchWithCircuitBrakerToEmergencyComponent://B11
                    case ComplexeComponentType.NormalAutomaticTransferSwitchComponent://B139
                    case ComplexeComponentType.EmergencyAutomaticTransferSwitchComponent://B140
                    case ComplexeComponentType.CouplerATSToNormalComponent://B141
                    case ComplexeComponentType.CouplerATSToEmergencyComponent://B142
                    case ComplexeComponentType.NormalAutomaticTransferSwitchWithSourceSwitchComponent://B143
                    case ComplexeComponentType.EmergencyAutomaticTransferSwitchWithSourceSwitchComponent://B144
                        _srpComponents.Add(0, createCbOrFuseComponent(circuitType, 1));
                        _srpComponents.Add(1, createCepOrCableComponent(circuitType));
                        // Two switches with a cable between them. Indices 1 and 2 select the upper
                        // and lower switch.
                        _srpComponents.Add(2, createCbOrFuseComponent(circuitType, 2));

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;

                    case ComplexeComponentType.CouplerAutomaticTransferSwitchBusbar://B12
                    case ComplexeComponentType.CouplerAutomaticTransferSwitchBusbarWithISB://B127
                        _srpComponents.Add(0, createCbOrFuseComponent(circuitType, 1));
                        // The forked busbar is split into a begin part and an end part, and they
                        // must stay in this key order.
                        compo1 = simpleComponents[ComponentType.BeginforkedBusBar].Clone() as SRPComponent;
                        _srpComponents.Add(1, compo1);
                        compo2 = simpleComponents[ComponentType.EndforkedBusBar].Clone() as SRPComponent;
                        _srpComponents.Add(2, compo2);

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;

                    case ComplexeComponentType.CapacitorBranchBodyToSetting://B35
                    case ComplexeComponentType.CapacitorBranchBodyToSettingCircuitBreaker://B36
                    case ComplexeComponentType.CapacitorBranchBodyToSettingWithCylinder://B120
                    case ComplexeComponentType.CapacitorRackCircuitBreakerBody://B121
                    case ComplexeComponentType.CapacitorBranchBodyToSettingWithRack://B145
                    case ComplexeComponentType.CapacitorBranchBodyToSettingCircuitBreakerWithRack://B146
                    case ComplexeComponentType.CapacitorBranchBodyToSettingWithCylinderWithRack://B147
                    case ComplexeComponentType.CapacitorRackCircuitBreakerBodyWithRack://B148
                        _srpComponents.Add(0, createCbOrFuseComponent(circuitType, 1));
                        _srpComponents.Add(1, createCepOrCableComponent(circuitType));
                        compo1 = simpleComponents[ComponentType.TransformerPrimary].Clone() as SRPComponent;
                        _srpComponents.Add(2, compo1);
                        _srpComponents.Add(3, createCbOrFuseComponent(circuitType, 2));

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;

                    case ComplexeComponentType.AutoTransferSwitchToNormalCircuitBreaker://B149
                        // These coupler parts come from dedicated creators fed with annotation
                        // types, not from prototype clones.
                        compo1 = createLeftCouplerCircuitBreakerComponent(createSpecificAnnotationTypes(ComponentType.NoSwitch));
                        _srpComponents.Add(0, compo1);
                        compo1.IsRigid = false;
                        // The ending is created with a null argument.
                        compo2 = createCouplerFakeEndingComponent(null);
                        // Only the identifier is assigned here; HasFakeEnding is not set in this
                        // case, unlike the UPS and setting cases.
                        compo1.FakeEndingGuid = compo2.BusinessIdentifier;
                        _srpComponents.Add(1, compo2);

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, false, true);
                        srpCircuit.IsRigid = false;
                        break;

                    case ComplexeComponentType.AutoTransferSwitchToEmergencyCircuitBreaker://B151

                        // Emergency-side variant: a switch built with Source annotations in place
                        // of the NoSwitch-annotated breaker.
                        compo1 = createLeftCouplerSwitchComponent(createSpecificAnnotationTypes(ComponentType.Source));
                        compo1.IsRigid = false;
                        _srpComponents.Add(0, compo1);
                        compo2 = createCouplerFakeEndingComponent(null);
                        compo1.FakeEndingGuid = compo2.BusinessIdentifier;
                        _srpComponents.Add(1, compo2);

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, false, true);
                        srpCircuit.IsRigid = false;
                        break;

                    case ComplexeComponentType.AutoTransferSwitchGeneratorSetToCircuitBreaker://B150
                    case ComplexeComponentType.AutoTransferSwitchEmergencyToCircuitBreaker://B152
                        compo1 = createLeftCouplerCircuitBreakerComponent(createSpecificAnnotationTypes(ComponentType.NoSwitch));
                        _srpComponents.Add(0, compo1);
                        // Left and right coupler breakers with a coupler-specific cable between
                        // them. compo1 is reassigned after being added, so the first breaker is
                        // already stored in the dictionary.
                        _srpComponents.Add(1, createCepOrCableComponentForCoupler(circuitType));
                        compo1 = createRightCouplerCircuitBreakerComponent(createSpecificAnnotationTypes(ComponentType.NoSwitch));
                        _srpComponents.Add(2, compo1);

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true, true);
                        break;

                    case ComplexeComponentType.DynamicCompensatorStarter://B161
                    case ComplexeComponentType.DynamicCompensatorBasic://B162
                        _srpComponents.Add(0, createCbOrFuseComponent(circuitType, 1));
                        _srpComponents.Add(1, createCepOrCableComponent(circuitType));
                        compo1 = simpleComponents[ComponentType.CurrentTransformer].Clone() as SRPComponent;
                        _srpComponents.Add(2, compo1);

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;

                    case ComplexeComponentType.UPS://B215
                        // The UPS gets its own fake ending from a dedicated creator, linked in the
                        // same way as the other fake endings.
                        compo1 = simpleComponents[ComponentType.Ups].Clone() as SRPComponent;
                        _srpComponents.Add(0, compo1);
                        compo2 = createUpsFakeEndingComponent(null);
                        _srpComponents.Add(1, compo2);
                        compo1.HasFakeEnding = true;
                        compo1.FakeEndingGuid = compo2.BusinessIdentifier;

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, false);
                        srpCircuit.IsRigid = false;
                        break;

                    case ComplexeComponentType.ACInductionMotorStarterSubstation://B224
                    case ComplexeComponentType.DCMotorStarterSubstation://B225
                    case ComplexeComponentType.ACInductionMotorBasicSubstation://B226
                    case ComplexeComponentType.DCMotorBasicSubstation://B227
                    case ComplexeComponentType.GeneratorSetStarterSubstation://B228
                    case ComplexeComponentType.RectifierTransformerStarterSubstation://B229
                    case ComplexeComponentType.CapacitorBankStarterSubstation://B230
                    case ComplexeComponentType.LoadLCAStarterSubstation://B231
                    case ComplexeComponentType.GeneratorSetBasicSubstation://B232
                    case ComplexeComponentType.RectifierTransformerBasicSubstation://B233
                    case ComplexeComponentType.CapacitorBankBasicSubstation://B234
                    case ComplexeComponentType.LoadLCABasicSubstation://B235
                    case ComplexeComponentType.LightingStarterSubstation://B236
                    case ComplexeComponentType.LightingBasicSubstation://B237
                    case ComplexeComponentType.HeatingResistorStarterSubstation://B238
                    case ComplexeComponentType.HeatingResistorBasicSubstation://B239
                        // Incomer substation layout: the incomer symbol and the first cable and
                        // switch are rigid, while the second cable and switch keep their prototype
                        // rigidity.
                        _srpComponent = simpleComponents[ComponentType.MainIncomer].Clone() as SRPComponent;
                        _srpComponents.Add(0, _srpComponent);

                        _srpComponent = createCepOrCableComponent(circuitType, 1);
                        _srpComponent.IsRigid = true;
                        _srpComponents.Add(1, _srpComponent);

                        _srpComponent = createCbOrFuseComponent(circuitType, 1);
                        _srpComponent.IsRigid = true;
                        _srpComponents.Add(2, _srpComponent);

                        _srpComponents.Add(3, createCepOrCableComponent(circuitType, 2));
                        _srpComponents.Add(4, createCbOrFuseComponent(circuitType, 2));

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        srpCircuit.IsRigid = false;
                        break;
                    case ComplexeComponentType.FilterVibratorTesterWithRackSubstation://B240
                    case ComplexeComponentType.InductionHeatingTesterWithRackSubstation://B241
                    case ComplexeComponentType.RectifierChargerTesterWithRackSubstation://B242
                    case ComplexeComponentType.DCLoadRectifierTesterWithRackSubstation://B243
                    case ComplexeComponentType.FilterVibratorTesterWithoutRackSubstation://B244
                    case ComplexeComponentType.InductionHeatingTesterWithoutRackSubstation://B245
                    case ComplexeComponentType.RectifierChargerTesterWithoutRackSubstation://B246
                    case ComplexeComponentType.DCLoadRectifierTesterWithoutRackSubstation://B247

                        // Tester variant of the layout above. It ends with a Source at key 4
                        // instead of a second switch.
                        _srpComponent = simpleComponents[ComponentType.MainIncomer].Clone() as SRPComponent;
                        _srpComponents.Add(0, _srpComponent);

                        _srpComponent = createCepOrCableComponent(circuitType, 1);
                        _srpComponent.IsRigid = true;
                        _srpComponents.Add(1, _srpComponent);

                        _srpComponent = createCbOrFuseComponent(circuitType, 1);
                        _srpComponent.IsRigid = true;
                        _srpComponents.Add(2, _srpComponent);

                        _srpComponents.Add(3, createCepOrCableComponent(circuitType, 2));

                        _srpComponent = simpleComponents[ComponentType.Source].Clone() as SRPComponent;
                        _srpComponents.Add(4, _srpComponent);

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        srpCircuit.IsRigid = false;
                        break;

                    case ComplexeComponentType.DistributionCapacitorBatteryStarterWithFakeEnding://B216
                    case ComplexeComponentType.DistributionCapacitorBatteryBasicWithFakeEnding://B217
                    case ComplexeComponentType.CapacitorIncomerBody://B218
                    case ComplexeComponentType.CapacitorRackIncomerBody://B219
                    case ComplexeComponentType.CapacitorIncomerWithFuseBody://B220
                    case ComplexeComponentType.CapacitorIncomerWithFuseRackBody://B221
                    case ComplexeComponentType.DistributionCapacitorBatteryStarterWithFakeEndingWithFuse://B222
                    case ComplexeComponentType.DistributionCapacitorBatteryBasicWithFakeEndingWithFuse://B223
                        // The cable here sits below the two switches at key 3, and it is that
                        // cable that owns the fake ending added at key 4.
                        _srpComponents.Add(0, createCbOrFuseComponent(circuitType, 1));
                        _srpComponents.Add(1, simpleComponents[ComponentType.TransformerPrimary].Clone() as SRPComponent);
                        _srpComponents.Add(2, createCbOrFuseComponent(circuitType, 2));
                        _srpComponents.Add(3, createCepOrCableComponent(circuitType));

                        _srpComponent = simpleComponents[ComponentType.FakeEnding].Clone() as SRPComponent;
                        _srpComponents.Add(4, _srpComponent);
                        // Key 3 is the cable. If the parts are reordered, this key must follow the
                        // cable, or the link will land on a switch.
                        _srpComponents[3].HasFakeEnding = true;
                        _srpComponents[3].FakeEndingGuid = _srpComponent.BusinessIdentifier;

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        srpCircuit.IsRigid = false;
                        break;
                    // Unknown types yield no circuit, and callers must handle null.
                    default:
                        return null;
                }
            }
            return srpCircuit;
        }
    }
}
#endregion
