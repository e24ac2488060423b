using System;
using System.Collections.Generic;
using netDxf;
using netDxf.Blocks;
using netDxf.Entities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.SRP.Diagram;
using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;
using JaldeMex.CustomerSoftware.SRP.Diagram.Components;
using netDxf.Tables;
using netDxf.Header;
using Point = JaldeMex.CustomerSoftware.SRP.Diagram.Basics.Point;

namespace JaldeMex.CustomerSoftware.SRP.Export
{
    public static class ExportDxf
    {
        const float DDROFFSET = 50;
        const float DDRLINEHOFFSET = 4;
        const float DDRLINEVOFFSET = 2;
        const float DDRARROWSIZE = 4;
        const float DDREllipseWidth = 16;
        const float DDREllipseHeight = 8;
        public static AnnotationInfoDelegate AnnotationInfo;
        public static LinkInfoDelegate LinkInfo;

        public static void ExportToDxf(SingleLineDiagramData singleLineDiagramData, string saveDxfPath)
        {
            DxfDocument dxf = new DxfDocument();
            Layer layerBlocks = new Layer("default");
            Vector2f position;
            ElectricalNetworkComponent electricalNetworkComponent;

            foreach (KeyValuePair<Guid, BusinessComponent> kVp in singleLineDiagramData.ClonedBusinessComponents)
            {
                position = convertPointCoordinateToDxf2f(kVp.Value.TopLeft);
                electricalNetworkComponent =
                    singleLineDiagramData.ElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(
                        kVp.Value.BusinessIdentifier);

                if (electricalNetworkComponent == null && kVp.Value.LinkedBusinessComponentIdentifier != Guid.Empty)
                {
                    electricalNetworkComponent =
                        singleLineDiagramData.ElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(
                            kVp.Value.LinkedBusinessComponentIdentifier);
                }

                Insert insert =
                    new Insert(createComponent(kVp.Value, electricalNetworkComponent),
                        new Vector3f(position.X, position.Y, 0f));
                insert.Color = electricalNetworkComponent != null && electricalNetworkComponent.PowerDemand.ApparentPower > 0 ? AciColor.Default : AciColor.Blue;
                insert.Layer = layerBlocks;
                dxf.AddEntity(insert);

            }

            foreach (KeyValuePair<Guid, BusinessConnection> kVp in singleLineDiagramData
                .ClonedBusinessConnections)
            {
                if (LinkInfo != null)
                {
                    List<float> x = new List<float>();
                    List<float> y = new List<float>();
                    LinkInfo.Invoke(kVp.Key, ref x, ref y);
                    List<PolylineVertex> vertices = new List<PolylineVertex>();
                    for (int i = 0; i < x.Count; i++)
                    {
                        vertices.Add(new PolylineVertex(convertPointCoordinateToDxf2f(new Point(x[i], y[i]))));
                    }

                    dxf.AddEntity(new Polyline(vertices, false));
                }
            }

            try
            {
                dxf.Save(saveDxfPath, DxfVersion.AutoCad2007);
            }
            catch (Exception e)
            {
#if DEBUG
                Console.WriteLine(e);
#endif
                throw;
            }
        }

        private static Block createLink(ElectricalNetworkComponent electricalNetworkComponent)
        {
            Block blockLink = new Block(electricalNetworkComponent.ElectricalComponent.Id.ToString());

            if (LinkInfo != null)
            {
                List<float> x = new List<float>();
                List<float> y = new List<float>();
                LinkInfo.Invoke(electricalNetworkComponent.ElectricalComponent.Id, ref x, ref y);
            }

            return blockLink;
        }

