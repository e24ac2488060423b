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
                    case ComplexeComponentType.MTSourceCBMvlvTransformerCableCBSourceBlockType://B2
                    case ComplexeComponentType.MTSourceCBMvlvTransformerBtsCBSourceBlockType://B3
                    case ComplexeComponentType.MTSourceCBMvlvTransformerCableFuseSourceBlockType://B105
                    case ComplexeComponentType.MTSourceCBMvlvTransformerBtsFuseSourceBlockType://B122

                        // Each part is a Clone of a shared prototype, so editing one circuit's
                        // parts never touches the prototypes or other circuits. Adding a prototype
                        // itself instead of a clone would tie every circuit to that one instance.
                        _srpComponent = simpleComponents[ComponentType.HVNetworkFeeder].Clone() as SRPComponent;
                        _srpComponents.Add(0, _srpComponent);

                        _srpComponent = simpleComponents[ComponentType.MVSwitchgear].Clone() as SRPComponent;
                        _srpComponents.Add(1, _srpComponent);

                        _srpComponent = simpleComponents[ComponentType.PowerTransformer].Clone() as SRPComponent;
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
                    case ComplexeComponentType.MTSourceMVProtectionMVCableMvlvTransformerCableCBSourceBlockType://B187
                    case ComplexeComponentType.MTSourceMVProtectionMVCableMvlvTransformerBtsCBSourceBlockType://B188
                    case ComplexeComponentType.MTSourceMVProtectionMVCableMvlvTransformerCableFuseSourceBlockType://B189
                    case ComplexeComponentType.MTSourceMVProtectionMVCableMvlvTransformerBtsFuseSourceBlockType://B190

                        // Same layout as the MV source cases above, except that the MV switchgear is
                        // replaced by an MV protection and an MV cable. This shifts every
                        // later key up by one.
                        _srpComponent = simpleComponents[ComponentType.HVNetworkFeeder].Clone() as SRPComponent;
                        _srpComponents.Add(0, _srpComponent);

                        _srpComponent = simpleComponents[ComponentType.MVProtection].Clone() as SRPComponent;
                        _srpComponents.Add(1, _srpComponent);

                        _srpComponent = simpleComponents[ComponentType.MVCable].Clone() as SRPComponent;
                        _srpComponents.Add(2, _srpComponent);

                        _srpComponent = simpleComponents[ComponentType.PowerTransformer].Clone() as SRPComponent;
                        _srpComponents.Add(3, _srpComponent);

                        _srpComponent = createCepOrCableComponent(circuitType);
                        _srpComponents.Add(4, _srpComponent);

                        _srpComponent = createCbOrFuseComponent(circuitType, 2);
                        _srpComponents.Add(5, _srpComponent);

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;

                    case ComplexeComponentType.MTSourceCBMvlvTransformerBtsCBBtsCBSubstationBlockType://B163
                    case ComplexeComponentType.MTSourceCBMvlvTransformerBtsCBBtsFuseSubstationBlockType://B164
                    case ComplexeComponentType.MTSourceCBMvlvTransformerBtsCBCableCBSubstationBlockType://B165
                    case ComplexeComponentType.MTSourceCBMvlvTransformerBtsCBCableFuseSubstationBlockType://B166
                    case ComplexeComponentType.MTSourceCBMvlvTransformerBtsFuseBtsCBSubstationBlockType://B167
                    case ComplexeComponentType.MTSourceCBMvlvTransformerBtsFuseBtsFuseSubstationBlockType://B168
                    case ComplexeComponentType.MTSourceCBMvlvTransformerBtsFuseCableCBSubstationBlockType://B169
                    case ComplexeComponentType.MTSourceCBMvlvTransformerBtsFuseCableFuseSubstationBlockType://B170
                    case ComplexeComponentType.MTSourceCBMvlvTransformerCableCBBtsCBSubstationBlockType://B171
                    case ComplexeComponentType.MTSourceCBMvlvTransformerCableCBBtsFuseSubstationBlockType://B172
                    case ComplexeComponentType.MTSourceCBMvlvTransformerCableCBCableCBSubstationBlockType://B173
                    case ComplexeComponentType.MTSourceCBMvlvTransformerCableCBCableFuseSubstationBlockType://B174
                    case ComplexeComponentType.MTSourceCBMvlvTransformerCableFuseBtsCBSubstationBlockType://B175
                    case ComplexeComponentType.MTSourceCBMvlvTransformerCableFuseBtsFuseSubstationBlockType://B176
                    case ComplexeComponentType.MTSourceCBMvlvTransformerCableFuseCableCBSubstationBlockType://B177
                    case ComplexeComponentType.MTSourceCBMvlvTransformerCableFuseCableFuseSubstationBlockType://B178

                        // Substation layout: a rigid upstream cable and switch, then a non-rigid
                        // downstream cable and switch. The part indices 1, 2 and 3 passed to the
                        // creators pick which cable or switch each slot gets.
                        _srpComponent = simpleComponents[ComponentType.HVNetworkFeeder].Clone() as SRPComponent;
                        _srpComponents.Add(0, _srpComponent);

                        _srpComponent = simpleComponents[ComponentType.MVSwitchgear].Clone() as SRPComponent;
                        _srpComponents.Add(1, _srpComponent);

                        _srpComponent = simpleComponents[ComponentType.PowerTransformer].Clone() as SRPComponent;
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
                        // an explicit CircuitBreaker placeholder keeps the slot filled and the key order
                        // intact.
                        if (_srpComponent == null)
                        {
                            _srpComponent = simpleComponents[ComponentType.CircuitBreaker].Clone() as SRPComponent;
                        }
                        // Keys 4 and 6 always receive a part, either a real switch or CircuitBreaker.
                        _srpComponents.Add(4, _srpComponent);

                        _srpComponent = createCepOrCableComponent(circuitType, 2);
                        // Set explicitly rather than relying on whatever rigidity the cloned
                        // prototype carries.
                        _srpComponent.IsRigid = false;
                        _srpComponents.Add(5, _srpComponent);

                        _srpComponent = createCbOrFuseComponentForSubstation(circuitType, 3);
                        if (_srpComponent == null)
                        {
                            _srpComponent = simpleComponents[ComponentType.CircuitBreaker].Clone() as SRPComponent;
                        }
                        _srpComponents.Add(6, _srpComponent);


                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;
                    case ComplexeComponentType.MTSourceCBMvlvTransformerBtsCBBtsSwitchSubstationBlockType://B179
                    case ComplexeComponentType.MTSourceCBMvlvTransformerBtsCBCableSwitchSubstationBlockType://B180
                    case ComplexeComponentType.MTSourceCBMvlvTransformerBtsFuseBtsSwitchSubstationBlockType://B181
                    case ComplexeComponentType.MTSourceCBMvlvTransformerBtsFuseCableSwitchSubstationBlockType://B182
                    case ComplexeComponentType.MTSourceCBMvlvTransformerCableCBBtsSwitchSubstationBlockType://B183
                    case ComplexeComponentType.MTSourceCBMvlvTransformerCableCBCableSwitchSubstationBlockType://B184
                    case ComplexeComponentType.MTSourceCBMvlvTransformerCableFuseBtsSwitchSubstationBlockType://B185
                    case ComplexeComponentType.MTSourceCBMvlvTransformerCableFuseCableSwitchSubstationBlockType://B186

                        // Rack variant of the substation layout. It ends in a Switch at key 6
                        // instead of a second switch.
                        _srpComponent = simpleComponents[ComponentType.HVNetworkFeeder].Clone() as SRPComponent;
                        _srpComponents.Add(0, _srpComponent);

                        _srpComponent = simpleComponents[ComponentType.MVSwitchgear].Clone() as SRPComponent;
                        _srpComponents.Add(1, _srpComponent);

                        _srpComponent = simpleComponents[ComponentType.PowerTransformer].Clone() as SRPComponent;
                        _srpComponents.Add(2, _srpComponent);

                        _srpComponent = createCepOrCableComponent(circuitType, 1);
                        _srpComponent.IsRigid = true;
                        _srpComponents.Add(3, _srpComponent);

                        _srpComponent = createCbOrFuseComponentForSubstation(circuitType, 2);
                        if (_srpComponent == null)
                        {
                            _srpComponent = simpleComponents[ComponentType.CircuitBreaker].Clone() as SRPComponent;
                        }
                        _srpComponents.Add(4, _srpComponent);

                        _srpComponent = createCepOrCableComponent(circuitType, 2);
                        _srpComponent.IsRigid = false;
                        _srpComponents.Add(5, _srpComponent);

                        // No null check is needed here, because a Switch is always a plain
                        // prototype clone.
                        _srpComponent = simpleComponents[ComponentType.Switch].Clone() as SRPComponent;
                        _srpComponents.Add(6, _srpComponent);


                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;
                    case ComplexeComponentType.MTSourceMVProtectionMVCableMvlvTransformerBtsCBBtsCBSubstationBlockType://B191
                    case ComplexeComponentType.MTSourceMVProtectionMVCableMvlvTransformerBtsCBBtsFuseSubstationBlockType://B192
                    case ComplexeComponentType.MTSourceMVProtectionMVCableMvlvTransformerBtsCBCableCBSubstationBlockType://B193
                    case ComplexeComponentType.MTSourceMVProtectionMVCableMvlvTransformerBtsCBCableFuseSubstationBlockType://B194
                    case ComplexeComponentType.MTSourceMVProtectionMVCableMvlvTransformerBtsFuseBtsCBSubstationBlockType://B195
                    case ComplexeComponentType.MTSourceMVProtectionMVCableMvlvTransformerBtsFuseBtsFuseSubstationBlockType://B196
                    case ComplexeComponentType.MTSourceMVProtectionMVCableMvlvTransformerBtsFuseCableCBSubstationBlockType://B197
                    case ComplexeComponentType.MTSourceMVProtectionMVCableMvlvTransformerBtsFuseCableFuseSubstationBlockType://B198
                    case ComplexeComponentType.MTSourceMVProtectionMVCableMvlvTransformerCableCBBtsCBSubstationBlockType://B199
                    case ComplexeComponentType.MTSourceMVProtectionMVCableMvlvTransformerCableCBBtsFuseSubstationBlockType://B200
                    case ComplexeComponentType.MTSourceMVProtectionMVCableMvlvTransformerCableCBCableCBSubstationBlockType://B201
                    case ComplexeComponentType.MTSourceMVProtectionMVCableMvlvTransformerCableCBCableFuseSubstationBlockType://B202
                    case ComplexeComponentType.MTSourceMVProtectionMVCableMvlvTransformerCableFuseBtsCBSubstationBlockType://B203
                    case ComplexeComponentType.MTSourceMVProtectionMVCableMvlvTransformerCableFuseBtsFuseSubstationBlockType://B204
                    case ComplexeComponentType.MTSourceMVProtectionMVCableMvlvTransformerCableFuseCableCBSubstationBlockType://B205
                    case ComplexeComponentType.MTSourceMVProtectionMVCableMvlvTransformerCableFuseCableFuseSubstationBlockType://B206

                        // Same order as the substation cases but with the MV protection and MV cable. Here
                        // the indices are offset: cables use 2 and 3, and switches use 1 and 2.
                        // Keep each index paired with its own slot when editing.
                        _srpComponent = simpleComponents[ComponentType.HVNetworkFeeder].Clone() as SRPComponent;
                        _srpComponents.Add(0, _srpComponent);

                        _srpComponent = simpleComponents[ComponentType.MVProtection].Clone() as SRPComponent;
                        _srpComponents.Add(1, _srpComponent);

                        _srpComponent = simpleComponents[ComponentType.MVCable].Clone() as SRPComponent;
                        _srpComponents.Add(2, _srpComponent);

                        _srpComponent = simpleComponents[ComponentType.PowerTransformer].Clone() as SRPComponent;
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
                            _srpComponent = simpleComponents[ComponentType.CircuitBreaker].Clone() as SRPComponent;
                        }
                        _srpComponents.Add(5, _srpComponent);

                        _srpComponent = createCepOrCableComponent(circuitType, 3);
                        _srpComponent.IsRigid = false;
                        _srpComponents.Add(6, _srpComponent);

                        _srpComponent = createCbOrFuseComponentForSubstation(circuitType, 2);
                        if (_srpComponent == null)
                        {
                            _srpComponent = simpleComponents[ComponentType.CircuitBreaker].Clone() as SRPComponent;
                        }
                        _srpComponents.Add(7, _srpComponent);

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;
                    case ComplexeComponentType.MTSourceMVProtectionMVCableMvlvTransformerBtsCBBtsSwitchSubstationBlockType://B207
                    case ComplexeComponentType.MTSourceMVProtectionMVCableMvlvTransformerBtsCBCableSwitchSubstationBlockType://B208
                    case ComplexeComponentType.MTSourceMVProtectionMVCableMvlvTransformerBtsFuseBtsSwitchSubstationBlockType://B209
                    case ComplexeComponentType.MTSourceMVProtectionMVCableMvlvTransformerBtsFuseCableSwitchSubstationBlockType://B210
                    case ComplexeComponentType.MTSourceMVProtectionMVCableMvlvTransformerCableCBBtsSwitchSubstationBlockType://B211
                    case ComplexeComponentType.MTSourceMVProtectionMVCableMvlvTransformerCableCBCableSwitchSubstationBlockType://B212
                    case ComplexeComponentType.MTSourceMVProtectionMVCableMvlvTransformerCableFuseBtsSwitchSubstationBlockType://B213
                    case ComplexeComponentType.MTSourceMVProtectionMVCableMvlvTransformerCableFuseCableSwitchSubstationBlockType://B214

                        // Like the previous rack case, but the second switch is replaced by a
                        // Switch at key 7.
                        _srpComponent = simpleComponents[ComponentType.HVNetworkFeeder].Clone() as SRPComponent;
                        _srpComponents.Add(0, _srpComponent);

                        _srpComponent = simpleComponents[ComponentType.MVProtection].Clone() as SRPComponent;
                        _srpComponents.Add(1, _srpComponent);

                        _srpComponent = simpleComponents[ComponentType.MVCable].Clone() as SRPComponent;
                        _srpComponents.Add(2, _srpComponent);

                        _srpComponent = simpleComponents[ComponentType.PowerTransformer].Clone() as SRPComponent;
                        _srpComponents.Add(3, _srpComponent);

                        _srpComponent = createCepOrCableComponent(circuitType, 2);
                        _srpComponent.IsRigid = true;
                        _srpComponents.Add(4, _srpComponent);

                        _srpComponent = createCbOrFuseComponentForSubstation(circuitType, 1);
                        if (_srpComponent == null)
                        {
                            _srpComponent = simpleComponents[ComponentType.CircuitBreaker].Clone() as SRPComponent;
                        }
                        _srpComponents.Add(5, _srpComponent);

                        _srpComponent = createCepOrCableComponent(circuitType, 3);
                        _srpComponent.IsRigid = false;
                        _srpComponents.Add(6, _srpComponent);

                        _srpComponent = simpleComponents[ComponentType.Switch].Clone() as SRPComponent;
                        _srpComponents.Add(7, _srpComponent);

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;

                    case ComplexeComponentType.BTSourceCableCBSourceBlockType://B4
                    case ComplexeComponentType.BTSourceBtsCBSourceBlockType://B5
                    case ComplexeComponentType.BTSourceBtsFuseSourceBlockType://B131
                    case ComplexeComponentType.BTSourceCableFuseSourceBlockType://B133

                        // Incomer layout from top to bottom: incomer symbol, cable, then switch.
                        _srpComponent = simpleComponents[ComponentType.LVNetworkFeeder].Clone() as SRPComponent;
                        _srpComponents.Add(0, _srpComponent);
                        _srpComponents.Add(1, createCepOrCableComponent(circuitType));
                        _srpComponents.Add(2, createCbOrFuseComponent(circuitType, 1));

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;

                    case ComplexeComponentType.SynchronousGeneratorCableCBSourceBlockType://B6
                    case ComplexeComponentType.SynchronousGeneratorBtsCBSourceBlockType://B7
                    case ComplexeComponentType.SynchronousGeneratorCableFuseSourceBlockType://B110
                    case ComplexeComponentType.SynchronousGeneratorBtsFuseSourceBlockType://B111
                        _srpComponent = simpleComponents[ComponentType.SynchronousGenerator].Clone() as SRPComponent;
                        _srpComponents.Add(0, _srpComponent);
                        _srpComponents.Add(1, createCepOrCableComponent(circuitType));
                        _srpComponents.Add(2, createCbOrFuseComponent(circuitType, 1));

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;
                    case ComplexeComponentType.BusbarDistributionBlockType://B8
                        // Resizeable circuits hold exactly one part at key 0.
                        _srpComponent = simpleComponents[ComponentType.Busbar].Clone() as SRPComponent;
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

                    case ComplexeComponentType.DistributionBTSDistributionBlockType://B9
                        _srpComponent = simpleComponents[ComponentType.BtsDistribution].Clone() as SRPComponent;
                        _srpComponents.Add(0, _srpComponent);

                        srpCircuit = new SRPResizeableCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, false);
                        _srpComponent.EditStyle.AllowChangeWidth = true;
                        srpCircuit.EditStyle.AllowChangeWidth = true;
                        srpCircuit.IsDisconnectable = false;
                        break;

                    case ComplexeComponentType.LightingBTSDistributionBlockType://B40
                        _srpComponent = simpleComponents[ComponentType.BtsLighting].Clone() as SRPComponent;
                        _srpComponents.Add(0, _srpComponent);

                        srpCircuit = new SRPResizeableCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, false);
                        _srpComponent.EditStyle.AllowChangeWidth = true;
                        srpCircuit.EditStyle.AllowChangeWidth = true;
                        srpCircuit.IsDisconnectable = false;
                        break;

                    case ComplexeComponentType.RisingBTSDistributionBlockType://B37
                        _srpComponent = simpleComponents[ComponentType.RisingBtsDistribution].Clone() as SRPComponent;
                        _srpComponents.Add(0, _srpComponent);

                        srpCircuit = new SRPResizeableCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, false);
                        _srpComponent.EditStyle.AllowChangeWidth = true;
                        srpCircuit.EditStyle.AllowChangeWidth = true;
                        srpCircuit.IsDisconnectable = false;
                        break;

                    case ComplexeComponentType.CBBtsSwitchInterconnexionBlockType://B34
                    case ComplexeComponentType.CBCableSwitchInterconnexionBlockType://B33
                    case ComplexeComponentType.FuseBtsSwitchInterconnexionBlockType://B39
                    case ComplexeComponentType.FuseCableSwitchInterconnexionBlockType://B38

                        // Reversed order: the switch comes first at key 0 and the Switch at the
                        // bottom.
                        _srpComponents.Add(0, createCbOrFuseComponent(circuitType, 1));
                        _srpComponents.Add(1, createCepOrCableComponent(circuitType));
                        _srpComponent = simpleComponents[ComponentType.Switch].Clone() as SRPComponent;
                        _srpComponents.Add(2, _srpComponent);

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        // Set after construction, so it overrides any rigidity the constructor
                        // applied to this circuit.
                        srpCircuit.IsRigid = false;
                        break;

                    case ComplexeComponentType.CBCablePassiveLoadBlockType://B13
                    case ComplexeComponentType.CBBtsPassiveLoadBlockType://B14
                    case ComplexeComponentType.FuseCablePassiveLoadBlockType://B101
                    case ComplexeComponentType.FuseBtsPassiveLoadBlockType://B102
                        _srpComponents.Add(0, createCbOrFuseComponent(circuitType, 1));
                        _srpComponents.Add(1, createCepOrCableComponent(circuitType));
                        _srpComponent = simpleComponents[ComponentType.PassiveLoad].Clone() as SRPComponent;
                        _srpComponents.Add(2, _srpComponent);

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;

                    case ComplexeComponentType.CBCableLightingLoadBlockType://B15
                    case ComplexeComponentType.CBBtsLightingLoadBlockType://B16
                    case ComplexeComponentType.FuseCableLightingLoadBlockType://B112
                    case ComplexeComponentType.FuseBtsLightingLoadBlockType://B113
                        _srpComponents.Add(0, createCbOrFuseComponent(circuitType, 1));
                        _srpComponents.Add(1, createCepOrCableComponent(circuitType));
                        _srpComponent = simpleComponents[ComponentType.Lighting].Clone() as SRPComponent;
                        _srpComponents.Add(2, _srpComponent);

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;

                    case ComplexeComponentType.CBCableLvlvTransformerInterconnexionBlockType://B17
                    case ComplexeComponentType.CBBtsLvlvTransformerInterconnexionBlockType://B18
                    case ComplexeComponentType.FuseCableLvlvTransformerInterconnexionBlockType://B118
                    case ComplexeComponentType.FuseBtsLvlvTransformerInterconnexionBlockType://B119
                        _srpComponents.Add(0, createCbOrFuseComponent(circuitType, 1));
                        _srpComponents.Add(1, createCepOrCableComponent(circuitType));
                        _srpComponent = simpleComponents[ComponentType.LVLVPowerTransformer].Clone() as SRPComponent;
                        _srpComponents.Add(2, _srpComponent);

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;

                    case ComplexeComponentType.CBCableSocketLoadBlockType://B19
                    case ComplexeComponentType.CBBtsSocketLoadBlockType://B20
                    case ComplexeComponentType.FuseCableSocketLoadBlockType://B125
                    case ComplexeComponentType.FuseBtsSocketLoadBlockType://B126
                        _srpComponents.Add(0, createCbOrFuseComponent(circuitType, 1));
                        _srpComponents.Add(1, createCepOrCableComponent(circuitType));
                        _srpComponent = simpleComponents[ComponentType.Socket].Clone() as SRPComponent;
                        _srpComponents.Add(2, _srpComponent);

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;

                    case ComplexeComponentType.CableSocketLoadBlockType://B21
                    case ComplexeComponentType.BtsSocketLoadBlockType://B22
                        _srpComponents.Add(0, createCepOrCableComponent(circuitType));
                        _srpComponent = simpleComponents[ComponentType.Socket].Clone() as SRPComponent;
                        _srpComponents.Add(1, _srpComponent);

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;

                    case ComplexeComponentType.CBCableSwitchLvlvTransformerInterconnexionBlockType://B23
                    case ComplexeComponentType.CBBtsSwitchLvlvTransformerInterconnexionBlockType://B24
                    case ComplexeComponentType.CBCableLvlvTransformerSwitchInterconnexionBlockType://B25
                    case ComplexeComponentType.CBBtsLvlvTransformerSwitchInterconnexionBlockType://B26
                    case ComplexeComponentType.FuseCableSwitchLvlvTransformerInterconnexionBlockType://B116
                    case ComplexeComponentType.FuseBtsSwitchLvlvTransformerInterconnexionBlockType://B117
                    case ComplexeComponentType.FuseCableLvlvTransformerSwitchInterconnexionBlockType://B114
                    case ComplexeComponentType.FuseBtsLvlvTransformerSwitchInterconnexionBlockType://B115

                        _srpComponents.Add(0, createCbOrFuseComponent(circuitType, 1));
                        _srpComponents.Add(1, createCepOrCableComponent(circuitType));
                        // Both candidate parts are cloned up front, and the inner switch only
                        // decides their order.
                        SRPComponent compo1 = simpleComponents[ComponentType.Switch].Clone() as SRPComponent;
                        SRPComponent compo2 = simpleComponents[ComponentType.LVLVPowerTransformer].Clone() as SRPComponent;
                        // Only the with-cylinder types put LVLVPowerTransformer above Switch. Every
                        // outer case must appear in one of the inner branches; otherwise keys 2
                        // and 3 stay empty and the circuit has only two parts.
                        switch (circuitType)
                        {
                            case ComplexeComponentType.CBCableSwitchLvlvTransformerInterconnexionBlockType://B23
                            case ComplexeComponentType.CBBtsSwitchLvlvTransformerInterconnexionBlockType://B24
                            case ComplexeComponentType.FuseCableSwitchLvlvTransformerInterconnexionBlockType://B116
                            case ComplexeComponentType.FuseBtsSwitchLvlvTransformerInterconnexionBlockType://B117
                                _srpComponents.Add(2, compo1);
                                _srpComponents.Add(3, compo2);
                                break;
                            case ComplexeComponentType.CBCableLvlvTransformerSwitchInterconnexionBlockType://B25
                            case ComplexeComponentType.CBBtsLvlvTransformerSwitchInterconnexionBlockType://B26
                            case ComplexeComponentType.FuseCableLvlvTransformerSwitchInterconnexionBlockType://B114
                            case ComplexeComponentType.FuseBtsLvlvTransformerSwitchInterconnexionBlockType://B115
                                _srpComponents.Add(2, compo2);
                                _srpComponents.Add(3, compo1);
                                break;
                        }

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;

                    case ComplexeComponentType.CBCableInterconnexionBlockType://B27
                    case ComplexeComponentType.CBBtsInterconnexionBlockType://B28
                    case ComplexeComponentType.FuseBtsInterconnexionBlockType://B128
                    case ComplexeComponentType.FuseCableInterconnexionBlockType://B134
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

                    case ComplexeComponentType.SwitchInterconnexionBlockType://B29
                        // Two-part circuit: a non-rigid Switch that owns the fake ending below it.
                        compo1 = simpleComponents[ComponentType.Switch].Clone() as SRPComponent;
                        _srpComponents.Add(0, compo1);
                        compo1.IsRigid = false;
                        compo2 = simpleComponents[ComponentType.FakeEnding].Clone() as SRPComponent;
                        _srpComponents.Add(1, compo2);
                        // Both the flag and the identifier are set so the Switch points at its own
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

                    case ComplexeComponentType.CBInterconnexionBlockType://B30
                    case ComplexeComponentType.FuseInterconnexionBlockType://B136
                        // Same pattern as the setting case, but a switch owns the fake ending
                        // instead of a Switch.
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

                    case ComplexeComponentType.CableLightingLoadBlockType://B31
                    case ComplexeComponentType.BtsLightingLoadBlockType://B32
                        _srpComponents.Add(0, createCepOrCableComponent(circuitType));
                        compo1 = simpleComponents[ComponentType.Lighting].Clone() as SRPComponent;
                        _srpComponents.Add(1, compo1);

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;

                    case ComplexeComponentType.CBCableMotorLoadBlockType://B153
                    case ComplexeComponentType.FuseCableMotorLoadBlockType://B154
                    case ComplexeComponentType.CBBtsMotorLoadBlockType://B155
                    case ComplexeComponentType.FuseBtsMotorLoadBlockType://B156

                        // Motor-load cases use the dedicated motor-load switch creator instead of
                        // the general one.
                        _srpComponents.Add(0, createCbOrFuseComponentForMotorLoad(circuitType, 1));
                        _srpComponents.Add(1, createCepOrCableComponent(circuitType));
                        compo1 = simpleComponents[ComponentType.AsynchronousMotor].Clone() as SRPComponent;
                        _srpComponents.Add(2, compo1);

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;

                    case ComplexeComponentType.CBCableVSDMotorLoadBlockType://B157
                    case ComplexeComponentType.FuseCableVSDMotorLoadBlockType://B158
                    case ComplexeComponentType.CBBtsVSDMotorLoadBlockType://B159
                    case ComplexeComponentType.FuseBtsVSDMotorLoadBlockType://B160
                        _srpComponents.Add(0, createCbOrFuseComponentForMotorLoad(circuitType, 1));
                        _srpComponents.Add(1, createCepOrCableComponent(circuitType));
                        // The transformer variants stack VariableSpeedDrive above AsynchronousMotor, so they
                        // have four parts instead of three.
                        compo1 = simpleComponents[ComponentType.VariableSpeedDrive].Clone() as SRPComponent;
                        _srpComponents.Add(2, compo1);
                        compo2 = simpleComponents[ComponentType.AsynchronousMotor].Clone() as SRPComponent;
                        _srpComponents.Add(3, compo2);

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;

                    case ComplexeComponentType.CBCableCBInterconnexionBlockType://B10
                    case ComplexeComponentType.CBBtsCBInterconnexionBlockType://B11
                    case ComplexeComponentType.FuseCableFuseInterconnexionBlockType://B139
                    case ComplexeComponentType.FuseBtsFuseInterconnexionBlockType://B140
                    case ComplexeComponentType.CBCableFuseInterconnexionBlockType://B141
                    case ComplexeComponentType.CBBtsFuseInterconnexionBlockType://B142
                    case ComplexeComponentType.FuseCableCBInterconnexionBlockType://B143
                    case ComplexeComponentType.FuseBtsCBInterconnexionBlockType://B144
                        _srpComponents.Add(0, createCbOrFuseComponent(circuitType, 1));
                        _srpComponents.Add(1, createCepOrCableComponent(circuitType));
                        // Two switches with a cable between them. Indices 1 and 2 select the upper
                        // and lower switch.
                        _srpComponents.Add(2, createCbOrFuseComponent(circuitType, 2));

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;

                    case ComplexeComponentType.CBCableBtsInterconnexionBlockType://B12
                    case ComplexeComponentType.FuseCableBtsInterconnexionBlockType://B127
                        _srpComponents.Add(0, createCbOrFuseComponent(circuitType, 1));
                        // The forked busbar is split into a begin part and an end part, and they
                        // must stay in this key order.
                        compo1 = simpleComponents[ComponentType.Cable].Clone() as SRPComponent;
                        _srpComponents.Add(1, compo1);
                        compo2 = simpleComponents[ComponentType.FakeEnding].Clone() as SRPComponent;
                        _srpComponents.Add(2, compo2);

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;

                    case ComplexeComponentType.CBCableLvlvTransformerCBInterconnexionBlockType://B35
                    case ComplexeComponentType.CBBtsLvlvTransformerCBInterconnexionBlockType://B36
                    case ComplexeComponentType.FuseCableLvlvTransformerFuseInterconnexionBlockType://B120
                    case ComplexeComponentType.FuseBtsLvlvTransformerFuseInterconnexionBlockType://B121
                    case ComplexeComponentType.FuseCableLvlvTransformerCBInterconnexionBlockType://B145
                    case ComplexeComponentType.FuseBtsLvlvTransformerCBInterconnexionBlockType://B146
                    case ComplexeComponentType.CBCableLvlvTransformerFuseInterconnexionBlockType://B147
                    case ComplexeComponentType.CBBtsLvlvTransformerFuseInterconnexionBlockType://B148
                        _srpComponents.Add(0, createCbOrFuseComponent(circuitType, 1));
                        _srpComponents.Add(1, createCepOrCableComponent(circuitType));
                        compo1 = simpleComponents[ComponentType.LVLVPowerTransformer].Clone() as SRPComponent;
                        _srpComponents.Add(2, compo1);
                        _srpComponents.Add(3, createCbOrFuseComponent(circuitType, 2));

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;

                    case ComplexeComponentType.CBCouplerBlockType://B149
                        // These coupler parts come from dedicated creators fed with annotation
                        // types, not from prototype clones.
                        compo1 = createLeftCouplerCircuitBreakerComponent(createSpecificAnnotationTypes(ComponentType.CircuitBreaker));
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

                    case ComplexeComponentType.SwitchCouplerBlockType://B151

                        // Emergency-side variant: a switch built with Switch annotations in place
                        // of the CircuitBreaker-annotated breaker.
                        compo1 = createLeftCouplerSwitchComponent(createSpecificAnnotationTypes(ComponentType.Switch));
                        compo1.IsRigid = false;
                        _srpComponents.Add(0, compo1);
                        compo2 = createCouplerFakeEndingComponent(null);
                        compo1.FakeEndingGuid = compo2.BusinessIdentifier;
                        _srpComponents.Add(1, compo2);

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, false, true);
                        srpCircuit.IsRigid = false;
                        break;

                    case ComplexeComponentType.CBCableCBCouplerBlockType://B150
                    case ComplexeComponentType.CBBtsCBCouplerBlockType://B152
                        compo1 = createLeftCouplerCircuitBreakerComponent(createSpecificAnnotationTypes(ComponentType.CircuitBreaker));
                        _srpComponents.Add(0, compo1);
                        // Left and right coupler breakers with a coupler-specific cable between
                        // them. compo1 is reassigned after being added, so the first breaker is
                        // already stored in the dictionary.
                        _srpComponents.Add(1, createCepOrCableComponentForCoupler(circuitType));
                        compo1 = createRightCouplerCircuitBreakerComponent(createSpecificAnnotationTypes(ComponentType.CircuitBreaker));
                        _srpComponents.Add(2, compo1);

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true, true);
                        break;

                    case ComplexeComponentType.CBCableCapacitorBlockType://B161
                    case ComplexeComponentType.CBBtsCapacitorBlockType://B162
                        _srpComponents.Add(0, createCbOrFuseComponent(circuitType, 1));
                        _srpComponents.Add(1, createCepOrCableComponent(circuitType));
                        compo1 = simpleComponents[ComponentType.Capacitor].Clone() as SRPComponent;
                        _srpComponents.Add(2, compo1);

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        break;

                    case ComplexeComponentType.UpsBlockType://B215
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

                    case ComplexeComponentType.BTSourceCableCBCableCBSubstationBlockType://B224
                    case ComplexeComponentType.BTSourceCableFuseCableCBSubstationBlockType://B225
                    case ComplexeComponentType.BTSourceCableFuseCableFuseSubstationBlockType://B226
                    case ComplexeComponentType.BTSourceCableCBCableFuseSubstationBlockType://B227
                    case ComplexeComponentType.BTSourceBtsCBCableCBSubstationBlockType://B228
                    case ComplexeComponentType.BTSourceBtsFuseCableCBSubstationBlockType://B229
                    case ComplexeComponentType.BTSourceBtsFuseCableFuseSubstationBlockType://B230
                    case ComplexeComponentType.BTSourceBtsCBCableFuseSubstationBlockType://B231
                    case ComplexeComponentType.BTSourceCableCBBtsCBSubstationBlockType://B232
                    case ComplexeComponentType.BTSourceCableFuseBtsCBSubstationBlockType://B233
                    case ComplexeComponentType.BTSourceCableFuseBtsFuseSubstationBlockType://B234
                    case ComplexeComponentType.BTSourceCableCBBtsFuseSubstationBlockType://B235
                    case ComplexeComponentType.BTSourceBtsCBBtsCBSubstationBlockType://B236
                    case ComplexeComponentType.BTSourceBtsFuseBtsCBSubstationBlockType://B237
                    case ComplexeComponentType.BTSourceBtsFuseBtsFuseSubstationBlockType://B238
                    case ComplexeComponentType.BTSourceBtsCBBtsFuseSubstationBlockType://B239
                        // Incomer substation layout: the incomer symbol and the first cable and
                        // switch are rigid, while the second cable and switch keep their prototype
                        // rigidity.
                        _srpComponent = simpleComponents[ComponentType.LVNetworkFeeder].Clone() as SRPComponent;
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
                    case ComplexeComponentType.BTSourceCableCBCableSwitchSubstationBlockType://B240
                    case ComplexeComponentType.BTSourceCableFuseCableSwitchSubstationBlockType://B241
                    case ComplexeComponentType.BTSourceBtsCBCableSwitchSubstationBlockType://B242
                    case ComplexeComponentType.BTSourceBtsFuseCableSwitchSubstationBlockType://B243
                    case ComplexeComponentType.BTSourceCableCBBtsSwitchSubstationBlockType://B244
                    case ComplexeComponentType.BTSourceCableFuseBtsSwitchSubstationBlockType://B245
                    case ComplexeComponentType.BTSourceBtsCBBtsSwitchSubstationBlockType://B246
                    case ComplexeComponentType.BTSourceBtsFuseBtsSwitchSubstationBlockType://B247

                        // Tester variant of the layout above. It ends with a Switch at key 4
                        // instead of a second switch.
                        _srpComponent = simpleComponents[ComponentType.LVNetworkFeeder].Clone() as SRPComponent;
                        _srpComponents.Add(0, _srpComponent);

                        _srpComponent = createCepOrCableComponent(circuitType, 1);
                        _srpComponent.IsRigid = true;
                        _srpComponents.Add(1, _srpComponent);

                        _srpComponent = createCbOrFuseComponent(circuitType, 1);
                        _srpComponent.IsRigid = true;
                        _srpComponents.Add(2, _srpComponent);

                        _srpComponents.Add(3, createCepOrCableComponent(circuitType, 2));

                        _srpComponent = simpleComponents[ComponentType.Switch].Clone() as SRPComponent;
                        _srpComponents.Add(4, _srpComponent);

                        srpCircuit = new SRPCircuit(getSizeFromComponents(_srpComponents),
                            diagramDataToDiagramComplexeComponentTypes[circuitType], _srpComponents, 100f, true, true);
                        srpCircuit.IsRigid = false;
                        break;

                    case ComplexeComponentType.CBLvlvTransformerCBCableInterconnexionBlockType://B216
                    case ComplexeComponentType.FuseLvlvTransformerCBCableInterconnexionBlockType://B217
                    case ComplexeComponentType.CBLvlvTransformerFuseCableInterconnexionBlockType://B218
                    case ComplexeComponentType.FuseLvlvTransformerFuseCableInterconnexionBlockType://B219
                    case ComplexeComponentType.CBLvlvTransformerCBBtsInterconnexionBlockType://B220
                    case ComplexeComponentType.FuseLvlvTransformerCBBtsInterconnexionBlockType://B221
                    case ComplexeComponentType.CBLvlvTransformerFuseBtsInterconnexionBlockType://B222
                    case ComplexeComponentType.FuseLvlvTransformerFuseBtsInterconnexionBlockType://B223
                        // The cable here sits below the two switches at key 3, and it is that
                        // cable that owns the fake ending added at key 4.
                        _srpComponents.Add(0, createCbOrFuseComponent(circuitType, 1));
                        _srpComponents.Add(1, simpleComponents[ComponentType.LVLVPowerTransformer].Clone() as SRPComponent);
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
