using System;
using System.Xml.Serialization;

using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;

namespace JaldeMex.CustomerSoftware.SRP.Diagram.Components {
    /// <summary>
    /// A connection point on a component, identified by its own Guid and carrying the Guid of its
    /// owner.
    /// </summary>
    [Serializable]
    public class BusinessConnectionPoint :BaseComponent,IBusinessIdentifiable  {

        private Guid businessComponentIdentifier;
        private Guid businessOwnerIdentifier;
        private ConnectionPointType pointType;
        /// <summary>
        /// Only consulted for Coupling points, where it picks the output slot instead of the input
        /// slot.
        /// </summary>
        private bool isRightCoupler;//only for coupling points

        public bool IsRightCoupler {
            get {
                return isRightCoupler;
            }
            set {
                this.isRightCoupler = value;
            }
        }

        public BusinessConnectionPoint(Guid businessComponentIdentifier, Guid businessOwnerIdentifier, ConnectionPointType pointType) {
            this.businessComponentIdentifier = businessComponentIdentifier;
            this.businessOwnerIdentifier = businessOwnerIdentifier;
            this.pointType = pointType;
        }

        public Guid BusinessIdentifier {
            get {
                return businessComponentIdentifier;
            }
            // Internal so only this assembly can re-identify a point; a point already held in a
            // dictionary stays under its old key.
            internal set {
                this.businessComponentIdentifier = value;
            }
        }

        public Guid OwnerIdentifier {
            get {
                return businessOwnerIdentifier;
            }
        }

        public ConnectionPointType PointType {
            get {
                return pointType;
            }
        }
    }    
}