        private static Block createComponent(BusinessComponent businessComponent,
            ElectricalNetworkComponent electricalNetworkComponent)
        {
            var guid = businessComponent.BusinessIdentifier;
            Block block = new Block(guid.ToString());
            List<PolylineVertex> verticesOfPolyline = null;
            var componentType = businessComponent.ComponentType;
            var networkComponentHasMotor = false;
            AsynchronousMotor asynchronousMotor = null;
            var networkComponentHasMotorAttachedAbove = false;
            var networkComponentHasMotorAttachedAboveAndIsStartOrReversing = false;
            if (electricalNetworkComponent != null)
            {
                if (electricalNetworkComponent.OwnerFunctionalBlock.IsMotorBlock())
                    networkComponentHasMotor = true;
            }

            if (networkComponentHasMotor)
            {
                if (businessComponent.ComponentType == ComponentType.ContactDDR ||
                    businessComponent.ComponentType == ComponentType.Fuse || businessComponent.ComponentType == ComponentType.FuseCombinationUnit ||
                    businessComponent.ComponentType == ComponentType.CircuitBreaker || businessComponent.ComponentType == ComponentType.MotorLoadCircuitBreaker)
                {
                    var motorBlock = electricalNetworkComponent.OwnerFunctionalBlock as MotorLoadBlock;
                    asynchronousMotor =
                        motorBlock.LoadItem.ElectricalComponent as AsynchronousMotor;
                    componentType = ComponentType.ContactDDR;
                    networkComponentHasMotorAttachedAbove = electricalNetworkComponent.ElectricalNetworkComponentType ==
                                                            ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit;
                    if (asynchronousMotor.StartupTypeOf.Value == MotorBlockStartUpTypeOf.StarDeltaAuto.ToString())
                    {
                        networkComponentHasMotorAttachedAboveAndIsStartOrReversing = true;
                    }
                }
            }

            if (componentType != ComponentType.Busbar)
            {
                if (AnnotationInfo != null && electricalNetworkComponent != null)
                {
                    var annotationX = 0f;
                    var annotationY = 0f;
                    var annotationWidth = 0f;
                    var annotationHieght = 0f;
                    var annotationText = "";
                    AnnotationInfo.Invoke(electricalNetworkComponent.ElectricalComponent.Id, ref annotationX,
                        ref annotationY, ref annotationWidth, ref annotationHieght, ref annotationText);
                    AddAnnotationToBlock(block, annotationX, annotationY, annotationWidth, annotationHieght,
                        annotationText);
                }
            }

                if (electricalNetworkComponent is NetBusbar netBusbar)
                {
                    if (netBusbar.BoxComponent is NetLVSwitchboard netLvSwitchboard)
                    {
                        if (AnnotationInfo != null && electricalNetworkComponent == netLvSwitchboard.MainBusbar)
                        {
                            var annotationX = 0f;
                            var annotationY = 0f;
                            var annotationWidth = 0f;
                            var annotationHieght = 0f;
                            var annotationText = "";
                            AnnotationInfo.Invoke(electricalNetworkComponent.OwnerFunctionalBlock.Id, ref annotationX,
                                ref annotationY, ref annotationWidth, ref annotationHieght, ref annotationText);
                            AddAnnotationToBlock(block, annotationX, annotationY, annotationWidth, annotationHieght,
                                annotationText);
                        }
                    }
                }


            switch (componentType)
            {
                case ComponentType.Delta:
                case ComponentType.HVNetworkFeeder:
                case ComponentType.LVNetworkFeeder:
                    verticesOfPolyline = new List<PolylineVertex>();
                    verticesOfPolyline.Add(new PolylineVertex(
                        convertPointCoordinateToDxf2f(new Point(5, 0))));
                    verticesOfPolyline.Add(new PolylineVertex(
                        convertPointCoordinateToDxf2f(new Point(35, 0))));
                    verticesOfPolyline.Add(new PolylineVertex(
                        convertPointCoordinateToDxf2f(new Point(20, 30))));
                    AddToBlock(block, new Polyline(verticesOfPolyline, true));
                    AddToBlock(block, line(20, 30, 20, 40));
                    break;

                case ComponentType.Star:
                    verticesOfPolyline = new List<PolylineVertex>();
                    verticesOfPolyline.Add(new PolylineVertex(
                        convertPointCoordinateToDxf2f(new Point(5, 0))));
                    verticesOfPolyline.Add(new PolylineVertex(
                        convertPointCoordinateToDxf2f(new Point(35, 0))));
                    verticesOfPolyline.Add(new PolylineVertex(
                        convertPointCoordinateToDxf2f(new Point(20, 30))));
                    AddToBlock(block, new Polyline(verticesOfPolyline, true));
                    AddToBlock(block, line(20, 30, 20, 40));
                    break;

                case ComponentType.UpStreamDevice:
                    AddToBlock(block, line(20, 0, 20, 10));
                    AddToBlock(block, rectangle(15, 10, 10, 10));
                    AddToBlock(block, line(20, 20, 20, 30));
                    break;

                case ComponentType.Protection:
                case ComponentType.MVSwitchgear:
                case ComponentType.MVProtection:
                    AddToBlock(block, line(20, 0, 20, 10));
                    AddToBlock(block, rectangle(15, 10, 10, 10));
                    AddToBlock(block, line(20, 20, 20, 30));
                    break;

                case ComponentType.VirtualCable:
                    drawVerticalCable(businessComponent, block, 0, 3, 0, 0);
                    break;

                case ComponentType.GroundingSystem:
                    AddToBlock(block, line(20, 0, 20, 10));
                    AddToBlock(block, ellipse(20, 25, 30, 30));
                    AddToBlock(block, ellipse(20, 40, 30, 30));
                    AddToBlock(block, line(20, 55, 20, 65));
                    break;
                case ComponentType.Transformer:
                case ComponentType.PowerTransformer:
                case ComponentType.LVLVPowerTransformer:

                    var motorElectricalComponent = electricalNetworkComponent.ElectricalComponent as LVLVPowerTransformer;

                    AddToBlock(block, line(20, 0, 20, 10));
                    AddToBlock(block, ellipse(20, 40, 30, 30));

                    if (motorElectricalComponent == null || !motorElectricalComponent.IsAutoTransformer)
                    {
                        AddToBlock(block, ellipse(20, 25, 30, 30));
                    }
                    else
                    {
                        AddToBlock(block, line(20, 10, 20, 15));

                        List<Vector3f> autoTransformerPoints = new List<Vector3f>();
                        autoTransformerPoints.Add(convertPointCoordinateToDxf3f(new Point(20, 15)));
                        autoTransformerPoints.Add(convertPointCoordinateToDxf3f(new Point(33, 27)));
                        autoTransformerPoints.Add(convertPointCoordinateToDxf3f(new Point(35, 40)));
                        AddToBlock(block, new Spline(autoTransformerPoints));
                    }

                    AddToBlock(block, line(20, 55, 20, 65));
                    break;

                case ComponentType.CircuitBreaker:
                case ComponentType.LightingLoadCircuitBreaker:
                    bool hasRcd =
                        (electricalNetworkComponent as NetCircuitBreaker).ElectricalComponent.HasRcd
                            .Value;
                    var isConnectionPoints = false;
                    var isCout = false;

                    foreach (BusinessConnectionPoint point in businessComponent.ClonedConnectionPoints.Values)
                    {
                        if (point.PointType == ConnectionPointType.Coupling)
                        {
                            isCout = true;
                            if (!point.IsRightCoupler)
                            {
                                isConnectionPoints = true;
                            }
                        }
                    }

                    if (isCout)
                    {
                        if (isConnectionPoints)
                        {
                            drawDxfLeftCircuitBreaker(block);
                            if (hasRcd)
                            {
                                drawRcd(block, OrientationTypes.HorizontalLeft, businessComponent,false);
                            }
                        }
                        else
                        {
                            drawDxfrightCircuitBreaker(block);
                            if (hasRcd)
                            {
                                drawRcd(block, OrientationTypes.HorizontalRight, businessComponent, false);
                            }
                        }
                    }
                    else
                    {
                        drawDxfCircuitBreaker(block, electricalNetworkComponent as NetCircuitBreaker);
                        if (hasRcd)
                        {
                            drawRcd(block, OrientationTypes.Vertical, businessComponent, false);
                        }
                    }

                    break;

                case ComponentType.ContactDDR:
                {
                    if (businessComponent.ComponentType == ComponentType.CircuitBreaker || businessComponent.ComponentType == ComponentType.MotorLoadCircuitBreaker ||
                        businessComponent.ComponentType == ComponentType.ContactDDR)
                    {
                        drawDxfCircuitBreaker(block, electricalNetworkComponent as NetCircuitBreaker);
                    }
                    else if (businessComponent.ComponentType == ComponentType.Fuse || businessComponent.ComponentType == ComponentType.FuseCombinationUnit)
                    {
                        drawDxfFuseCombinationUnit(block, electricalNetworkComponent as NetFuseCombinationUnit);
                    }

                    var networkComponentSwitchgear = electricalNetworkComponent.ElectricalComponent as Switchgear;

                    var radius = 4f;
                    var ellipseWidth = DDREllipseWidth;
                    var ellipseHeight = DDREllipseHeight;
                    var smallCenterPoint = new Point(businessComponent.Bounding.Width / 2,
                        businessComponent.Bounding.Heigth / 2 * 5 / 6);
                    if (networkComponentHasMotorAttachedAbove)
                    {
                        smallCenterPoint = new Point(smallCenterPoint.X,
                            smallCenterPoint.Y - 20);
                    }

                    hasRcd = networkComponentSwitchgear.HasRcd.Value;
                    if (hasRcd)
                    {
                        var heigth = businessComponent.Bounding.Heigth / 2;
                        if (businessComponent.ComponentType == ComponentType.Switchgear || businessComponent.ComponentType == ComponentType.MotorLoadCircuitBreaker ||
                            businessComponent.ComponentType == ComponentType.ContactDDR)
                        {
                            heigth /= 2;
                        }

                        AddToBlock(block, ellipse(smallCenterPoint.X, smallCenterPoint.Y, ellipseWidth, ellipseHeight));
                        AddToBlock(block,
                            line(smallCenterPoint.X + ellipseWidth / 2, smallCenterPoint.Y,
                                smallCenterPoint.X + ellipseWidth * 3 / 4, smallCenterPoint.Y));
                        var offset = 0f;
                        if (networkComponentHasMotorAttachedAbove)
                        {
                            offset = 7;
                        }

                        AddToBlock(block,
                            line(smallCenterPoint.X + ellipseWidth * 3 / 4, smallCenterPoint.Y,
                                smallCenterPoint.X + ellipseWidth * 3 / 4,
                                smallCenterPoint.Y - (heigth / 3 - offset)));
                        AddToBlock(block,
                            line(smallCenterPoint.X + ellipseWidth * 3 / 4, smallCenterPoint.Y - (heigth / 3 - offset),
                                smallCenterPoint.X, smallCenterPoint.Y - (heigth / 3 - offset)));
                        verticesOfPolyline = new List<PolylineVertex>();
                        verticesOfPolyline.Add(new PolylineVertex(
                            convertPointCoordinateToDxf2f(new Point(
                                smallCenterPoint.X - radius, smallCenterPoint.Y - (heigth / 3 - offset)))));
                        verticesOfPolyline.Add(new PolylineVertex(
                            convertPointCoordinateToDxf2f(new Point(smallCenterPoint.X,
                                smallCenterPoint.Y - (heigth / 3 - offset) + radius / 2))));
                        verticesOfPolyline.Add(new PolylineVertex(
                            convertPointCoordinateToDxf2f(new Point(smallCenterPoint.X,
                                smallCenterPoint.Y - (heigth / 3 - offset) - radius / 2))));
                        AddToBlock(block, new Polyline(verticesOfPolyline, true));
                    }

                    var hasSplittedProtectionUpStreamSwitch =
                        networkComponentSwitchgear.HasSeparatedUpstreamProtection;
                    if (hasSplittedProtectionUpStreamSwitch)
                    {
                        AddToBlock(block,
                            line(businessComponent.Bounding.Width / 2, businessComponent.Bounding.Heigth / 2,
                                businessComponent.Bounding.Width / 2, businessComponent.Bounding.Heigth / 2 + 7));
                        AddToBlock(block,
                            line(businessComponent.Bounding.Width / 2, businessComponent.Bounding.Heigth / 2 + 7,
                                businessComponent.Bounding.Width * 3 / 4,
                                businessComponent.Bounding.Heigth / 2 + 7));
                        AddToBlock(block,
                            line(businessComponent.Bounding.Width * 3 / 4, businessComponent.Bounding.Heigth / 2 + 7,
                                businessComponent.Bounding.Width * 3 / 4,
                                businessComponent.Bounding.Heigth * 3 / 4 - 7));
                        AddToBlock(block,
                            line(businessComponent.Bounding.Width / 2, businessComponent.Bounding.Heigth * 3 / 4 - 7,
                                businessComponent.Bounding.Width * 3 / 4, businessComponent.Bounding.Heigth * 3 / 4 - 7));
                        AddToBlock(block,
                            line(businessComponent.Bounding.Width / 2, businessComponent.Bounding.Heigth * 3 / 4 - 7,
                                businessComponent.Bounding.Width / 2, businessComponent.Bounding.Heigth * 3 / 4));
                    }
                    else
                    {
                        AddToBlock(block, line(businessComponent.Bounding.Width / 2, businessComponent.Bounding.Heigth / 2,
                            businessComponent.Bounding.Width / 2, businessComponent.Bounding.Heigth * 3 / 4));
                    }

                    hasRcd = networkComponentSwitchgear.HasSeparatedContactor;
                    if (hasRcd)
                    {
                        AddToBlock(block,
                            line(businessComponent.Bounding.Width / 2, businessComponent.Bounding.Heigth * 3 / 4,
                                businessComponent.Bounding.Width / 2, businessComponent.Bounding.Heigth * 3 / 4 + 7));
                        AddToBlock(block,
                            line(businessComponent.Bounding.Width / 4, businessComponent.Bounding.Heigth * 3 / 4 + 7,
                                businessComponent.Bounding.Width / 2, businessComponent.Bounding.Heigth - 7));
                        AddToBlock(block,
                            line(businessComponent.Bounding.Width / 2, businessComponent.Bounding.Heigth - 7,
                                businessComponent.Bounding.Width / 2, businessComponent.Bounding.Heigth));
                        AddToBlock(block,
                            ellipse(businessComponent.Bounding.Width / 2,
                                businessComponent.Bounding.Heigth * 3 / 4 + 7 + radius / 2, radius, radius));
                    }
                    else
                    {
                        AddToBlock(block,
                            line(businessComponent.Bounding.Width / 2, businessComponent.Bounding.Heigth * 3 / 4,
                                businessComponent.Bounding.Width / 2, businessComponent.Bounding.Heigth));
                    }

                    hasRcd = networkComponentSwitchgear.IsReversing.Value;
                    if (hasRcd)
                    {
                        AddToBlock(block,
                            line(businessComponent.Bounding.Width / 2 + 15, businessComponent.Bounding.Heigth * 3 / 4,
                                businessComponent.Bounding.Width / 2 + 15,
                                businessComponent.Bounding.Heigth * 3 / 4 + 7));
                        AddToBlock(block,
                            line(businessComponent.Bounding.Width * 1 / 4 + 15,
                                businessComponent.Bounding.Heigth * 3 / 4 + 7,
                                businessComponent.Bounding.Width / 2 + 15, businessComponent.Bounding.Heigth - 7));
                        AddToBlock(block,
                            line(businessComponent.Bounding.Width / 2 + 15, businessComponent.Bounding.Heigth - 7,
                                businessComponent.Bounding.Width / 2 + 15, businessComponent.Bounding.Heigth));
                        AddToBlock(block,
                            ellipse(businessComponent.Bounding.Width / 2 - radius / 2 + 15 + radius / 2,
                                businessComponent.Bounding.Heigth * 3 / 4 + 7 + radius / 2, radius, radius));
                    }

                    if (networkComponentHasMotorAttachedAboveAndIsStartOrReversing)
                    {
                        AddToBlock(block,
                            line(businessComponent.Bounding.Width / 2 + 15,
                                businessComponent.Bounding.Heigth * 3 / 4,
                                businessComponent.Bounding.Width / 2 + 15,
                                businessComponent.Bounding.Heigth * 3 / 4 + 7));
                        AddToBlock(block,
                            line(businessComponent.Bounding.Width / 4 + 15,
                                businessComponent.Bounding.Heigth * 3 / 4 + 7,
                                businessComponent.Bounding.Width / 2 + 15, businessComponent.Bounding.Heigth - 7));
                        AddToBlock(block,
                            line(businessComponent.Bounding.Width / 2 + 15, businessComponent.Bounding.Heigth - 7,
                                businessComponent.Bounding.Width / 2 + 15, businessComponent.Bounding.Heigth));
                        AddToBlock(block,
                            ellipse(businessComponent.Bounding.Width / 2 - radius / 2 + 15 + radius / 2,
                                businessComponent.Bounding.Heigth * 3 / 4 + 7 + radius / 2, radius, radius));
                        AddToBlock(block,
                            line(businessComponent.Bounding.Width / 2 + 35, businessComponent.Bounding.Heigth * 3 / 4,
                                businessComponent.Bounding.Width / 2 + 35,
                                businessComponent.Bounding.Heigth * 3 / 4 + 7));
                        AddToBlock(block,
                            line(businessComponent.Bounding.Width / 4 + 35,
                                businessComponent.Bounding.Heigth * 3 / 4 + 7,
                                businessComponent.Bounding.Width / 2 + 35, businessComponent.Bounding.Heigth - 7));
                        AddToBlock(block,
                            line(businessComponent.Bounding.Width / 2 + 35, businessComponent.Bounding.Heigth - 7,
                                businessComponent.Bounding.Width / 2 + 35, businessComponent.Bounding.Heigth));
                        AddToBlock(block,
                            ellipse(businessComponent.Bounding.Width / 2 - radius / 2 + 35 + radius / 2,
                                businessComponent.Bounding.Heigth * 3 / 4 + 7 + radius / 2, radius, radius));
                        AddToBlock(block,
                            line(businessComponent.Bounding.Width / 2 + 35 - radius / 2, businessComponent.Bounding.Heigth * 3 / 4,
                                businessComponent.Bounding.Width / 2 + 35 + radius / 2, businessComponent.Bounding.Heigth * 3 / 4));
                        AddToBlock(block,
                            ellipse(businessComponent.Bounding.Width / 2 - radius / 2 + 35 + radius / 2,
                                businessComponent.Bounding.Heigth * 3 / 4 + 7 + radius / 2, radius, radius));
                        AddToBlock(block,
                            line(businessComponent.Bounding.Width / 2 + 15, businessComponent.Bounding.Heigth * 3 / 4,
                                businessComponent.Bounding.Width / 2, businessComponent.Bounding.Heigth * 3 / 4));
                        AddToBlock(block,
                            line(businessComponent.Bounding.Width / 2 + 15, businessComponent.Bounding.Heigth - 9,
                                businessComponent.Bounding.Width / 2 + 20, businessComponent.Bounding.Heigth - 9));
                        AddToBlock(block,
                            line(businessComponent.Bounding.Width / 2 + 25, businessComponent.Bounding.Heigth - 9,
                                businessComponent.Bounding.Width / 2 + 35 - 2, businessComponent.Bounding.Heigth - 9));
                        verticesOfPolyline = new List<PolylineVertex>();
                        verticesOfPolyline.Add(new PolylineVertex(
                            convertPointCoordinateToDxf2f(new Point(
                                businessComponent.Bounding.Width / 2 + 18, businessComponent.Bounding.Heigth - 12))));
                        verticesOfPolyline.Add(new PolylineVertex(
                            convertPointCoordinateToDxf2f(new Point(
                                businessComponent.Bounding.Width / 2 + 26, businessComponent.Bounding.Heigth - 12))));
                        verticesOfPolyline.Add(new PolylineVertex(
                            convertPointCoordinateToDxf2f(new Point(
                                businessComponent.Bounding.Width / 2 + 22, businessComponent.Bounding.Heigth - 6))));
                        AddToBlock(block, new Polyline(verticesOfPolyline, true));
                    }

                    break;
                }

                case ComponentType.Switch:
                    hasRcd =
                        (electricalNetworkComponent as NetSwitch).ElectricalComponent.HasRcd
                            .Value;
                    isConnectionPoints = false;
                    isCout = false;

                    foreach (BusinessConnectionPoint point in businessComponent.ClonedConnectionPoints.Values)
                    {
                        if (point.PointType == ConnectionPointType.Coupling)
                        {
                            isCout = true;
                            if (!point.IsRightCoupler)
                            {
                                isConnectionPoints = true;
                            }
                        }
                    }

                    if (isCout)
                    {
                        if (isConnectionPoints)
                        {
                            drawDxfLeftSwitch(block);
                            if (hasRcd)
                            {
                                drawRcd(block, OrientationTypes.HorizontalLeft, businessComponent,false);
                            }
                        }
                        else
                        {
                            drawDxfRightSwitch(block);
                            if (hasRcd)
                            {
                                drawRcd(block, OrientationTypes.HorizontalRight, businessComponent, false);
                            }
                        }
                    }
                    else
                    {
                        drawDxfSwitch(block);
                        if (hasRcd)
                        {
                            drawRcd(block, OrientationTypes.Vertical, businessComponent, false);
                        }
                    }

                    break;
                case ComponentType.Cable:

                    var networkComponentCable =
                        electricalNetworkComponent as NetCable;
                    var numberOfN = 0;
                    var numberOfP = 0;
                    var numberOfPE = 0;
                    var numberOfPEN = 0;
                    numberOfN += (networkComponentCable.ElectricalComponent.Conductors.Value &
                                  (int)CableConductors.N) == (int)CableConductors.N
                        ? 1
                        : 0;
                    numberOfP += (networkComponentCable.ElectricalComponent.Conductors.Value &
                                  (int)CableConductors.P1) == (int)CableConductors.P1
                        ? 1
                        : 0;
                    numberOfP += (networkComponentCable.ElectricalComponent.Conductors.Value &
                                  (int)CableConductors.P2) == (int)CableConductors.P2
                        ? 1
                        : 0;
                    numberOfP += (networkComponentCable.ElectricalComponent.Conductors.Value &
                                  (int)CableConductors.P3) == (int)CableConductors.P3
                        ? 1
                        : 0;
                    numberOfPE += (networkComponentCable.ElectricalComponent.Conductors.Value &
                                   (int)CableConductors.PE) == (int)CableConductors.PE
                        ? 1
                        : 0;
                    numberOfPEN += (networkComponentCable.ElectricalComponent.Conductors.Value &
                                    (int)CableConductors.PEN) == (int)CableConductors.PEN
                        ? 1
                        : 0;

                    if (networkComponentCable.OwnerFunctionalBlock.IsCouplerBlock())
                    {
                        drawHorizontalCable(businessComponent, block, numberOfN, numberOfP,
                            numberOfPE, numberOfPEN);
                    }
                    else
                    {
                        drawVerticalCable(businessComponent, block, numberOfN, numberOfP,
                            numberOfPE, numberOfPEN);
                    }

                    break;
                case ComponentType.DDR:
                case ComponentType.SynchronousGenerator:
                    AddToBlock(block, ellipse(20, 15, 30, 30));
                    AddToBlock(block, line(20, 30, 20, DDROFFSET));
                    var points = new List<Vector3f>();
                    points.Add(convertPointCoordinateToDxf3f(new Point(15, 15)));
                    points.Add(convertPointCoordinateToDxf3f(new Point(18, 12)));
                    points.Add(convertPointCoordinateToDxf3f(new Point(22, 18)));
                    points.Add(convertPointCoordinateToDxf3f(new Point(25, 15)));
                    AddToBlock(block, new Spline(points));
                    break;
                case ComponentType.Pecon:
                case ComponentType.Capacitor:
                    AddToBlock(block, line(20, 0, 20, 10));
                    AddToBlock(block, line(20, 10, 11, 23));
                    AddToBlock(block, line(9, 27, 0, 40));
                    AddToBlock(block, line(23, 40, 40, 40));
                    AddToBlock(block, line(0, 40, 18, 40));
                    AddToBlock(block, line(40, 40, 31, 27));
                    AddToBlock(block, line(29, 23, 20, 10));
                    AddToBlock(block, line(7, 20, 15, 26));
                    AddToBlock(block, line(5, 24, 13, 30));
                    AddToBlock(block, line(18, 35, 18, 45));
                    AddToBlock(block, line(23, 35, 23, 45));
                    AddToBlock(block, line(25, 26, 33, 20));
                    AddToBlock(block, line(28, 30, 36, 24));
                    break;

                case ComponentType.Fuse:
                case ComponentType.FuseCombinationUnit:
                    drawDxfFuseCombinationUnit(block, electricalNetworkComponent as NetFuseCombinationUnit);
                    if ((electricalNetworkComponent as NetFuseCombinationUnit).ElectricalComponent.HasRcd
                        .Value)
                    {
                        drawRcd(block, OrientationTypes.Vertical, businessComponent,true);
                    }

                    break;

                case ComponentType.ImaginaryLink:
                case ComponentType.BtsLink:
                    AddToBlock(block, ellipse(20, 2, 4, 4));
                    AddToBlock(block, ellipse(20, 58, 4, 4));
                    AddToBlock(block, line(18, 4, 18, 56));
                    AddToBlock(block, line(22, 4, 22, 56));
                    break;
                case ComponentType.Busbar:
                    if (electricalNetworkComponent != null && electricalNetworkComponent.OwnerFunctionalBlock
                            .IsCouplerBlock())
                    {
                        AddToBlock(block, line(1, 20, 1, 1));
                    }
                    else
                    {
                        AddToBlock(block, line(20, 0, 20, 10));
                    }

                    break;

                case ComponentType.MotorOperator:
                    AddToBlock(block, rectangle(5, 15, 30, 30));
                    AddToBlock(block, line(20, 0, 20, 15));
                    AddToBlock(block, line(5, 15, 35, 45));
                    AddToBlock(block, line(5, 45, 35, 15));
                    break;

                case ComponentType.MotorPushButton:
                case ComponentType.Lighting:
                    var offsetMotorPushButton = 4;
                    AddToBlock(block, line(20, 0, 20, 15));
                    AddToBlock(block, line(5 + offsetMotorPushButton, 15 + offsetMotorPushButton,
                        35 - offsetMotorPushButton,
                        45 - offsetMotorPushButton));
                    AddToBlock(block, line(35 - offsetMotorPushButton, 15 + offsetMotorPushButton,
                        5 + offsetMotorPushButton,
                        45 - offsetMotorPushButton));
                    AddToBlock(block, ellipse(20, 30, 30, 30));
                    break;

                case ComponentType.Source:
                case ComponentType.Socket:
                    AddToBlock(block, line(0, 20, 0, 0));
                    AddToBlock(block, line(0, 0, 40, 0));
                    AddToBlock(block, line(40, 0, 40, 20));
                    var pointsSource = new List<Vector3f>();
                    pointsSource.Add(convertPointCoordinateToDxf3f(new Point(0, 20)));
                    pointsSource.Add(convertPointCoordinateToDxf3f(new Point(20, 0)));
                    pointsSource.Add(convertPointCoordinateToDxf3f(new Point(40, 20)));
                    AddToBlock(block, new Spline(pointsSource));
                    break;

                case ComponentType.MotorBlock:
                case ComponentType.AsynchronousMotor:
                {
                    AddToBlock(block, ellipse(20, 60, 30, 30));
                    AddToBlock(block, line(15, 65, 15, 55));
                    AddToBlock(block, line(15, 55, 20, 60));
                    AddToBlock(block, line(20, 60, 25, 55));
                    AddToBlock(block, line(25, 55, 25, 65));

                    var motorModule =
                        electricalNetworkComponent.ElectricalComponent as AsynchronousMotor;
                    var startupTypeOfMotor = motorModule.StartupTypeOf.Value;
                    switch (startupTypeOfMotor)
                    {
                        case "SoftStarter":
                            AddToBlock(block, line(20, 0, 20, 10));
                            AddToBlock(block, line(20, 30, 20, 45));
                            AddToBlock(block, rectangle(0, 10, 40, 20));
                            AddToBlock(block, line(5, 20, 15, 20));
                            AddToBlock(block, line(25, 20, 35, 20));
                            AddToBlock(block, line(15, 15, 15, 25));
                            AddToBlock(block, line(25, 15, 25, 25));
                            AddToBlock(block, line(15, 15, 25, 20));
                            AddToBlock(block, line(15, 25, 25, 20));
                            break;

                        default:
                            AddToBlock(block, line(20, 0, 20, 45));
                            break;
                    }

                    break;
                }

                case ComponentType.VariableSpeedDrive:
                    AddToBlock(block, line(20, 0, 20, 15));
                    AddToBlock(block, rectangle(0, 15, 40, 25));
                    AddToBlock(block, line(20, 40, 20, 55));
                    AddToBlock(block, line(40, 15, 0, 40));

                    var points2 = new List<Vector3f>();
                    points2.Add(convertPointCoordinateToDxf3f(new Point(5, 25)));
                    points2.Add(convertPointCoordinateToDxf3f(new Point(8, 22)));
                    points2.Add(convertPointCoordinateToDxf3f(new Point(11, 27)));
                    points2.Add(convertPointCoordinateToDxf3f(new Point(14, 23)));
                    AddToBlock(block, new Spline(points2));

                    var points3 = new List<Vector3f>();
                    points3.Add(convertPointCoordinateToDxf3f(new Point(25, 35)));
                    points3.Add(convertPointCoordinateToDxf3f(new Point(28, 32)));
                    points3.Add(convertPointCoordinateToDxf3f(new Point(31, 37)));
                    points3.Add(convertPointCoordinateToDxf3f(new Point(34, 33)));
                    AddToBlock(block, new Spline(points3));
                    break;

                case ComponentType.Ats:
                case ComponentType.Ups:
                {
                    AddToBlock(block, line(15, 0, 15, 15));
                    AddToBlock(block, rectangle(5, 15, DDROFFSET, 30));
                    AddToBlock(block, line(45, 5, 45, 15));
                    AddToBlock(block, line(30, 45, 30, 60));
                    AddToBlock(block, line(5, 45, 55, 15));

                    Ups UpsMutualized =
                        electricalNetworkComponent.ElectricalComponent as Ups;
                    if (UpsMutualized.IsTransformerRequested.Value)
                    {
                        AddToBlock(block, ellipse(30, 75, 30, 30));
                        AddToBlock(block, ellipse(30, 90, 30, 30));
                    }
                    else
                    {
                        AddToBlock(block, line(30, 60, 30, 110));
                    }

                    if (UpsMutualized.IsMutualized)
                    {
                        AddToBlock(block, line(15, 5, 45, 5));
                    }

                    var pointsAts = new List<Vector3f>();
                    pointsAts.Add(convertPointCoordinateToDxf3f(new Point(15, 25)));
                    pointsAts.Add(convertPointCoordinateToDxf3f(new Point(18, 22)));
                    pointsAts.Add(convertPointCoordinateToDxf3f(new Point(21, 27)));
                    pointsAts.Add(convertPointCoordinateToDxf3f(new Point(24, 23)));
                    AddToBlock(block, new Spline(pointsAts));

                    var points4 = new List<Vector3f>();
                    points4.Add(convertPointCoordinateToDxf3f(new Point(35, 35)));
                    points4.Add(convertPointCoordinateToDxf3f(new Point(38, 32)));
                    points4.Add(convertPointCoordinateToDxf3f(new Point(41, 37)));
                    points4.Add(convertPointCoordinateToDxf3f(new Point(44, 33)));
                    AddToBlock(block, new Spline(points4));
                    break;
                }

                case ComponentType.VoltmeterConnection:
                    AddToBlock(block,
                        rectangle(0, 0, businessComponent.Bounding.Width, businessComponent.Bounding.Heigth));
                    break;

                case ComponentType.AmpereMeterConnection:
                    AddToBlock(block,
                        rectangle(0, 0, businessComponent.Bounding.Width, businessComponent.Bounding.Heigth));
                    break;

                case ComponentType.WattMeterConnection:
                    AddToBlock(block,
                        rectangle(0, 0, businessComponent.Bounding.Width, businessComponent.Bounding.Heigth));
                    break;

                case ComponentType.AvrIndicatorConnection:
                    AddToBlock(block,
                        rectangle(0, 0, businessComponent.Bounding.Width, businessComponent.Bounding.Heigth));
                    break;

                default:
                    var text = new Text(businessComponent.BusinessIdentifier.ToString(), Vector3f.Zero, 4);
                    AddToBlock(block, text);
                    AddToBlock(block,
                        rectangle(0, 0, businessComponent.Bounding.Width, businessComponent.Bounding.Heigth));
                    break;
            }


            return block;
        }

