using JaldeMex.CustomerSoftware.Kernel.Mathematics;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral
{
    /// <summary>
    /// Container for RCD normative bounds.
    /// </summary>
    public class RcdNormativeBounds
    {
        /// <summary>Property for sensitivity bounds</summary>
        public DoubleBounds Sensitivity
        {
            // Can be null after the default constructor; ToString then prints an empty value for
            // it.
            get; set;
        }

        /// <summary>Property for breaktime bounds</summary>
        public DoubleBounds BreakTime
        {
            get; set;
        }

        /// <summary>Default constructor</summary>
        public RcdNormativeBounds()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="sensitivity">Sensitivity bounds</param>
        /// <param name="breakTime">Breaktime bounds</param>
        public RcdNormativeBounds(DoubleBounds sensitivity, DoubleBounds breakTime)
        {
            Sensitivity = sensitivity;
            BreakTime = breakTime;
        }

        /// <summary>
        /// Displays the content of this instance of NormativeSensitivityBounds
        /// </summary>
        public override string ToString()
        {
            // Used for display and logging; the spelling in the label is part of the output text.
            return "Sensivity: " + Sensitivity + " BreakTime: " + BreakTime;
        }
    }
}
