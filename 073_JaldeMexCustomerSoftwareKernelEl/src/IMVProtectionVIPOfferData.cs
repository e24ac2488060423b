using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// Protection relay offer with a rating range and the discrete settings allowed within it.
    /// </summary>
    public interface IMVProtectionVIPOfferData
    {
        string Range { get; }
        double MinRating { get; }
        double MaxRating { get; }
        List<double> RatingSettings { get; }
    }
}