        private static void drawHorizontalCable(BusinessComponent businessComponent, Block block,
            int numberOfN,
            int numberOfP,
            int numberOfPE,
            int numberOfPEN)
        {
            float height = 20;
            float deltalineYoffset = 3;
            float deltalineXoffset = -3;
            float radius = 1;
            float pe = 4;

            AddToBlock(block, ellipse(2, 20, 4, 4));
            AddToBlock(block, ellipse(98, 20, 4, 4));
            AddToBlock(block, line(4, 20, 96, 20));
            if (numberOfP + numberOfN + numberOfPE + numberOfPEN > 0)
            {
                var bottomY = (businessComponent.Bounding.Width - height) / 2;
                var topX = (businessComponent.Bounding.Heigth -
                              (numberOfP + numberOfN * 2 + numberOfPE * 3 + numberOfPEN * 3 - 1) *
                              deltalineYoffset) / 2;
                int counter = 0;
                counter = 0;
                for (; counter < numberOfP; counter++)
                {
                    AddToBlock(block,
                        line(bottomY + counter * deltalineYoffset + deltalineXoffset, topX + height,
                            bottomY + counter * deltalineYoffset - deltalineXoffset, topX));
                }

                for (; counter < numberOfP + numberOfN; counter++)
                {
                    var ajout = (2 * counter - numberOfP + 1) * deltalineYoffset + 3;
                    AddToBlock(block,
                        line(bottomY + counter * deltalineYoffset + deltalineXoffset + ajout / 4, topX + height,
                            bottomY + counter * deltalineYoffset - deltalineXoffset + ajout / 4, topX));
                    AddToBlock(block,
                        ellipse(bottomY + counter * deltalineYoffset - deltalineXoffset + ajout / 4 - radius, topX,
                            2 * radius,
                            2 * radius));
                }

                for (; counter < numberOfP + numberOfN + numberOfPE; counter++)
                {
                    var ajout = (2 * (numberOfP + numberOfN - 1) - numberOfP + 1) *
                                  deltalineYoffset +
                                  (counter - (numberOfP + numberOfN) + 1) * 3 * deltalineYoffset + 3;
                    AddToBlock(block,
                        line(bottomY + ajout + deltalineXoffset * 2, topX + height,
                            bottomY + ajout + deltalineXoffset / 8, topX));
                    AddToBlock(block,
                        line(bottomY + ajout + deltalineXoffset / 8 - pe / 2, topX,
                            bottomY + ajout + deltalineXoffset / 8 + pe / 2, topX));
                }

                for (; counter < numberOfP + numberOfN + numberOfPE + numberOfPEN; counter++)
                {
                    var offset = (2 * (numberOfP + numberOfN - 1) - numberOfP + 1) *
                                   deltalineYoffset + (numberOfP + numberOfN + numberOfPE - 1 - (numberOfP + numberOfN) + 1) *
                                 3 * deltalineYoffset + (counter - (numberOfP + numberOfN + numberOfPE) + 1) *
                                 3 * deltalineYoffset +
                                 3;
                    AddToBlock(block,
                        line(bottomY + offset + deltalineXoffset * 2, topX + height, bottomY + offset - deltalineXoffset,
                            topX - height / 2));
                    AddToBlock(block,
                        ellipse(bottomY + offset + deltalineXoffset + radius + 1, topX - radius,
                            2 * radius,
                            2 * radius));
                    AddToBlock(block,
                        line(bottomY + offset - deltalineXoffset - pe / 2, topX - height / 2,
                            bottomY + offset - deltalineXoffset + pe / 2, topX - height / 2));
                }
            }
        }

