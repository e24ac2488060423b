/*
 * Keeps the components enclosed in one owning box, keyed by Id, and keeps each component's
 * BoxComponent back-reference in step with membership. Add first detaches a component from any box
 * it is already in, then points it at the owner and stores it. Remove and Clear null the
 * back-reference before the base removal raises its event.
 */
using System;
using System.Collections.Generic;

using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Events;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections
{
    [Serializable]
    public class BoxComponentDictionary : IIdentifiableDictionary
    {
        private IBoxComponent ownerNetworkItemProperty;

        public IBoxComponent OwnerNetworkItem
        {
            get { return ownerNetworkItemProperty; }
            set { ownerNetworkItemProperty = value; }
        }

        public BoxComponentDictionary(IBoxComponent ownerNetworkItem) 
        {
            ownerNetworkItemProperty = ownerNetworkItem;
        }

        public void Remove(IEnclosedIntoBoxComponent theComponentToRemove)
        {
            if (this.ContainsKey(theComponentToRemove.Id))
            {
                // The back-reference is cleared before base.Remove, so IIdentifiableRemoved
                // handlers already see the component detached.
                theComponentToRemove.BoxComponent = null;
                base.Remove(theComponentToRemove.Id);
            }
        }

        public void Add(IEnclosedIntoBoxComponent theComponentToAdd)
        {
            if (theComponentToAdd.BoxComponent != null)
            {
                // Taking the component out of its previous box's dictionary first keeps it from
                // being listed under two boxes.
                theComponentToAdd.BoxComponent.EnclosedComponentDictionary.Remove(theComponentToAdd);
            }
            theComponentToAdd.BoxComponent = ownerNetworkItemProperty;
            // base.Add raises IIdentifiableAdded after BoxComponent has been set, so handlers see
            // the new owner.
            base.Add(theComponentToAdd.Id, theComponentToAdd);
        }

        public override void Clear()
        {
            // One item is taken per pass and the enumeration restarted, because removing while
            // enumerating Values would invalidate the enumerator. Every value must be an
            // IEnclosedIntoBoxComponent or the cast throws.
            while (this.Keys.Count > 0)
            {
                IEnclosedIntoBoxComponent enclosedComponentToRemove = null;
                foreach (IIdentifiable current in this.Values)
                {
                    enclosedComponentToRemove = (IEnclosedIntoBoxComponent)current;
                    break;
                }
                this.Remove(enclosedComponentToRemove);
            }
        }
    }
}
