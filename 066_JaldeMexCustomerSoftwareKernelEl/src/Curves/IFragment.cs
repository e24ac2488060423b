using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Interface describing a fragment curve item
    /// </summary>
    public interface IFragment
    {
        #region events
        /// <summary>
        /// Event that occurs when the fragment is changed
        /// </summary>
        event EventHandler<EventArgs> Changed;
        #endregion

        #region properties
        /// <summary>
        /// Sets and Gets the fragment label (as described in the Curve Library)
        /// </summary>
        string Label { get; set; }

        /// <summary>
        /// Sets and Gets the fragment threshold label
        /// </summary>
        string ThresholdLabel { get; set; }

        /// <summary>
        /// Sets and Gets a Boolean indicating if the fragment can be inhibited
        /// </summary>
        bool CanBeInhibited { get; set; }

        /// <summary>
        /// Sets and Gets a Boolean indicating if the fragment is Inhibited
        /// </summary>
        bool IsInhibited { get; set; }

        /// <summary>
        /// Sets and Gets the fragment temporization
        /// </summary>
        double Temporization { get; set; }

        /// <summary>
        /// Sets and Gets the Impactant Physic Magnitude for a trigger of a tripping function.
        /// </summary>
        double Threshold { get; set; }

        /// <summary>
        /// Vertical asymtote associated to the fragment
        /// </summary>
        double VerticalAsymptote { get; set; }

        /// <summary>
        /// Vertical asymtote associated to the fragment
        /// </summary>
        double LowVerticalAsymptote { get; set; }

        /// <summary>
        /// Vertical asymtote associated to the fragment
        /// </summary>
        double HighVerticalAsymptote { get; set; }

        /// <summary>
        /// Low horizontal asymtote associated to the fragment
        /// </summary>
        double LowHorizontalAsymptote { get; set; }

        /// <summary>
        /// High horizontal asymtote associated to the fragment
        /// </summary>
        double HighHorizontalAsymptote { get; set; }


        /// <summary>
        /// Get the colection that describe the parameter of the fragment
        /// </summary>
        ParameterCollection ParameterCollection { get; }

        /// <summary>
        /// Verification of a threshold in the regeneration of the curve
        /// </summary>
        bool WarnOnChanged { get; set; }

        /// <summary>
        /// Returns the fragment type (this value must be affected before usage)
        /// </summary>
        FragmentTypeEnum Type { get; set; }
        #endregion
    }
}