        private static void drawVerticalCable(BusinessComponent businessComponent, Block block,
            int numberOfN,
            int numberOfP,
            int numberOfPE,
            int numberOfPEN)
        {
            float width = 20;
            float deltaLineXoffset = 3;
            float deltatineYoffset = -3;
            float radius = 1;
            float pe = 4;
            AddToBlock(block, ellipse(20, 2, 4, 4));
            AddToBlock(block, ellipse(20, 58, 4, 4));
            AddToBlock(block, line(20, 4, 20, 56));
            if (numberOfP + numberOfN + numberOfPE + numberOfPEN > 0)
            {
                var topLeftX = (businessComponent.Bounding.Width - width) / 2;
                var topLeftY = (businessComponent.Bounding.Heigth -
                               (numberOfP + numberOfN * 2 + numberOfPE * 3 + numberOfPEN * 3 - 1) *
                               deltaLineXoffset) / 2;
                int counter = 0;
                counter = 0;
                for (; counter < numberOfP; counter++)
                {
                    AddToBlock(block, line(topLeftX, topLeftY + counter * deltaLineXoffset + deltatineYoffset,
                        topLeftX + width, topLeftY + counter * deltaLineXoffset - deltatineYoffset));
                }

                for (; counter < numberOfP + numberOfN; counter++)
                {
                    var offset = (2 * counter - numberOfP + 1) * deltaLineXoffset;
                    AddToBlock(block, line(topLeftX, topLeftY + offset + deltatineYoffset,
                        topLeftX + width,
                        topLeftY + offset - deltatineYoffset));
                    AddToBlock(block,
                        ellipse(topLeftX + width, topLeftY + offset - deltatineYoffset, 2 * radius, 2 * radius));
                }

                for (; counter < numberOfP + numberOfN + numberOfPE; counter++)
                {
                    var offset = (2 * (numberOfP + numberOfN - 1) - numberOfP + 1) *
                                   deltaLineXoffset +
                                   (counter - (numberOfP + numberOfN) + 1) * 3 * deltaLineXoffset;
                    AddToBlock(block, line(topLeftX, topLeftY + offset + deltatineYoffset,
                        topLeftX + width,
                        topLeftY + offset - deltatineYoffset));
                    AddToBlock(block, line(topLeftX + width, topLeftY + offset - deltatineYoffset - pe / 2,
                        topLeftX + width,
                        topLeftY + offset - deltatineYoffset + pe / 2));
                }

                for (; counter < numberOfP + numberOfN + numberOfPE + numberOfPEN; counter++)
                {
                    var offset = (2 * (numberOfP + numberOfN - 1) - numberOfP + 1) *
                                   deltaLineXoffset + (numberOfP + numberOfN + numberOfPE - 1 - (numberOfP + numberOfN) + 1) *
                                 3 * deltaLineXoffset + (counter - (numberOfP + numberOfN + numberOfPE) + 1) *
                                 3 * deltaLineXoffset;
                    AddToBlock(block, line(topLeftX, topLeftY + offset + deltatineYoffset, topLeftX + width * 3 / 2,
                        topLeftY + offset - deltatineYoffset * 2));
                    AddToBlock(block, ellipse(topLeftX + width, topLeftY + offset - deltatineYoffset, 2 * radius,
                        2 * radius));
                    AddToBlock(block,
                        line(topLeftX + width * 3 / 2, topLeftY + offset - deltatineYoffset * 2 - pe / 2,
                            topLeftX + width * 3 / 2, topLeftY + offset - deltatineYoffset * 2 + pe / 2));
                }
            }
        }

