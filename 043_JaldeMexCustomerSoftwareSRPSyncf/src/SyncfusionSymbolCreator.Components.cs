using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Xml.XPath;
using Syncfusion.Windows.Forms.Diagram;
using JaldeMex.CustomerSoftware.SRP.Diagram;
using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;
using JaldeMex.CustomerSoftware.SRP.Export;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes;
using Rectangle = Syncfusion.Windows.Forms.Diagram.Rectangle;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram
{
    public partial class SyncfusionSymbolCreator : ISimpleComponentCreator, IComplexeComponentCreator
    {
        /// <summary>
        /// Any occurrence of "Bts" anywhere in the circuit type name selects the busway template.
        /// Every other name selects the cable template. A clone is returned so the stored template
        /// is never modified.
        /// </summary>
        private SRPComponent createCepOrCableComponent(ComplexeComponentType circuitType)
        {
            SRPComponent srpComponent = null;

            if (circuitType.ToString().Contains("Bts"))
            {
                srpComponent = simpleComponents[ComponentType.BtsLink].Clone() as SRPComponent;
            }
            else
            {
                srpComponent = simpleComponents[ComponentType.Cable].Clone() as SRPComponent;
            }
            
            return srpComponent;
        }

        /// <summary>
        /// Same choice as createCepOrCableComponent, but it uses the coupler variants of the cable
        /// and busway templates.
        /// </summary>
        private SRPComponent createCepOrCableComponentForCoupler(ComplexeComponentType circuitType)
        {
            SRPComponent srpComponent = null;

            if (circuitType.ToString().Contains("Bts"))
            {
                srpComponent = simpleComponents[ComponentType.CouplerBts].Clone() as SRPComponent;
            }
            else
            {
                srpComponent = simpleComponents[ComponentType.CouplerCable].Clone() as SRPComponent;
            }

            return srpComponent;
        }

        /// <summary>
        /// Walks the type name to the token for the given position. Each earlier position cuts the
        /// name just past the first "Cable" or "Bts" it finds. A match at index 0 is not counted as
        /// found, because only positive indexes are tested. For "AbcCableDefBtsX" at position 2,
        /// the first pass finds Cable at 3 and Bts at 11 and cuts after the earlier one, leaving
        /// "DefBtsX". Bts is then found at 3, so a busway is returned.
        /// </summary>
        private SRPComponent createCepOrCableComponent(ComplexeComponentType circuitType, int componentPosition)
        {
            var typeName = circuitType.ToString();
            int posC;
            int posB;
            
            //when user selects a switchgear or an elbow, we have to find the component type of the previous one in the type name 
            for (int i = 1; i < componentPosition; i++)
            {
                posC = typeName.IndexOf("Cable", System.StringComparison.Ordinal);
                posB = typeName.IndexOf("Bts", System.StringComparison.Ordinal);
                if (posC > 0 && posB < 0)
                {
                    // 5 is the length of "Cable", so the cut starts right after the token.
                    typeName = typeName.Substring(posC + 5);
                }
                else if (posC < 0 && posB > 0)
                {
                    // 3 is the length of "Bts".
                    typeName = typeName.Substring(posB + 3);
                }
                else
                {
                    if (posC < 0 && posB < 0)
                    {
                        // No token is left for this position, so there is no component to build.
                        return null;
                    }
                    
                    // When both tokens are present, the one nearer the start belongs to the
                    // current position and is the one cut off.
                    if (posC > posB)
                    {
                        typeName = typeName.Substring(posB + 3);
                    }
                    else if (posC < posB)
                    {
                        typeName = typeName.Substring(posC + 5);
                    }
                }
            }
            posC = typeName.IndexOf("Cable", System.StringComparison.Ordinal);
            posB = typeName.IndexOf("Bts", System.StringComparison.Ordinal);
            // Same rule as the loop: a lone token decides the result, and when both appear the
            // earlier one wins.
            if (posC > 0 && posB < 0)
            {
                return simpleComponents[ComponentType.Cable].Clone() as SRPComponent;
            }
            
            if (posC < 0 && posB > 0)
            {
                return simpleComponents[ComponentType.BtsLink].Clone() as SRPComponent;
            }

            if (posC < 0 && posB < 0)
            {
                return null;
            }
            
            // Bts occurs first, so the current component is a busway.
            if (posC > posB)
            {
                return simpleComponents[ComponentType.BtsLink].Clone() as SRPComponent;
            }
            
            if (posC < posB)
            {
                return simpleComponents[ComponentType.Cable].Clone() as SRPComponent;
            }
            return null;
        }

        /// <summary>
        /// Same walk as the cable/busway overload, with "CB" (2 characters) and "Fuse" (4
        /// characters) as the tokens. A match at index 0 counts as absent. When both tokens are
        /// present, the earlier one gives the result.
        /// </summary>
        private SRPComponent createCbOrFuseComponentForSubstation(ComplexeComponentType circuitType, int componentPosition)
        {
            var typeName = circuitType.ToString();
            int posCb;
            int posFuse;
            //when user selects a switchgear or an elbow, we have to find the component type of the previous one in the type name 
            for (int i = 1; i < componentPosition; i++)
            {
                posCb = typeName.IndexOf("CB", System.StringComparison.Ordinal);
                posFuse = typeName.IndexOf("Fuse", System.StringComparison.Ordinal);
                if (posCb > 0 && posFuse < 0)
                {
                    // 2 is the length of "CB".
                    typeName = typeName.Substring(posCb + 2);
                }
                else if (posCb < 0 && posFuse > 0)
                {
                    // 4 is the length of "Fuse".
                    typeName = typeName.Substring(posFuse + 4);
                }
                else
                {
                    if (posCb < 0 && posFuse < 0)
                    {
                        return null;
                    }
                    
                    if (posCb > posFuse)
                    {
                        typeName = typeName.Substring(posFuse + 4);
                    }
                    else if (posCb < posFuse)
                    {
                        typeName = typeName.Substring(posCb + 2);
                    }
                }
            }
            posCb = typeName.IndexOf("CB", System.StringComparison.Ordinal);
            posFuse = typeName.IndexOf("Fuse", System.StringComparison.Ordinal);
            if (posCb > 0 && posFuse < 0)
            {
                return simpleComponents[ComponentType.CircuitBreaker].Clone() as SRPComponent;
            }
            
            if (posCb < 0 && posFuse > 0)
            {
                return simpleComponents[ComponentType.FuseCombinationUnit].Clone() as SRPComponent;
            }

            if (posCb < 0 && posFuse < 0)
            {
                return null;
            }
            
            // The fuse occurs first in the remaining name, so it belongs to this position.
            if (posCb > posFuse)
            {
                return simpleComponents[ComponentType.FuseCombinationUnit].Clone() as SRPComponent;
            }
            
            if (posCb < posFuse)
            {
                return simpleComponents[ComponentType.CircuitBreaker].Clone() as SRPComponent;
            }
            return null;
        }

        private SRPComponent createCbOrFuseComponent(ComplexeComponentType circuitType, int componentPosition)
        {
            string typeName = circuitType.ToString();
            
            // Precondition: componentPosition is at least 1, since segment componentPosition - 1
            // is read. Splitting on "Fuse" puts each breaker after a fuse in its own segment. For
            // a name like "XCBFuseCB", the split gives ["XCB", "CB"], and position 2 reads "CB",
            // so it is a breaker.
            string[] sTypeNameCB = typeName.Split(new string[] { "Fuse" }, StringSplitOptions.None);
            // The mirror split on "CB" puts each fuse after a breaker in its own segment.
            // "XCBFuseCB" gives ["X", "Fuse", ""], and position 2 reads "Fuse".
            string[] sTypeNameFuse = typeName.Split(new string[] { "CB" }, StringSplitOptions.None);
            
            bool isCB = false, isCBAfter = false, isFuse = false, isFuseAfter = false;

            //fuse for ring circuits
            if (sTypeNameCB.Length > 1)
            {
                //component type splitted on Fuse is bigger than component position on the graphic view, means the CB is the one after a fuse (that's why there is a split on Fuse)
                if (sTypeNameCB.Length > componentPosition - 1 && sTypeNameCB[componentPosition - 1].Contains("CB"))
                {
                    isCBAfter = true;
                }
            }
            else if (sTypeNameFuse.Length > 1)
            {
                // Set only when the name has "CB" and no "Fuse", so the position does not matter.
                isCB = true;
            }
            
            //CB for fuse circuits
            if (sTypeNameFuse.Length > 1)
            {
                if (sTypeNameFuse.Length > componentPosition - 1 && sTypeNameFuse[componentPosition - 1].Contains("Fuse"))
                {
                    isFuseAfter = true;
                }
            }
            else if (sTypeNameCB.Length > 1)
            {
                // Set only when the name has "Fuse" and no "CB". isCB and isFuse therefore never
                // hold together.
                isFuse = true;
            }

            if (isFuse)
            {
                if (isCB)
                {
                    throw new ArgumentOutOfRangeException("circuitType");
                }
            }
            
            // The breaker is checked before the fuse, so a position where both isCBAfter and
            // isFuseAfter hold gives a breaker. In the "XCBFuseCB" example at position 2 both are
            // true, and the breaker wins.
            if (isCB || isCBAfter)
            {
                return simpleComponents[ComponentType.CircuitBreaker].Clone() as SRPComponent;
            }
            if (isFuse || isFuseAfter)
            {
                return simpleComponents[ComponentType.FuseCombinationUnit].Clone() as SRPComponent;
            }
            // Null when the name has neither token, or when the segment at that position has
            // neither.
            return null;
        }
        private SRPComponent createCbOrFuseComponentForMotorLoad(ComplexeComponentType circuitType, int componentPosition)
        {
            string typeName = circuitType.ToString();
            
            // Same segment rules as createCbOrFuseComponent, but the result is the motor-load
            // output symbol rather than the plain breaker or fuse.
            string[] sTypeNameCB = typeName.Split(new string[] { "Fuse" }, StringSplitOptions.None);
            string[] sTypeNameFuse = typeName.Split(new string[] { "CB" }, StringSplitOptions.None);
            
            bool isCB = false, isCBAfter = false, isFuse = false, isFuseAfter = false;

            //fuse for ring circuits
            if (sTypeNameCB.Length > 1)
            {
                //component type splitted on Fuse is bigger than component position on the graphic view, means the CB is the one after a fuse (that's why there is a split on Fuse)
                if (sTypeNameCB.Length > componentPosition - 1 && sTypeNameCB[componentPosition - 1].Contains("CB"))
                {
                    isCBAfter = true;
                }
            }
            else if (sTypeNameFuse.Length > 1)
            {
                isCB = true;
            }
            
            //CB for fuse circuits
            if (sTypeNameFuse.Length > 1)
            {
                if (sTypeNameFuse.Length > componentPosition - 1 && sTypeNameFuse[componentPosition - 1].Contains("Fuse"))
                {
                    isFuseAfter = true;
                }
            }
            else if (sTypeNameCB.Length > 1)
            {
                isFuse = true;
            }

            if (isFuse)
            {
                if (isCB)
                {
                    throw new ArgumentOutOfRangeException("circuitType");
                }
            }
            
            // The breaker takes precedence over the fuse, as in createCbOrFuseComponent.
            if (isCB || isCBAfter)
            {
                return simpleComponents[ComponentType.MotorLoadCircuitBreaker].Clone() as SRPComponent;
            }
            if (isFuse || isFuseAfter)
            {
                return simpleComponents[ComponentType.MotorLoadFuse].Clone() as SRPComponent;
            }
            return null;
        }

        /// <summary>
        /// Builds a template from code for the given type. Types with no case here return null, and
        /// so does a failed build. The caller stores that null as the template.
        /// </summary>
        private static SRPComponent createSrpComponent(ComponentType componentType, IXPathNavigable componentDescription)
        {
            SRPComponent newSrpComponent = null;

            // is user create component from xml not file .cs
            if (componentDescription != null)
            {
                XPathNavigator nav = componentDescription.CreateNavigator();
                if (nav == null)
                {
                    return null;
                }
            }
            else
            {

                switch (componentType)
                {
                    case ComponentType.HVNetworkFeeder:
                        newSrpComponent = createHVNetworkFeederComponent(createSpecificAnnotationTypes(ComponentType.HVNetworkFeeder));
                        break;
                    case ComponentType.LVNetworkFeeder:
                        newSrpComponent = createLVNetworkFeederComponent(createSpecificAnnotationTypes(ComponentType.LVNetworkFeeder));
                        break;
                    case ComponentType.SynchronousGenerator:
                        newSrpComponent = createSynchronousGenerator(createSpecificAnnotationTypes(ComponentType.SynchronousGenerator));
                        break;
                    case ComponentType.MVSwitchgear:
                        newSrpComponent = createMVSwitchgearComponent(createSpecificAnnotationTypes(ComponentType.MVSwitchgear));
                        break;
                    case ComponentType.MVProtection:
                        newSrpComponent = createMVProtectionComponent(createSpecificAnnotationTypes(ComponentType.MVProtection));
                        break;
                    case ComponentType.PowerTransformer:
                        newSrpComponent = createPowerTransformerComponent(createSpecificAnnotationTypes(ComponentType.PowerTransformer));
                        break;
                    case ComponentType.Cable:
                        newSrpComponent = createCableComponent(createSpecificAnnotationTypes(ComponentType.Cable));
                        break;
                    case ComponentType.MVCable:
                        newSrpComponent = createMVCableComponent(createSpecificAnnotationTypes(ComponentType.MVCable));
                        break;
                    case ComponentType.BtsLink:
                        newSrpComponent = createBtsComponent(createSpecificAnnotationTypes(ComponentType.BtsLink));
                        break;
                    case ComponentType.CircuitBreaker:
                    case ComponentType.LightingLoadCircuitBreaker:
                        newSrpComponent = createCircuitBreakerComponent(createSpecificAnnotationTypes(ComponentType.CircuitBreaker));
                        break;

                    case ComponentType.Busbar:
                        newSrpComponent = createBusbarComponent(createSpecificAnnotationTypes(ComponentType.Busbar));
                        break;
                    case ComponentType.BtsDistribution:
                        newSrpComponent = createBtsDistributionComponent(createSpecificAnnotationTypes(ComponentType.BtsDistribution));
                        break;
                    case ComponentType.BtsLighting:
                        newSrpComponent = createBtsLightingComponent(createSpecificAnnotationTypes(ComponentType.BtsLighting));
                        break;
                    case ComponentType.RisingBtsDistribution:
                        newSrpComponent = createRisingBtsDistributionComponent(createSpecificAnnotationTypes(ComponentType.RisingBtsDistribution));
                        break;
                    case ComponentType.Switch:
                        newSrpComponent = createSwitchComponent(createSpecificAnnotationTypes(ComponentType.Switch));
                        break;
                    case ComponentType.PassiveLoad:
                        newSrpComponent = createPassiveLoadComponent(createSpecificAnnotationTypes(ComponentType.PassiveLoad));
                        break;
                    case ComponentType.Lighting:
                        newSrpComponent = createLightingLoadComponent(createSpecificAnnotationTypes(ComponentType.Lighting));
                        break;
                    case ComponentType.LVLVPowerTransformer:
                        newSrpComponent = CreateLVPowerTransfomerComponent(createSpecificAnnotationTypes(ComponentType.LVLVPowerTransformer));
                        break;
                    
                    case ComponentType.Socket:
                        newSrpComponent = createSocketLoadComponent(createSpecificAnnotationTypes(ComponentType.Socket));
                        break;
                    case ComponentType.AsynchronousMotor:
                        newSrpComponent = createMotorLoadComponent(createSpecificAnnotationTypes(ComponentType.AsynchronousMotor));
                        break;
                    case ComponentType.FakeEnding:
                        // Ending markers are built without annotations.
                        newSrpComponent = createFakeEndingComponent(null);
                        break;
                    case ComponentType.CouplerFakeEnding:
                        newSrpComponent = createCouplerFakeEndingComponent(null);
                        break;
                    case ComponentType.CouplerLeftCircuitBreaker:
                        // Coupler breakers, the coupler switch, and the coupler cable and busway
                        // reuse the annotation sets of the plain breaker, cable and busway.
                        newSrpComponent = createLeftCouplerCircuitBreakerComponent(createSpecificAnnotationTypes(ComponentType.CircuitBreaker));
                        break;
                    case ComponentType.CouplerRightCircuitBreaker:
                        newSrpComponent = createRightCouplerCircuitBreakerComponent(createSpecificAnnotationTypes(ComponentType.CircuitBreaker));
                        break;
                    case ComponentType.CouplerLeftSwitch:
                        newSrpComponent = createLeftCouplerSwitchComponent(createSpecificAnnotationTypes(ComponentType.CircuitBreaker));
                        break;
                    case ComponentType.CouplerCable:
                        newSrpComponent = createCouplerCableComponent(createSpecificAnnotationTypes(ComponentType.Cable));
                        break;
                    case ComponentType.CouplerBts:
                        newSrpComponent = createCouplerBtsComponent(createSpecificAnnotationTypes(ComponentType.BtsLink));
                        break;
                    case ComponentType.MotorLoadFuse:
                        newSrpComponent = createFuseForMotorLoadComponent(createSpecificAnnotationTypes(ComponentType.MotorLoadFuse));
                        break;
                    case ComponentType.MotorLoadCircuitBreaker:
                        newSrpComponent = createCircuitBreakerForMotorLoadComponent(createSpecificAnnotationTypes(ComponentType.MotorLoadCircuitBreaker));
                        break;
                    case ComponentType.FuseCombinationUnit:
                        newSrpComponent = createFuseComponent(createSpecificAnnotationTypes(ComponentType.FuseCombinationUnit));
                        break;
                    case ComponentType.VariableSpeedDrive:
                        newSrpComponent = createVariableSpeedDriveComponent(createSpecificAnnotationTypes(ComponentType.VariableSpeedDrive));
                        break;
                    case ComponentType.Capacitor:
                        newSrpComponent = createCapacitorComponent(createSpecificAnnotationTypes(ComponentType.Capacitor));
                        break;
                    case ComponentType.Ups:
                        newSrpComponent = createUpsComponent(createSpecificAnnotationTypes(ComponentType.Ups));
                        break;
                    default:
                        return null;
                }
            }

            if (newSrpComponent == null)
            {
                return null;
            }

            // Every template starts with a zero pin offset, and its main rectangle is brought to
            // the front.
            newSrpComponent.PinPointOffset = new SizeF(0.0f, 0.0f);
            newSrpComponent.BringToFront(newSrpComponent.MainRectangle);
            return newSrpComponent;

        }
        /// <summary>
        /// Gets the image from component type.
        /// </summary>
        /// <param name="componentType">Type of the component.</param>
        /// <returns>Image</returns>
        public Image GetImageFromComponentType(ComponentType componentType)
        {
             Image srpComponentImage = null;
             
             if (simpleComponents.ContainsKey(componentType) && simpleComponents[componentType] != null)
             {
                 // A clone is exported so that moving the pin point does not shift the stored
                 // template.
                 var newSrpComponentImage = simpleComponents[componentType].Clone() as SRPComponent;
                 if (newSrpComponentImage != null)
                 {
                     // The pin point is placed at the origin so the exported image is not offset.
                     newSrpComponentImage.PinPoint = new PointF(0.0f, 0.0f);
                     srpComponentImage = newSrpComponentImage.ExportAsImage;
                 }
             }

             return srpComponentImage;
        }

        /// <summary>
        /// Adds the component type of the simple component template.
        /// </summary>
        /// <param name="componentType">Type of the component.</param>
        /// <param name="componentDescription">The component description.</param>
        public void AddSimpleComponentTemplate(ComponentType componentType, IXPathNavigable componentDescription)
        {
            if (simpleComponents == null)
            {
                simpleComponents = new Dictionary<ComponentType, SRPComponent>();
            }

            if (simpleComponents.ContainsKey(componentType))
            {
                simpleComponents.Remove(componentType); 
            }

            simpleComponents.Add(componentType, createSrpComponent(componentType, componentDescription));
        }
        /// <summary>
        /// Adds the complexe component template.
        /// </summary>
        /// <param name="complexeComponentType">Type of the complexe component.</param>
        /// <param name="componentDescription">The component description.</param>
        public void AddComplexeComponentTemplate(ComplexeComponentType complexeComponentType, IXPathNavigable componentDescription)
        {
            if (complexeComponents == null)
            {
                complexeComponents = new Dictionary<ComplexeComponentType, SRPCircuit>();
            }

            if (complexeComponents.ContainsKey(complexeComponentType))
            {
                complexeComponents.Remove(complexeComponentType);
            }

            complexeComponents.Add(complexeComponentType, createSrpCircuit(complexeComponentType, componentDescription));
        }

        /// <summary>
        /// Calcul the size of a list of component
        /// </summary>
        /// <param name="components"> element to enclosed</param>
        /// <returns></returns>
        private static SizeF getSizeFromComponents(SortedDictionary<int, SRPComponent> components)
        {
            var left = float.MaxValue;
            var right = float.MinValue;
            var top = float.MaxValue;
            var bottom = float.MinValue;
            foreach (var component in components.Values)
            {
                if (component.BoundingRectangle.Left < left) left = component.BoundingRectangle.Left;
                if (component.BoundingRectangle.Top < top) top = component.BoundingRectangle.Top;
                if (component.BoundingRectangle.Right > right) right = component.BoundingRectangle.Right;
                if (component.BoundingRectangle.Bottom > bottom) bottom = component.BoundingRectangle.Bottom;
            }
            return new SizeF(right - left, bottom - top);
        }

        /// <summary>
        /// HV feeder symbol in a 40 x 40 box: a downward triangle from x = 5 to 35 with its apex at
        /// (20, 30), then a stem to the out port at (20, 40). The cross-hatched fills are what set
        /// it apart from the LV feeder, which has the same outline.
        /// </summary>
        private static SRPComponent createHVNetworkFeederComponent(Collection<AnnotationConfiguration> specificsAnnotationTypes)
        {
            var fillsStyle = new Dictionary<VisualFeedTypeOfTypes, FillStyle>();

            // The default fill styles are cloned before they are edited, so other components keep
            // the shared defaults.
            var networkFeederFeedEnableStyle = (FillStyle)defaultFillStyles[VisualFeedTypeOfTypes.Feed].Clone();
            networkFeederFeedEnableStyle.Color = Color.White;
            networkFeederFeedEnableStyle.ForeColor = FeedColor;
            // The hatch draws ForeColor over the white Color, so the fed/unfed colour shows as the
            // hatch lines.
            networkFeederFeedEnableStyle.Type = FillStyleType.Hatch;
            networkFeederFeedEnableStyle.HatchBrushStyle = System.Drawing.Drawing2D.HatchStyle.DiagonalCross;
            

            var networkFeederFeedUnenableStyle = (FillStyle)defaultFillStyles[VisualFeedTypeOfTypes.Unfeed].Clone();
            networkFeederFeedUnenableStyle.Color = Color.White;
            networkFeederFeedUnenableStyle.ForeColor = UnfeedColor;
            networkFeederFeedUnenableStyle.Type = FillStyleType.Hatch;
            networkFeederFeedUnenableStyle.HatchBrushStyle = System.Drawing.Drawing2D.HatchStyle.DiagonalCross;

            fillsStyle.Add(VisualFeedTypeOfTypes.Feed, networkFeederFeedEnableStyle);
            fillsStyle.Add(VisualFeedTypeOfTypes.Unfeed, networkFeederFeedUnenableStyle);

            var newSrpComponent = new SRPComponent(new SizeF(40.0f, 40.0f),
                                                   SRPComponentTypes.HVNetworkFeeder,
                                                   specificsAnnotationTypes,
                                                   new SizeF(5.0f, 0.0f),
                                                   true,
                                                   defaultLineStyles,
                                                   fillsStyle);
            var aline = new Polygon(new[] { new PointF(5.0f, 0.0f), new PointF(35.0f, 0.0f), new PointF(20.0f, 30.0f) });
            newSrpComponent.AppendChild(aline);

            var bodyLine = new Line(new PointF(20.0f, 30.0f), new PointF(20.0f, 40.0f));
            newSrpComponent.AppendChild(bodyLine);

            // The single out port sits at the bottom end of the stem, the point where the feeder
            // connects downstream.
            var srcOutConnectionPoint = new SRPConnectionPoint("MainOutPort");
            newSrpComponent.AddOutPort(srcOutConnectionPoint, new PointF(20.0f, 40.0f));
            newSrpComponent.ApplyWpfStyle();

            return newSrpComponent;
        }

        /// <summary>
        /// LV feeder with the same geometry as the HV feeder, filled solid in the fed or unfed
        /// colour instead of being hatched.
        /// </summary>
        private static SRPComponent createLVNetworkFeederComponent(Collection<AnnotationConfiguration> specificsAnnotationTypes)
        {
            var fillsStyle = new Dictionary<VisualFeedTypeOfTypes, FillStyle>();

            var networkFeederFeedEnableStyle = (FillStyle)defaultFillStyles[VisualFeedTypeOfTypes.Feed].Clone();
            networkFeederFeedEnableStyle.Type = FillStyleType.Solid;
            networkFeederFeedEnableStyle.Color = FeedColor;

            var networkFeederFeedUnenableStyle = (FillStyle)defaultFillStyles[VisualFeedTypeOfTypes.Unfeed].Clone();
            networkFeederFeedUnenableStyle.Type = FillStyleType.Solid;
            networkFeederFeedUnenableStyle.Color = UnfeedColor;

            fillsStyle.Add(VisualFeedTypeOfTypes.Feed, networkFeederFeedEnableStyle);
            fillsStyle.Add(VisualFeedTypeOfTypes.Unfeed, networkFeederFeedUnenableStyle);

            var newSrpComponent = new SRPComponent(new SizeF(40.0f, 40.0f),
                                                   SRPComponentTypes.LVNetworkFeeder,
                                                   specificsAnnotationTypes,
                                                   new SizeF(5.0f, 0.0f),
                                                   true,
                                                   defaultLineStyles,
                                                   fillsStyle);
            var aline = new Polygon(new[] { new PointF(5.0f, 0.0f), new PointF(35.0f, 0.0f), new PointF(20.0f, 30.0f) });
            newSrpComponent.AppendChild(aline);

            var bodyLine = new Line(new PointF(20.0f, 30.0f), new PointF(20.0f, 40.0f));
            newSrpComponent.AppendChild(bodyLine);

            var srcOutConnectionPoint = new SRPConnectionPoint("MainOutPort");
            newSrpComponent.AddOutPort(srcOutConnectionPoint, new PointF(20.0f, 40.0f));
            newSrpComponent.ApplyWpfStyle();
            return newSrpComponent;
        }

        /// <summary>
        /// Generator symbol in a 40 x 50 box: a circle 30 across from x = 5, with a small wave
        /// curve around its centre (20, 15), and a stem from y = 30 down to the out port at (20,
        /// 50). It also carries notification bar items.
        /// </summary>
        private static SRPComponent createSynchronousGenerator(Collection<AnnotationConfiguration> specificsAnnotationTypes)
        {
            var notificationBarItems = initializeComponentNotificationBarItems();

            var newSrpComponent = new SRPComponent(new SizeF(40.0f, 50.0f),
                                                   SRPComponentTypes.SynchronousGenerator,
                                                   specificsAnnotationTypes,
                                                   new SizeF(5.0f, -5.0f),
                                                   true,
                                                   defaultLineStyles,
                                                   defaultFillStyles,
                                                   false, null,
                                                   notificationBarItems);

            var anEllipse = new Ellipse(5.0f, 0.0f, 30.0f, 30.0f);
            var aline = new Line(new PointF(20.0f, 30.0f), new PointF(20.0f, 50.0f));
            // The curve points run from (15, 15) to (25, 15) and stay inside the circle.
            var curve = new CurveNode(new[] { (PointF)new System.Drawing.Point(15, 15), new System.Drawing.Point(18, 12), new System.Drawing.Point(22, 18), new System.Drawing.Point(25, 15) });

            newSrpComponent.AppendChild(anEllipse);
            newSrpComponent.AppendChild(aline);
            newSrpComponent.AppendChild(curve);
            var srcOutConnectionPoint = new SRPConnectionPoint("MainOutPort");
            newSrpComponent.AddOutPort(srcOutConnectionPoint, new PointF(20.0f, 50.0f));
            newSrpComponent.ApplyWpfStyle();
            // The curve's line width is set after ApplyWpfStyle, so this 0.5 is the last width
            // assigned to it.
            curve.LineStyle.LineWidth = .5f;


            return newSrpComponent;
        }
    }
}
