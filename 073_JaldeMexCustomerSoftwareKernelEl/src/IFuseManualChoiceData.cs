using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// Read-only snapshot of a fuse picked by hand instead of by automatic selection.
    /// </summary>
    public interface IFuseManualChoiceData
    {
        FuseTypeOf FuseType { get; }

        FuseTechnologyTypeOf FuseTechnology { get; }

        string FuseSize { get; }

        double PhaseRating { get; }

        /// <summary>
        /// Neutral rating is read together with HasNeutralFuse; without a neutral fuse it has no
        /// meaning.
        /// </summary>
        double NeutralRating { get; }

        bool HasNeutralFuse { get; }

        bool HasFuseCarrier { get; }

        /// <summary>
        /// Carrier fields go with HasFuseCarrier and carry no meaning when it is false.
        /// </summary>
        string FuseCarrierRange { get; }

        string FuseCarrierDesignation { get; }

        string FuseCarrierPolarity { get; }
    }
}