        private static void drawDxfRightSwitch(Block block)
        {
        }

        private static void drawDxfLeftSwitch(Block block)
        {
            AddToBlock(block, line(1, 1, 1, 20));
            AddToBlock(block, line(1, 20, 20, 20));
            AddToBlock(block, line(20, 30, 40, 20));
            AddToBlock(block, line(40, 20, 100, 20));
            AddToBlock(block, line(20, DDREllipseWidth, 20, 24));
            AddToBlock(block, ellipse(24, 20, 6, 6));
        }

        private static void drawDxfSwitch(Block block)
        {
            AddToBlock(block, line(20, 0, 20, 20));
            AddToBlock(block, line(10, 20, 20, 40));
            AddToBlock(block, line(20, 40, 20, 60));
            AddToBlock(block, line(DDREllipseWidth, 20, 24, 20));
            AddToBlock(block, ellipse(20, 23, 6, 6));
        }

        private static void drawDxfrightCircuitBreaker(Block block)
        {
            AddToBlock(block, line(0, 20, 60, 20));
            AddToBlock(block, line(60, 15, 60, 25));
            AddToBlock(block, line(60, 30, 80, 20));
            AddToBlock(block, line(80, 20, 100, 20));
            AddToBlock(block, line(100, 0, 100, 20));
            AddToBlock(block, line(45, 25, 55, 15));
            AddToBlock(block, line(45, 15, 55, 25));
        }

