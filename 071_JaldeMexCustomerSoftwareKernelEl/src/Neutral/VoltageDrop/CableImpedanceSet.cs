using System.Linq;
using System.Text;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using System.Globalization;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.VoltageDrop
{
    /// <summary>
    /// Unlike ImpedanceSet and BtsImpedance, this class carries no Serializable attribute, so
    /// binary serialization of an instance fails.
    /// </summary>
    public class CableImpedanceSet : ImpedanceSet
    {
        /// <summary>
        /// Gets or sets the phase impedance.
        /// </summary>
        /// <value>The phase impedance.</value>
        public ComplexImpedance PhaseImpedance
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the neutral impedance.
        /// </summary>
        /// <value>The neutral impedance.</value>
        public ComplexImpedance NeutralImpedance
        {
            get;
            set;
        }

        #region ImpedanceSet Members

        /// <summary>
        /// Logs the values.
        /// </summary>
        /// <returns>The values as text.</returns>
        public override string LogValues()
        {
            var values = new StringBuilder();
            values.AppendLine();
            // Relies on ComplexImpedance's own ToString; a null impedance prints as an empty
            // value.
            values.Append(string.Format(CultureInfo.InvariantCulture, "PhaseImpedance: {0}", PhaseImpedance)).AppendLine();
            values.Append(string.Format(CultureInfo.InvariantCulture, "NeutralImpedance: {0}", NeutralImpedance)).AppendLine();
            return values.ToString();
        }

        #endregion
    }
}
