using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;

namespace JaldeMex.CustomerSoftware.SRP.Diagram.Components {
    /// <summary>
    /// A link between an input and an output point, with a route of points keyed by int.
    /// </summary>
    [Serializable]
    public class BusinessLink : BaseComponent, IBusinessIdentifiable {
        
        private Guid businessComponentIdentifier;
        
        private BusinessConnectionPoint inputPoint;
        private BusinessConnectionPoint outputPoint;
        //link points
        private DiagramDictionary<int, Point> linkPath;
        private ComponentAnnotations componentAnnotation;

        #region behavioral

        public event EventHandler<LinkPathChangedEventArg> LinkPathChanged;

        #endregion


        #region constructors
        public BusinessLink(Guid businessComponentIdentifier) {
            this.businessComponentIdentifier = businessComponentIdentifier;
            this.componentAnnotation = new ComponentAnnotations();
            this.componentAnnotation.Parent = this;

            this.linkPath = new DiagramDictionary<int, Point>();
        }
        #endregion


        public Guid BusinessIdentifier {
            get {
                return businessComponentIdentifier;
            }
        }

        public BusinessConnectionPoint InputPoint {
            get {
                return inputPoint;
            }
            set {
                inputPoint = value;
            }
        }

        public BusinessConnectionPoint OutputPoint {
            get {
                return outputPoint;
            }
            set {
                outputPoint = value;
            }
        }

        public Dictionary<int, Point> ClonedLinkPath {
            get {
                return linkPath.Clone;
            }
        }

        /// <summary>
        /// Does nothing when the route is unchanged, so listeners are only told about real changes.
        /// The event receives copies of the old and new routes, so handlers cannot alter the stored
        /// route through them.
        /// </summary>
        public void UpdateLinkPath(Dictionary<int, Point> theNewLinkPath) {
            if (!this.linkPath.compareWith(theNewLinkPath)) {
                //save the current linkPath
                Dictionary<int, Point> oldLinkPath = this.linkPath.Clone;
                //update the current linkpath with the newone
                this.linkPath.Clear();
                foreach (KeyValuePair<int, Point> kvp in theNewLinkPath) {
                    this.linkPath.Add(kvp.Key, kvp.Value);
                }
                Dictionary<int, Point> updatedLinkPath = this.linkPath.Clone;
                //launch the event to notice other components
                if (this.LinkPathChanged != null) {
                    this.LinkPathChanged(this, new LinkPathChangedEventArg(this, updatedLinkPath, oldLinkPath));
                }
            }
        }

        public ComponentAnnotations ComponentAnnotation {
            get {
                return componentAnnotation;
            }
        }
    }
}