        private static void drawDxfLeftCircuitBreaker(Block block)
        {
            AddToBlock(block, line(1, 1, 1, 20));
            AddToBlock(block, line(1, 20, 20, 20));
            AddToBlock(block, line(20, 15, 20, 25));
            AddToBlock(block, line(20, 30, 40, 20));
            AddToBlock(block, line(40, 20, 100, 20));
            AddToBlock(block, line(5, 15, 15, 25));
            AddToBlock(block, line(5, 25, 15, 15));
        }

        private static void drawDxfCircuitBreaker(Block block, NetCircuitBreaker netCircuitBreaker)
        {
            if (netCircuitBreaker.ElectricalComponent.ComponentChangeChoice.ToString() !=
                SwitchgearChoice.D.ToString() && netCircuitBreaker.ElectricalComponent.ComponentChangeChoice.ToString() != SwitchgearChoice.None.ToString())
            {
                AddToBlock(block, line(20, 0, 20, 20));
                AddToBlock(block, line(15, 5, 25, 15));
                AddToBlock(block, line(15, 15, 25, 5));
                AddToBlock(block, line(15, 20, 25, 20));
                AddToBlock(block, line(10, 20, 20, 40));
                AddToBlock(block, line(20, 40, 20, 60));
            }
            else
            {
                AddToBlock(block, line(20, 0, 20, 60));
            }
        }

