using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Devices;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    /// <summary>
    /// Base for every chosen equipment solution: holds its devices, sizing messages and a unique
    /// Id.
    /// </summary>
    [Serializable]
    public abstract class Solution : IDeserializationCallback, IIdentifiable, ICloneable
    {

        #region constructors

        protected Solution()
        {
            // Created here, but the field is NonSerialized, so after deserialization it is null
            // until something assigns it.
            SizingMessageList = new List<SizingMessage>();
            DeviceCollection = new List<Device>();
            // Each new instance gets a fresh Id.
            Id = Guid.NewGuid();
        }

        #endregion

        #region Properties

        public List<Device> DeviceCollection { get; private set; }

        public int Frequency { get; set; }


        
        [NonSerialized]
        List<SizingMessage> _sizingMessageList;
        public List<SizingMessage> SizingMessageList
        {
            get { return _sizingMessageList; }
            set { _sizingMessageList = value; }
        }

        public bool IsObsolete { get; set; }

        public Guid Id { get; private set; }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Clone always throws here; derived types supply their own copy.
        /// </summary>
        public object Clone()
        {
            throw new NotImplementedException("Must be implemented in derived classes");
        }

        #endregion

        #region IDeserializationCallback Members

        public void OnDeserialization(object sender)
        {
        }

        #endregion

        /// <summary>
        /// Returns null when the solution is not a switchgear solution.
        /// </summary>
        public static SwitchgearSolution GetSwitchgearSolution(Solution solution)
        {
            return solution as SwitchgearSolution;
        }

        public abstract void UpdateComponentWithSolution(ElectricalComponent electricalComponent);

        /// <summary>
        /// The base never reports equivalence; subtypes decide what counts as the same solution.
        /// </summary>
        public virtual bool CompareIfSolutionEquivalent(Solution componentsolutionToCompareWith)
        {
            return false;
        }

        public virtual string ToDebugString()
        {
            return GetType().Name + " id: " + Id.ToString();
        }

        public virtual string TitleDebugString()
        {
            return "";
        }
    }
}
