/*
 * Records the position and size of selected diagram components, and the horizontal positions of
 * their connection points, in two dictionaries keyed by Guid. The abstract base stores, for each
 * non-fake component, its top-left point and bounding size. When a linked fake component sits in
 * the same complex component, its geometry is nested inside. Each subclass first runs the base
 * capture, which clears both dictionaries, and then records connections found through
 * Session.CurrentShematic. The switch storage keeps links touching a BusbarCollectorPoiont or
 * FeederCollectorPoiont point, and the clipboard keeps links from an Output point whose other end
 * belongs to the selection.
 */
using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;
using JaldeMex.CustomerSoftware.SRP.Diagram.Components;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller
{
    #region BusinessComponentGeometricalData

    /// <summary>
    /// Holds one component's top-left point and size, with no setters. The optional link holds a
    /// fake component's data, which is itself built with a null link, so nesting here is one level
    /// deep.
    /// </summary>
    internal class BusinessComponentGeometricalData
    {
        #region Constructor

        internal BusinessComponentGeometricalData(Point point, Size size, BusinessComponentGeometricalData linkedBusinessComponentGeometricalData)
        {
            this.point = point;
            this.size = size;
            this.linkedBusinessComponentGeometricalData = linkedBusinessComponentGeometricalData;
        }

        #endregion Constructor

        #region Properties

        public Point Point
        {
            get { return point; }
        }
        public Size Size
        {
            get { return size; }
        }
        public BusinessComponentGeometricalData LinkedBusinessComponentGeometricalData
        {
            get { return linkedBusinessComponentGeometricalData; }
        }

        #endregion Properties

        #region Data Members

        private Point point;
        private Size size;
        private BusinessComponentGeometricalData linkedBusinessComponentGeometricalData;

        #endregion Data Members
    }

    #endregion BusinessComponentGeometricalData

    #region BusinessConnectionGeometricalData

    /// <summary>
    /// Describes one connection by the identifiers of the components at both ends and the point
    /// type and horizontal position at each end, all fixed by the constructor.
    /// </summary>
    public class BusinessConnectionGeometricalData
    {
        #region Constructor

        public BusinessConnectionGeometricalData(Guid outputComponent, Guid inputComponent, ConnectionPosition outputConnectionPosition, ConnectionPosition inputConnectionPosition)
        {
            this.inputConnectionPosition = inputConnectionPosition;
            this.outputConnectionPosition = outputConnectionPosition;
            this.outputComponent = outputComponent;
            this.inputComponent = inputComponent;

        }

        #endregion Constructor

        #region Properties

        public ConnectionPosition InputConnectionPosition
        {
            get { return inputConnectionPosition; }
        }
        public ConnectionPosition OutputConnectionPosition
        {
            get { return outputConnectionPosition; }
        }
        public Guid OutputComponent
        {
            get { return outputComponent; }
        }
        public Guid InputComponent
        {
            get { return inputComponent; }
        } 
        #endregion Properties

        #region Data Members

        ConnectionPosition inputConnectionPosition;
        ConnectionPosition outputConnectionPosition;
        Guid outputComponent;
        Guid inputComponent;

        #endregion Data Members
    }

    /// <summary>
    /// Keeps only a point type and one horizontal coordinate; the point's vertical coordinate is
    /// not stored.
    /// </summary>
    public class ConnectionPosition
    {
        #region Constructor

        public ConnectionPosition(ConnectionPointType connectionPointType, float position)
        {
            this.connectionPointType = connectionPointType;
            this.position = position;
        
        }
        #endregion Constructor

        #region Properties

        public float Position
        {
            get { return position; }
        }

        public ConnectionPointType ConnectionPointType
        {
            get { return connectionPointType; }
        }
        #endregion Properties

        #region Data Members

        ConnectionPointType connectionPointType;
        float position;

        #endregion Data Members

    }
    #endregion BusinessConnectionGeometricalData


    #region GUIFunctionalBlockStorage

    abstract class GUIFunctionalBlockStorage
    {

        #region Protected Members

        /// <summary>
        /// Both dictionaries are handed out by reference through the properties below, so callers
        /// see the same instances that KeepGeometricalDatas clears and refills.
        /// </summary>
        protected Dictionary<Guid, BusinessComponentGeometricalData> copiedSimpleComponentGeometricalDatas = new Dictionary<Guid, BusinessComponentGeometricalData>();
        protected Dictionary<Guid, BusinessConnectionGeometricalData> copiedConnectionPositions = new Dictionary<Guid, BusinessConnectionGeometricalData>();

        #endregion Protected Members

        #region Protected Constructor

        protected GUIFunctionalBlockStorage()
        {
        }

        #endregion Protected Constructor

        #region Properties

        internal Dictionary<Guid, BusinessComponentGeometricalData> SimpleComponentGeometricalDatas
        {
            get { return copiedSimpleComponentGeometricalDatas; }
        }
        internal Dictionary<Guid, BusinessConnectionGeometricalData> ConnectionPositions
        {
            get { return copiedConnectionPositions; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Clears both dictionaries; the second goes through the property, which returns the same
        /// field.
        /// </summary>
        internal void Clear()
        {
            copiedSimpleComponentGeometricalDatas.Clear();
            ConnectionPositions.Clear();
        }

        /// <summary>
        /// Clears first, so each call replaces the data captured earlier. Dictionary.Add throws
        /// ArgumentException if the same business identifier comes up twice.
        /// </summary>
        internal virtual void KeepGeometricalDatas(Dictionary<Guid, BusinessComplexeComponent> businessComplexeComponentToCopy)
        {
            Clear();
            foreach (BusinessComplexeComponent businessComplexeComponent in businessComplexeComponentToCopy.Values)
            {
                foreach (KeyValuePair<Guid, BusinessComponent> component in businessComplexeComponent.ClonedBusinessComponents)
                {
                    // Fake components get no entry of their own; their geometry is kept only
                    // nested under the real component linked to them.
                    if (!component.Value.IsFake)
                    {
                        // If the linked fake is not among this complex component's clones, the
                        // component is stored without a link, the same as an unlinked one.
                        if (component.Value.IsLinkedToFake && businessComplexeComponent.ClonedBusinessComponents.ContainsKey(component.Value.LinkedBusinessComponentIdentifier))
                        {
                            BusinessComponent fake = businessComplexeComponent.ClonedBusinessComponents[component.Value.LinkedBusinessComponentIdentifier];
                            copiedSimpleComponentGeometricalDatas.Add(component.Value.BusinessIdentifier,
                            new BusinessComponentGeometricalData(component.Value.TopLeft,
                            component.Value.Bounding, new BusinessComponentGeometricalData(fake.TopLeft, fake.Bounding, null)));
                        }
                        else
                        {
                            copiedSimpleComponentGeometricalDatas.Add(component.Value.BusinessIdentifier,
                            new BusinessComponentGeometricalData(component.Value.TopLeft,
                            component.Value.Bounding, null));
                        }
                    }
                }
            }
        }

        #endregion Methods

    } 

    #endregion GUIFunctionalBlockStorage

    #region GUISwitchComponenFunctionalBlockStorage

    internal class GUISwitchComponenFunctionalBlockStorage : GUIFunctionalBlockStorage
    {
        internal override void KeepGeometricalDatas(Dictionary<Guid, BusinessComplexeComponent> businessComplexeComponentToCopy)
        {
            base.KeepGeometricalDatas(businessComplexeComponentToCopy);
            foreach (BusinessComplexeComponent businessComplexeComponent in businessComplexeComponentToCopy.Values)
            {
                foreach (BusinessConnectionPoint currentConnectionPoint in businessComplexeComponent.ClonedConnectionPoints.Values)
                {
                    // Connections are resolved through the shared current schematic rather than
                    // the selection, so the other end may belong to a component outside the copied
                    // set.
                    BusinessConnectionPoint oppositeConnectionPoint = Session.CurrentShematic.GetOppositeConnectedConnectionPoint(currentConnectionPoint);
                    // A point with no opposite point, or whose opposite owner is not among the
                    // schematic's cloned components, is skipped.
                    if (oppositeConnectionPoint != null && Session.CurrentShematic.ClonedBusinessComponents.ContainsKey(oppositeConnectionPoint.OwnerIdentifier))
                    {
                        BusinessComponent oppositeOwnerComponent = Session.CurrentShematic.ClonedBusinessComponents[oppositeConnectionPoint.OwnerIdentifier];
                        // The current point's owner is looked up without a ContainsKey check, so
                        // it must be among the schematic's cloned components or the indexer throws
                        // KeyNotFoundException.
                        BusinessComponent currentOwnerComponent = Session.CurrentShematic.ClonedBusinessComponents[currentConnectionPoint.OwnerIdentifier];
                        // The entry is keyed by the collector-side point, and that side's owner is
                        // stored as InputComponent. Links where neither end is a collector point
                        // are ignored.
                        if (currentConnectionPoint.PointType == ConnectionPointType.BusbarCollectorPoiont || currentConnectionPoint.PointType == ConnectionPointType.FeederCollectorPoiont)
                        {
                            // Example: a BusbarCollectorPoiont point at TopLeft.X 40, linked to an
                            // Output point of component C at TopLeft.X 10, gives an entry keyed by
                            // the collector point's id. It holds OutputComponent C, InputComponent
                            // the collector's owner, and the positions (Output, 10) and
                            // (BusbarCollectorPoiont, 40).
                            copiedConnectionPositions.Add(currentConnectionPoint.BusinessIdentifier,
                            new BusinessConnectionGeometricalData(oppositeOwnerComponent.BusinessIdentifier, currentConnectionPoint.OwnerIdentifier,
                            new ConnectionPosition(oppositeConnectionPoint.PointType, oppositeConnectionPoint.TopLeft.X),
                            new ConnectionPosition(currentConnectionPoint.PointType, currentConnectionPoint.TopLeft.X)));
                        }
                        else
                            if (oppositeConnectionPoint.PointType == ConnectionPointType.BusbarCollectorPoiont || oppositeConnectionPoint.PointType == ConnectionPointType.FeederCollectorPoiont)
                            {
                                copiedConnectionPositions.Add(oppositeConnectionPoint.BusinessIdentifier,
                                new BusinessConnectionGeometricalData(currentOwnerComponent.BusinessIdentifier, oppositeConnectionPoint.OwnerIdentifier,
                                new ConnectionPosition(currentConnectionPoint.PointType, currentConnectionPoint.TopLeft.X),
                                new ConnectionPosition(oppositeConnectionPoint.PointType, oppositeConnectionPoint.TopLeft.X)));
                            }
                    }
                }
            }
        }
    }

    #endregion GUISwitchComponenFunctionalBlockStorage

    #region GUIDiagramClipboard

    class GUIDiagramClipboard : GUIFunctionalBlockStorage
    {


        /// <summary>
        /// Keeps only connections that leave an Output point of the selection and end on a
        /// component whose owner is also in the selection, so links to the rest of the diagram are
        /// dropped.
        /// </summary>
        internal override void KeepGeometricalDatas(Dictionary<Guid, BusinessComplexeComponent> businessComplexeComponentToCopy)
        {
            base.KeepGeometricalDatas(businessComplexeComponentToCopy);
            foreach (BusinessComplexeComponent businessComplexeComponent in businessComplexeComponentToCopy.Values)
            {
                foreach (BusinessConnectionPoint currentConnectionPoint in businessComplexeComponent.ClonedConnectionPoints.Values)
                {
                    if (currentConnectionPoint.PointType == ConnectionPointType.Output)
                    {
                        BusinessConnectionPoint oppositeConnectionPoint = Session.CurrentShematic.GetOppositeConnectedConnectionPoint(currentConnectionPoint);
                        if (oppositeConnectionPoint != null && Session.CurrentShematic.ClonedBusinessComponents.ContainsKey(oppositeConnectionPoint.OwnerIdentifier))
                        {
                            BusinessComponent oppositeOwnerComponent = Session.CurrentShematic.ClonedBusinessComponents[oppositeConnectionPoint.OwnerIdentifier];
                            //if the owner of the opposite connection point is in the selection
                            if (businessComplexeComponentToCopy.ContainsKey(oppositeOwnerComponent.OwnerComponent.BusinessIdentifier))
                            {
                                // Keyed by this output point's id. The first position holds the
                                // opposite point's X with type Input and the second holds this
                                // point's X with type Output, whatever the opposite point's actual
                                // type is.
                                copiedConnectionPositions.Add(currentConnectionPoint.BusinessIdentifier,
                                new BusinessConnectionGeometricalData(oppositeOwnerComponent.BusinessIdentifier, currentConnectionPoint.OwnerIdentifier,
                                new ConnectionPosition(ConnectionPointType.Input, oppositeConnectionPoint.TopLeft.X),
                                new ConnectionPosition(ConnectionPointType.Output, currentConnectionPoint.TopLeft.X)));
                            }
                        }
                    }
                }
            }

        }

    } 

    #endregion
}