        private static void drawDxfFuseCombinationUnit(Block block, NetFuseCombinationUnit netFuse)
        {
            if (netFuse.ElectricalComponent.ComponentChangeChoice.ToString() != SwitchgearChoice.D.ToString() && netFuse.ElectricalComponent.ComponentChangeChoice.ToString() != SwitchgearChoice.None.ToString())
            {
                AddToBlock(block, line(20, 0, 20, 5));
                AddToBlock(block, line(10, 5, 20, 25));
                AddToBlock(block, line(20, 25, 20, 60));
                AddToBlock(block, line(DDREllipseWidth, 5, 24, 5));
                AddToBlock(block, ellipse(20, 7, 3, 3));
                AddToBlock(block, rectangle(DDREllipseWidth, 38, 8, DDREllipseWidth));
            }
            else
            {
                AddToBlock(block, line(20, 0, 20, 60));
            }
        }

        private static void AddToBlock(Block block, IEntityObject entityObject)
        {
            AddToBlock(block, entityObject, AciColor.ByBlock);
        }

        private static void AddToBlock(Block block, IEntityObject entityObject, AciColor color)
        {
            if (block != null && entityObject != null)
            {
                entityObject.Color = color;
                block.Entities.Add(entityObject);
            }
            else
            {
                throw new ArgumentNullException(nameof(block));
            }
        }

