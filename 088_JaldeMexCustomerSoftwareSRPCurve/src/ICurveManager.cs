using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

namespace JaldeMex.CustomerSoftware.SRP.CurveAccessor
{
    /// <summary>
    /// Actions to retrieve curves
    /// </summary>
    public interface ICurveManager
    {
        /// <summary>
        /// Opens a session with the curve database corresponding to an
        /// organization having local commercial offers.
        /// </summary>
        /// <param name="countryCodeIso">Country code iso.</param>
        /// <returns>
        /// True if session is opened.
        ///</returns>
        bool OpenSession(string countryCodeIso);

        /// <summary>
        /// Closes the session.
        /// </summary>
        /// <returns>True if a session has been successfully closed, false otherwise</returns>
        bool CloseSession();

        /// <summary>
        /// Browses the initial product CB.
        /// </summary>
        /// <param name='voltage'>Product voltage in volts (V).</param>
        /// <param name='standardType'>Standard type.</param>
        /// <returns>
        /// True if the product CB has been explored, otherwise false.
        ///</returns>
        bool GetCBController(int voltage, UsageTypes standardType);

        /// <summary>
        /// Gets the usages.
        /// </summary>
        /// <returns>The usages.</returns>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        Collection<UsageTypes> GetUsages();

        /// <summary>
        /// Gets the ranges.
        /// </summary>
        /// <param name="usage">The usage.</param>
        /// <returns>The ranges.</returns>
        Collection<string> GetRanges(UsageTypes usage);

        /// <summary>
        /// Gets the breakers.
        /// </summary>
        /// <param name="usage">The usage.</param>
        /// <param name="range">The range.</param>
        /// <returns>The breakers.</returns>
        Collection<string> GetBreakers(UsageTypes usage, string range);

        /// <summary>
        /// Gets the ratings.
        /// </summary>
        /// <param name="usage">The usage.</param>
        /// <param name="range">The range.</param>
        /// <param name="breaker">The breaker.</param>
        /// <returns>The ratings.</returns>
        Collection<double> GetRatings(UsageTypes usage, string range, string breaker);

        /// <summary>
        /// Gets the poles.
        /// </summary>
        /// <param name="usage">The usage.</param>
        /// <param name="range">The range.</param>
        /// <param name="breaker">The breaker.</param>
        /// <param name="rating">The rating.</param>
        /// <returns>The poles.</returns>
        Collection<PoleTypes> GetPoles(UsageTypes usage, string range, string breaker, double rating);

        /// <summary>
        /// Gets the protections.
        /// </summary>
        /// <param name="usage">The usage.</param>
        /// <param name="range">The range.</param>
        /// <param name="breaker">The breaker.</param>
        /// <param name="rating">The rating.</param>
        /// <param name="pole">The pole.</param>
        /// <returns>The protections.</returns>
        Collection<string> GetProtections(UsageTypes usage, string range, string breaker, double rating, PoleTypes pole);

        /// <summary>
        /// Gets the protection rating.
        /// </summary>
        /// <param name="usage">The usage.</param>
        /// <param name="range">The range.</param>
        /// <param name="breaker">The breaker.</param>
        /// <param name="rating">The rating.</param>
        /// <param name="pole">The pole.</param>
        /// <param name="protection">The protection.</param>
        /// <returns>The protection rating.</returns>
        Collection<double> GetProtectionRating(UsageTypes usage, string range, string breaker, double rating, PoleTypes pole, string protection);

        /// <summary>
        /// Gets the switchgear solution.
        /// </summary>
        /// <param name="usage">The usage.</param>
        /// <param name="range">The range.</param>
        /// <param name="breaker">The breaker.</param>
        /// <param name="rating">The rating.</param>
        /// <param name="pole">The pole.</param>
        /// <param name="protection">The protection.</param>
        /// <param name="protectionRating">The protection rating.</param>
        /// <returns>The switchgear solution.</returns>
        SwitchgearSolution GetSwitchgearSolution(UsageTypes usage, string range, string breaker, double rating, PoleTypes pole, string protection, double protectionRating);

        /// <summary>
        /// Updates the solution curve.
        /// </summary>
        /// <param name="switchgearSolution">The switchgear solution.</param>
        void UpdateSolutionCurve(SwitchgearSolution switchgearSolution);

        /// <summary>
        /// Gets the discrimination result.
        /// </summary>
        /// <param name="upstreamSolution">The upstream solution.</param>
        /// <param name="downstreamSolution">The downstream solution.</param>
        /// <param name="voltage">The voltage.</param>
        /// <returns>The discrimination result.</returns>
        DiscriminationResult GetDiscriminationResult(SwitchgearSolution upstreamSolution, SwitchgearSolution downstreamSolution, int voltage);
    }
}
