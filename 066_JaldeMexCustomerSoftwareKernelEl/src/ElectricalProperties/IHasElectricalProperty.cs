using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties
{
    /// <summary>
    /// define behavior of component which have electricalproperty
    /// </summary>
    public interface IHasElectricalProperty
    {
        #region properties
        /// <summary>
        /// the HasElectricalPorperty
        /// </summary>
        bool HasElectricalProperty { get; }

        /// <summary>
        /// sets a boolean value so that when we call the ElectricalConditionCoherence.IsValid we can test the value, and not only test wether is has changed or not since the last call
        /// this way we know that the coherence is ok, but that the value is still not correct (BadElectricalCondition)
        /// we can than do more easily a manual-automatic mode like in disjoncter or fuse, because there value is always changed even in evaluate mode
        /// </summary>
        bool IsTestValueMustBeDoneInEachPropertyDuringCoherenceCheck { get; set; }
        #endregion

        #region methods
        /// <summary>
        /// clean events added to electricalproperties
        /// </summary>
        void CleanAllEvents();
        #endregion
    }
}
