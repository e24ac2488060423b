using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.MVC;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.SRPNodes;
using Syncfusion.Windows.Forms.Diagram;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram
{
    [Serializable]
    public class SRPResizeableCircuit : SRPCircuit, ISRPResizeable, ISRPDrawingChangeWhenSelected
    {
        /// <summary>
        /// Pairs a component with its bounding rectangle in model coordinates, so the rectangle can
        /// be sorted by X while the component is still known.
        /// </summary>
        internal class BoudingRectangleForComponent
        {
            internal RectangleF BoundingRectangle;
            internal SRPComponent Component;
            internal BoudingRectangleForComponent(RectangleF BoundingRectangle, SRPComponent Component)
            {
                this.BoundingRectangle = BoundingRectangle;
                this.Component = Component;
            }
        }

        private SRPResizeableComponent resizeableComponent;

        /// <summary>
        /// The circuit is built with an annotation offset of (-45, -35) and a fixed value of 100.
        /// Its outline is computed by BoundingPath from the resizeable component and the components
        /// attached to it.
        /// </summary>
        public SRPResizeableCircuit(SizeF size, SRPCircuitTypes circuitType, SortedDictionary<int, SRPComponent> components, bool displayName) : base(size, circuitType, components, new SizeF(-45, -35), 100, false, displayName,false)
        {
            // If several components are SRPResizeableComponent, the last one enumerated wins. If
            // none is, the field stays null and BoundingPath returns null.
            foreach (SRPComponent component in this.SrpComponents.Values)
            {
                SRPResizeableComponent resizeableComponent = component as SRPResizeableComponent;
                if (resizeableComponent != null)
                {
                    this.resizeableComponent = resizeableComponent;
                    // The component is renamed so it can be found by a fixed name, whatever name
                    // it was created with.
                    this.resizeableComponent.Name = "resizeableComponent";
                }
            }
        }

        public SRPResizeableComponent ResizeableComponent
        {
            get { return this.resizeableComponent; }
        }

        #region Cloning

        /// <summary>
        /// Clones the specified source and ask the Complete clone
        /// </summary>
        /// <param name="source">The source.</param>
        public SRPResizeableCircuit( SRPResizeableCircuit source ) : this( source, true ) {}

        /// <summary>
        /// Clones the specified source the specified complete.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="complete">if set to <c>true</c> [complete].</param>
        public SRPResizeableCircuit(SRPResizeableCircuit source, bool complete) : base(source, complete)
        {
            // The base copy constructor has already cloned the components, so the reference is
            // looked up again by IdInCircuit. This keeps it pointing at the copy, not at the
            // source's component. The source's resizeable component must not be null here.
            this.resizeableComponent = GetComponentById(source.resizeableComponent.IdInCircuit) as SRPResizeableComponent;
        }

        #endregion Cloning

        #region Serialization
        /// <summary>
        /// Initializes a new instance from serialized data
        /// </summary>
        /// <param name="info">The Serialisation info to get data</param>
        /// <param name="context">THe serialisation context</param>
        protected SRPResizeableCircuit(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {}

        /// <summary>
        /// Binds the resizeable component again once the children are restored; the component
        /// table is not serialized, but the child keeps the name the constructor gave it.
        /// </summary>
        protected override void OnDeserialized()
        {
            base.OnDeserialized();
            this.resizeableComponent = this.GetChildByName("resizeableComponent") as SRPResizeableComponent;
        }

        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The SerializationInfo to populate with data. </param>
        /// <param name="context">The destination for this serialization. </param>
        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        #endregion Serialization

        /// <summary>
        /// Provides an implementation for System.ICloneable.Clone()
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            return new SRPResizeableCircuit(this);
        }

        /// <summary>
        /// Creates a partial copy (ie without Root, Child, Ports and Behaviors filled) of the object
        /// </summary>
        /// <returns>A partial copy of the objects completed by a reference to the copy</returns>
        public override object PartialClone()
        {
            return new SRPResizeableCircuit(this, false);
        }

        #region ISRPResizeable Members

        /// <summary>
        /// Intentionally empty: the outline follows the attached components in BoundingPath rather
        /// than a stored size.
        /// </summary>
        public void UpdatePositionAndSize(PointF pinPoint, SizeF newSize)
        { }

        public void UpdateSize(SizeF newSize)
        { }

        public void UpdatePosition(PointF pinPoint)
        { }

        /// <summary>
        /// The ports belong to the resizeable component, so connection points are added and moved there.
        /// </summary>
        public SRPConnectionPoint AddConnectionPoint(PointF pinPoint, ConnectionPointType connectionPointType)
        {
            return this.resizeableComponent.AddConnectionPoint(pinPoint, connectionPointType);
        }

        public SRPConnectionPoint AddConnectionPoint(PointF pinPoint, Guid businessConnectionPointIdentifier, Guid businessComponentIdentifier, ConnectionPointType connectionPointType)
        {
            return this.resizeableComponent.AddConnectionPoint(pinPoint, businessConnectionPointIdentifier, businessComponentIdentifier, connectionPointType);
        }

        public void MoveConnectionPoint(PointF pinPoint, Guid businessComponentIdentifier)
        {
            this.resizeableComponent.MoveConnectionPoint(pinPoint, businessComponentIdentifier);
        }

        /// <summary>
        /// Builds a closed clockwise outline around the resizeable component and the attached child
        /// components. Inputs sit as notches along the top from left to right, and outputs along
        /// the bottom from right to left. Each attached component adds 4 points and the resizeable
        /// component adds 4, so the length is (1 + inputs + outputs) * 4. Example: 1 input and 1
        /// output give 12 points. Indexes 0..6 are filled forward, 7..10 backward, and 11 is the
        /// bottom-left corner. The method returns null, with every break index cleared, when there
        /// is no SRPModel root or no resizeable component.
        /// </summary>
        public override PointF[] BoundingPath()
        {
            // The indexes are collected in locals and copied into the fields only at the end. The
            // fields are cleared first, so they never mix entries from an earlier call.
            Dictionary<SRPComponent, int> OutputStartBreakablePathIndex = new Dictionary<SRPComponent, int>();
            Dictionary<SRPComponent, int> OutputEndBreakablePathIndex = new Dictionary<SRPComponent, int>();
            Dictionary<SRPComponent, int> InputStartBreakablePathIndex = new Dictionary<SRPComponent, int>();
            Dictionary<SRPComponent, int> InputEndBreakablePathIndex = new Dictionary<SRPComponent, int>();

            this.OutputStartBreakablePathIndex.Clear();
            this.OutputEndBreakablePathIndex.Clear();
            this.InputStartBreakablePathIndex.Clear();
            this.InputEndBreakablePathIndex.Clear();

            //if childs of resizeablecomponent
            PointF[] points = null;
            SRPModel srpModel = this.Root as SRPModel;
            if (srpModel != null && resizeableComponent != null)
            {
                List<Guid> childsComponents = srpModel.GetSwitchboardGuidComponentList(resizeableComponent.BusinessIdentifier);
                SortedDictionary<double, BoudingRectangleForComponent> boundingRectangleInputs = new SortedDictionary<double, BoudingRectangleForComponent>();
                SortedDictionary<double, BoudingRectangleForComponent> boundingRectangleOutputs = new SortedDictionary<double, BoudingRectangleForComponent>();

                Collection<SRPComponent> inputs = srpModel.GetConnectedComponent(resizeableComponent, false);
                foreach (SRPComponent cmpt in inputs)
                {
                    // Only components that the model lists under the resizeable component's
                    // switchboard are included. Other connected components do not shape the
                    // outline.
                    if (childsComponents.Contains(cmpt.BusinessIdentifier))
                    {
                        RectangleF inputBoundingRectangle = new RectangleF(cmpt.ConvertToModelCoordinates(PointF.Empty), cmpt.BoundingRectangle.Size);
                        double newX = inputBoundingRectangle.X;
                        // The dictionary is keyed by X so components come out sorted left to
                        // right. Equal X values are nudged by 0.001 until unique, so components
                        // that share a position are kept instead of throwing on Add.
                        while (boundingRectangleInputs.ContainsKey(newX))
                        {
                            newX += 0.001;
                        }
                        boundingRectangleInputs.Add(newX, new BoudingRectangleForComponent(inputBoundingRectangle, cmpt));
                    }
                }

                Collection<SRPComponent> outputs = srpModel.GetConnectedComponent(resizeableComponent, true);
                foreach (SRPComponent cmpt in outputs)
                {
                    if (childsComponents.Contains(cmpt.BusinessIdentifier))
                    {
                        RectangleF outputBoundingRectangle = new RectangleF(cmpt.ConvertToModelCoordinates(PointF.Empty), cmpt.BoundingRectangle.Size);
                        double newX = outputBoundingRectangle.X;
                        while (boundingRectangleOutputs.ContainsKey(newX))
                        {
                            newX += 0.001;
                        }
                        boundingRectangleOutputs.Add(newX, new BoudingRectangleForComponent(outputBoundingRectangle, cmpt));
                    }
                }

                // The array is sized before filling. Inputs are written forward from index 0 and
                // outputs backward from the end, so the two passes meet exactly with no gap.
                points = new PointF[(1 /*resizeable*/ + boundingRectangleOutputs.Count + boundingRectangleInputs.Count) * 4];
                int i = 0;

                RectangleF returnRectangle = new RectangleF(ConvertToModelCoordinates(PointF.Empty), resizeableComponent.BoundingRectangle.Size);
                points[i++] = SRPGroup.TranslatePoint(returnRectangle.Location, SRPGroup.NorthWest);

                foreach (BoudingRectangleForComponent boundingRectangleComponent in boundingRectangleInputs.Values)
                {
                    RectangleF currentBoundingRectangle = boundingRectangleComponent.BoundingRectangle;
                    points[i++] = SRPGroup.TranslatePoint(new PointF(currentBoundingRectangle.Left, currentBoundingRectangle.Bottom), SRPGroup.NorthWest);
                    // The end index points at the input's top-left point, the one right after its
                    // bottom-left point is written.
                    InputEndBreakablePathIndex.Add(boundingRectangleComponent.Component, i);
                    points[i++] = SRPGroup.TranslatePoint(currentBoundingRectangle.Location, SRPGroup.NorthWest);
                    points[i++] = SRPGroup.TranslatePoint(new PointF(currentBoundingRectangle.Right, currentBoundingRectangle.Top), SRPGroup.NorthEast);
                    // The start index points at the input's bottom-right point.
                    InputStartBreakablePathIndex.Add(boundingRectangleComponent.Component, i);
                    points[i++] = SRPGroup.TranslatePoint(new PointF(currentBoundingRectangle.Right, currentBoundingRectangle.Bottom), SRPGroup.NorthEast);
                }

                points[i++] = SRPGroup.TranslatePoint(new PointF(returnRectangle.Right, returnRectangle.Top), SRPGroup.NorthEast);
                points[i++] = SRPGroup.TranslatePoint(new PointF(returnRectangle.Right, returnRectangle.Bottom), SRPGroup.SudEast);
                // The output pass writes backward from points.Length - 2, because the last slot is
                // kept for the bottom-left corner.
                i = 2;

                // Outputs are visited in ascending X but written from the end, so along the path
                // they read right to left on the bottom edge.
                foreach (BoudingRectangleForComponent boundingRectangleComponent in boundingRectangleOutputs.Values)
                {
                    RectangleF currentBoundingRectangle = boundingRectangleComponent.BoundingRectangle;
                    OutputStartBreakablePathIndex.Add(boundingRectangleComponent.Component, points.Length - i);
                    points[points.Length - i++] = SRPGroup.TranslatePoint(currentBoundingRectangle.Location, SRPGroup.SudWest);
                    points[points.Length - i++] = SRPGroup.TranslatePoint(new PointF(currentBoundingRectangle.Left, currentBoundingRectangle.Bottom), SRPGroup.SudWest);
                    points[points.Length - i++] = SRPGroup.TranslatePoint(new PointF(currentBoundingRectangle.Right, currentBoundingRectangle.Bottom), SRPGroup.SudEast);
                    OutputEndBreakablePathIndex.Add(boundingRectangleComponent.Component, points.Length - i);
                    points[points.Length - i++] = SRPGroup.TranslatePoint(new PointF(currentBoundingRectangle.Right, currentBoundingRectangle.Top), SRPGroup.SudEast);
                }

                // The bottom-left corner of the resizeable component closes the outline back to
                // point 0.
                points[points.Length - 1] = SRPGroup.TranslatePoint(new PointF(returnRectangle.Left, returnRectangle.Bottom), SRPGroup.SudWest);
            }


            foreach (KeyValuePair<SRPComponent, int> kvp in OutputStartBreakablePathIndex)
            {
                this.OutputStartBreakablePathIndex.Add(kvp.Key, kvp.Value);
            }
            foreach (KeyValuePair<SRPComponent, int> kvp in OutputEndBreakablePathIndex)
            {
                this.OutputEndBreakablePathIndex.Add(kvp.Key, kvp.Value);
            }
            foreach (KeyValuePair<SRPComponent, int> kvp in InputStartBreakablePathIndex)
            {
                this.InputStartBreakablePathIndex.Add(kvp.Key, kvp.Value);
            }
            foreach (KeyValuePair<SRPComponent, int> kvp in InputEndBreakablePathIndex)
            {
                this.InputEndBreakablePathIndex.Add(kvp.Key, kvp.Value);
            }

            return points;
        }

        /// <summary>
        /// These ISRPResizeable values are fixed. The circuit is never resized directly, so step
        /// and bounds report -1 and InResize is always false.
        /// </summary>
        public float IncreaseStep
        {
            get { return -1; }
            set { }
        }

        public float MinX
        {
            get { return -1; }
        }

        public float MaxX
        {
            get { return -1; }
        }

        public bool InResize
        {
            get { return false; }
            set { }
        }

        #endregion

        #region ISRPDrawingChangeWhenSelected Members

        /// <summary>
        /// Selection is delegated to the resizeable component and read back from it, so that
        /// component must not be null.
        /// </summary>
        public bool Selected
        {
            get { return this.resizeableComponent.Selected; }
            set { this.resizeableComponent.Selected = value; }
        }

        #endregion
    }
}