        private static void drawRcd(Block block, OrientationTypes OrientationType, BusinessComponent businessComponent, bool isFuse)
        {
            float orientationX;
            float orientationY;
            List<PolylineVertex> verticesOfPolyline;
            switch (OrientationType)
            {
                case OrientationTypes.HorizontalLeft:
                    orientationX = businessComponent.Bounding.Width * 3 / 6;
                    orientationY = businessComponent.Bounding.Heigth / 2;
                    break;
                case OrientationTypes.HorizontalRight:
                    orientationX = businessComponent.Bounding.Width * 9 / 10;
                    orientationY = businessComponent.Bounding.Heigth / 2;
                    break;
                default:
                    orientationX = businessComponent.Bounding.Width / 2;
                    orientationY = businessComponent.Bounding.Heigth * 5 / 6;
                    break;
            }

            switch (OrientationType)
            {
                case OrientationTypes.HorizontalLeft:
                case OrientationTypes.HorizontalRight:
                    AddToBlock(block, ellipse(orientationX, orientationY, DDREllipseHeight, DDREllipseWidth));
                    AddToBlock(block, line(orientationX, orientationY - DDREllipseHeight, orientationX,
                        orientationY - businessComponent.Bounding.Heigth / 4));
                    AddToBlock(block,
                        line(orientationX, orientationY - businessComponent.Bounding.Heigth / 4,
                            (orientationX - businessComponent.Bounding.Width / 5),
                            (orientationY - businessComponent.Bounding.Heigth / 4)));
                    AddToBlock(block, line((orientationX - businessComponent.Bounding.Width / 5),
                        (orientationY - businessComponent.Bounding.Heigth / 4),
                        (orientationX - businessComponent.Bounding.Width / 5), orientationY));
                    verticesOfPolyline = new List<PolylineVertex>();
                    verticesOfPolyline.Add(new PolylineVertex(
                        convertPointCoordinateToDxf2f(new Point(
                            (orientationX - businessComponent.Bounding.Width / 5 - DDRLINEHOFFSET / 2),
                            orientationY))));
                    verticesOfPolyline.Add(new PolylineVertex(
                        convertPointCoordinateToDxf2f(new Point(
                            (orientationX - businessComponent.Bounding.Width / 5 + DDRLINEHOFFSET / 2),
                            orientationY))));
                    verticesOfPolyline.Add(new PolylineVertex(
                        convertPointCoordinateToDxf2f(new Point(
                            (orientationX - businessComponent.Bounding.Width / 5),
                            orientationY + DDRLINEHOFFSET))));
                    AddToBlock(block, new Polyline(verticesOfPolyline, true));
                    break;

                case OrientationTypes.Vertical:
                    AddToBlock(block, ellipse(orientationX, orientationY, DDREllipseWidth, DDREllipseHeight));
                    AddToBlock(block, line(orientationX + DDREllipseHeight, orientationY,
                        orientationX + DDREllipseWidth * 3 / 4,
                        orientationY));
                    var offset = 0f;
                    if (isFuse)
                    {
                        offset = 7f;
                    }
                    AddToBlock(block, line(orientationX + DDREllipseWidth * 3 / 4, orientationY,
                        orientationX + DDREllipseWidth * 3 / 4,
                        orientationY - businessComponent.Bounding.Heigth / 3 + offset));
                    AddToBlock(block,
                        line(orientationX + DDREllipseWidth * 3 / 4, orientationY - businessComponent.Bounding.Heigth / 3 + offset,
                            orientationX, orientationY - businessComponent.Bounding.Heigth / 3 + offset));
                    verticesOfPolyline = new List<PolylineVertex>();
                    verticesOfPolyline.Add(new PolylineVertex(
                        convertPointCoordinateToDxf2f(new Point(orientationX - DDRLINEHOFFSET,
                            orientationY - businessComponent.Bounding.Heigth / 3 + offset))));
                    verticesOfPolyline.Add(new PolylineVertex(
                        convertPointCoordinateToDxf2f(new Point(orientationX,
                            orientationY - businessComponent.Bounding.Heigth / 3 + offset + DDRLINEVOFFSET))));
                    verticesOfPolyline.Add(new PolylineVertex(
                        convertPointCoordinateToDxf2f(new Point(orientationX,
                            orientationY - businessComponent.Bounding.Heigth / 3 +
                            offset - DDRLINEVOFFSET))));
                    AddToBlock(block, new Polyline(verticesOfPolyline, true));
                    break;
            }
        }

        private static Vector2f convertPointCoordinateToDxf2f(Point syncfusionPoint)
        {
            return new Vector2f(syncfusionPoint.X, -syncfusionPoint.Y);
        }

        private static Vector3f convertPointCoordinateToDxf3f(Point syncfusionPoint)
        {
            return new Vector3f(syncfusionPoint.X, -syncfusionPoint.Y, 0f);
        }

        private static IEntityObject rectangle(float topLeftX, float topLeftY, float width, float height)
        {
            List<PolylineVertex> polylineVertices = new List<PolylineVertex>();
            var diagramTopLeft = convertPointCoordinateToDxf2f(new Point(topLeftX, topLeftY));
            polylineVertices.Add(new PolylineVertex(diagramTopLeft));
            polylineVertices.Add(new PolylineVertex(new Vector2f(diagramTopLeft.X + width, diagramTopLeft.Y)));
            polylineVertices.Add(new PolylineVertex(new Vector2f(diagramTopLeft.X + width, diagramTopLeft.Y - height)));
            polylineVertices.Add(new PolylineVertex(new Vector2f(diagramTopLeft.X, diagramTopLeft.Y - height)));

            return new Polyline(polylineVertices, true);
        }

        private static IEntityObject line(float startPointX, float startPointY, float endPointX, float endPointY)
        {
            List<PolylineVertex> polylineVertices = new List<PolylineVertex>();
            var diagramStartPoint =
                convertPointCoordinateToDxf2f(new Point(startPointX, startPointY));
            var diagramEndPoint =
                convertPointCoordinateToDxf2f(new Point(endPointX, endPointY));
            polylineVertices.Add(new PolylineVertex(diagramStartPoint));
            polylineVertices.Add(new PolylineVertex(diagramEndPoint));

            return new Polyline(polylineVertices, true);
        }

        private static IEntityObject ellipse(float centerX, float centerY, float xAxis1, float yAxis1)
        {
            float xAxis = xAxis1;
            float yAxis = yAxis1;
            float rotation = 0;
            if (xAxis1 < yAxis1)
            {
                xAxis = yAxis1;
                yAxis = xAxis1;
                rotation = 90;
            }

            var ellipse = new Ellipse(
                convertPointCoordinateToDxf3f(new Point(centerX, centerY)), xAxis, yAxis);

            ellipse.Rotation = rotation;
            return ellipse;
        }

        private static void AddAnnotationToBlock(Block block, float annotationX, float annotationY, float annotationWidth,
            float annotationHieght, string annotationText)
        {
            var fontHeight = 5f;
            var fontWidth = fontHeight * 0.8f;
            var borderMargin = 2f;
            var annotationWidthComputed = annotationWidth * 0.8f;

            annotationText = annotationText.Replace("∆", "Delta ");
            annotationText = annotationText.Replace("Σ", "");

            var lines = annotationText.Split(new[] {"\r\n", "\r", "\n"}, StringSplitOptions.None);
            var count = 1 ;
            foreach (string line in lines)
            {
                if (!string.IsNullOrEmpty(line)) {

                    if (line.Length * fontWidth > annotationWidthComputed)
                        annotationWidthComputed = line.Length * fontWidth;

                    var text = new Text(line,
                        convertPointCoordinateToDxf3f(new Point(annotationX,
                            annotationY + (fontHeight + 1) * count)), fontHeight, TextStyle.Default);
                    AddToBlock(block, text, AciColor.Default);
                    count++;
                }
            }
            if (count > 1) {
                AddToBlock(block, rectangle(annotationX - borderMargin, annotationY - borderMargin, annotationWidthComputed + 2 * borderMargin, count * fontHeight + 2 * borderMargin),
                    AciColor.LightGrey);
            }
        }
    }
}
