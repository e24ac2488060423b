using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram
{
    public partial class SyncfusionSymbolCreator : ISimpleComponentCreator, IComplexeComponentCreator
    {
        private static SyncfusionSymbolCreator instance;
        private Dictionary<ComponentType, SRPComponent> simpleComponents = new Dictionary<ComponentType, SRPComponent>();
        private Dictionary<ComplexeComponentType, SRPCircuit> complexeComponents = new Dictionary<ComplexeComponentType, SRPCircuit>();
        private static Dictionary<ComponentType, SRPComponentTypes> diagramDataToDiagramComponentTypes = new Dictionary<ComponentType, SRPComponentTypes>();
        private static Dictionary<ComplexeComponentType, SRPCircuitTypes> diagramDataToDiagramComplexeComponentTypes = new Dictionary<ComplexeComponentType, SRPCircuitTypes>();
        private static Dictionary<SRPCircuitTypes, ComplexeComponentType> diagramComplexeComponentToDiagramDataTypes = new Dictionary<SRPCircuitTypes, ComplexeComponentType>();
        private SyncfusionSymbolCreator()
            : base()
        {
            foreach (ComponentType eType in Enum.GetValues(typeof(ComponentType)))
            {
                try
                {
                    // Kinds are matched by name (a lighting block's breaker, drawn with the plain breaker
                    // symbol, by that symbol's); a kind with no same-named symbol kind makes
                    // Enum.Parse throw ArgumentException, and the catch below skips it without a
                    // template.
                    SRPComponentTypes diagramType = eType == ComponentType.LightingLoadCircuitBreaker ? SRPComponentTypes.CircuitBreaker : (SRPComponentTypes)Enum.Parse(typeof(SRPComponentTypes), eType.ToString());
                    // The maps are static but filled per constructor run, so a second construction
                    // would throw on the duplicate key, and those kinds would get no template.
                    diagramDataToDiagramComponentTypes.Add(eType, diagramType);
                    this.AddSimpleComponentTemplate(eType, null);
                }
                catch (ArgumentException)
                {
                }
            }
            foreach (ComplexeComponentType ccType in Enum.GetValues(typeof(ComplexeComponentType)))
            {
                try
                {
                    SRPCircuitTypes diagramType = (SRPCircuitTypes)Enum.Parse(typeof(SRPCircuitTypes), ccType.ToString());
                    diagramDataToDiagramComplexeComponentTypes.Add(ccType, diagramType);
                    // Reverse map of the one above; both are filled in the same step so they stay
                    // in step for every mapped circuit kind.
                    diagramComplexeComponentToDiagramDataTypes.Add(diagramType, ccType);
                    this.AddComplexeComponentTemplate(ccType, null);
                }
                catch (ArgumentException)
                {
                }
            }
        }


        public static SyncfusionSymbolCreator Instance
        {
            get
            {
                // Lazy creation without a lock; two threads arriving together could each build a
                // creator.
                if (instance == null)
                {
                    instance = new SyncfusionSymbolCreator();
                }
                return instance;
            }
        }

        public static Dictionary<ComponentType, SRPComponentTypes> DiagramDataToDiagramComponentTypes
        {
            get
            {
                return SyncfusionSymbolCreator.diagramDataToDiagramComponentTypes;
            }
        }

        #region ISimpleComponentCreator Members

        public SRPComponent InitializeNewComponent(ComponentType componentType)
        {
            // Only kinds that got a template at startup are accepted; any other kind throws
            // ArgumentOutOfRangeException.
            if (!this.simpleComponents.ContainsKey(componentType))
            {
                throw new ArgumentOutOfRangeException("componentType");
            }
            return this.simpleComponents[componentType].Clone() as SRPComponent;
        }

        #endregion

        #region IComplexeComponentCreator Members

        public SRPCircuit InitializeNewComplexeComponent(ComplexeComponentType complexeComponentType)
        {
            if (!this.complexeComponents.ContainsKey(complexeComponentType))
            {
                throw new ArgumentOutOfRangeException("complexeComponentType");
            }
            // Work on a clone so the stored template keeps its own anchor values; every later
            // request starts from the same template.
            SRPCircuit oResult = (this.complexeComponents[complexeComponentType]).Clone() as SRPCircuit;
            // Resetting both the offset and the pin point puts every part of a fresh circuit at
            // the origin, whatever positions the template holds.
            foreach (SRPComponent oSrpComponent in oResult.SrpComponents.Values)
            {
                oSrpComponent.PinPointOffset = new SizeF(0, 0);
                oSrpComponent.PinPoint = new PointF(0, 0);
            }
 
            return oResult;
        }
        #endregion
    }
}
