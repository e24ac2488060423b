using System;
using System.Linq;
using System.Text;
using System.Globalization;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.VoltageDrop
{
    /// <summary>
    /// Serializable like its base, so properties added here are stored with it.
    /// </summary>
    [Serializable]
    public class BtsImpedance : ImpedanceSet
    {
        /// <summary>
        /// Gets or sets the rb0 P.
        /// </summary>
        /// <value>The rb0 PH.</value>
        public double Rb0Ph
        { get; set; }
        /// <summary>
        /// Gets or sets the rb1 P.
        /// </summary>
        /// <value>The rb1 PH.</value>
        public double Rb1Ph
        { get; set; }
        /// <summary>
        /// Gets or sets the xb P.
        /// </summary>
        /// <value>The xb PH.</value>
        public double XbPh
        { get; set; }
        /// <summary>
        /// Gets or sets the rb0 PH PH.
        /// </summary>
        /// <value>The rb0 PH PH.</value>
        public double Rb0PhPh
        { get; set; }
        /// <summary>
        /// Gets or sets the rb1 PH PH.
        /// </summary>
        /// <value>The rb1 PH PH.</value>
        public double Rb1PhPh
        { get; set; }
        /// <summary>
        /// Gets or sets the xb PH PH.
        /// </summary>
        /// <value>The xb PH PH.</value>
        public double XbPhPh
        { get; set; }
        /// <summary>
        /// Gets or sets the rb0 P N.
        /// </summary>
        /// <value>The rb0 PH N.</value>
        public double Rb0PhN
        { get; set; }
        /// <summary>
        /// Gets or sets the rb1 P N.
        /// </summary>
        /// <value>The rb1 PH N.</value>
        public double Rb1PhN
        { get; set; }
        /// <summary>
        /// Gets or sets the rb2 P N.
        /// </summary>
        /// <value>The rb2 PH N.</value>
        public double Rb2PhN
        { get; set; }
        /// <summary>
        /// Gets or sets the rb2 PH PH.
        /// </summary>
        /// <value>The rb2 PH PH.</value>
        public double Rb2PhPh
        { get; set; }
        /// <summary>
        /// Gets or sets the xb P N.
        /// </summary>
        /// <value>The xb PH N.</value>
        public double XbPhN
        { get; set; }
        /// <summary>
        /// Gets or sets the rb0 P PEN.
        /// </summary>
        /// <value>The rb0 PH PEN.</value>
        public double Rb0PhPEN
        { get; set; }
        /// <summary>
        /// Gets or sets the rb1 P PEN.
        /// </summary>
        /// <value>The rb1 PH PEN.</value>
        public double Rb1PhPEN
        { get; set; }
        /// <summary>
        /// Gets or sets the rb2 P PEN.
        /// </summary>
        /// <value>The rb2 PH PEN.</value>
        public double Rb2PhPEN
        { get; set; }
        /// <summary>
        /// Gets or sets the xb P PEN.
        /// </summary>
        /// <value>The xb PH PEN.</value>
        public double XbPhPEN
        { get; set; }
        /// <summary>
        /// Gets or sets the xb P PE.
        /// </summary>
        /// <value>The xb PH PE.</value>
        public double XbPhPE
        { get; set; }
        /// <summary>
        /// Gets or sets the rb1 P PE.
        /// </summary>
        /// <value>The rb1 PH PE.</value>
        public double Rb1PhPE
        { get; set; }
        /// <summary>
        /// Gets or sets the rb2 P PE.
        /// </summary>
        /// <value>The rb2 PH PE.</value>
        public double Rb2PhPE
        { get; set; }

        #region ImpedanceSet Members
        /// <summary>
        /// Logs the values.
        /// </summary>
        /// <returns>The values as text.</returns>
        public override string LogValues()
        {
            // The values are written in alphabetical name order, not declaration order, with
            // invariant culture so decimal separators do not depend on the machine locale.
            var values = new StringBuilder();
            values.AppendLine();
            values.Append(string.Format(CultureInfo.InvariantCulture, "Rb0Ph: {0}", Rb0Ph)).AppendLine();
            values.Append(string.Format(CultureInfo.InvariantCulture, "Rb0PhN: {0}", Rb0PhN)).AppendLine();
            values.Append(string.Format(CultureInfo.InvariantCulture, "Rb0PhPEN: {0}", Rb0PhPEN)).AppendLine();
            values.Append(string.Format(CultureInfo.InvariantCulture, "Rb0PhPh: {0}", Rb0PhPh)).AppendLine();
            values.Append(string.Format(CultureInfo.InvariantCulture, "Rb1Ph: {0}", Rb1Ph)).AppendLine();
            values.Append(string.Format(CultureInfo.InvariantCulture, "Rb1PhN: {0}", Rb1PhN)).AppendLine();
            values.Append(string.Format(CultureInfo.InvariantCulture, "Rb1PhPE: {0}", Rb1PhPE)).AppendLine();
            values.Append(string.Format(CultureInfo.InvariantCulture, "Rb1PhPEN: {0}", Rb1PhPEN)).AppendLine();
            values.Append(string.Format(CultureInfo.InvariantCulture, "Rb1PhPh: {0}", Rb1PhPh)).AppendLine();
            values.Append(string.Format(CultureInfo.InvariantCulture, "Rb2PhN: {0}", Rb2PhN)).AppendLine();
            values.Append(string.Format(CultureInfo.InvariantCulture, "Rb2PhPE: {0}", Rb2PhPE)).AppendLine();
            values.Append(string.Format(CultureInfo.InvariantCulture, "Rb2PhPEN: {0}", Rb2PhPEN)).AppendLine();
            values.Append(string.Format(CultureInfo.InvariantCulture, "Rb2PhPh: {0}", Rb2PhPh)).AppendLine();
            values.Append(string.Format(CultureInfo.InvariantCulture, "XbPh: {0}", XbPh)).AppendLine();
            values.Append(string.Format(CultureInfo.InvariantCulture, "XbPhN: {0}", XbPhN)).AppendLine();
            values.Append(string.Format(CultureInfo.InvariantCulture, "XbPhPE: {0}", XbPhPE)).AppendLine();
            values.Append(string.Format(CultureInfo.InvariantCulture, "XbPhPEN: {0}", XbPhPEN)).AppendLine();
            values.Append(string.Format(CultureInfo.InvariantCulture, "XbPhPh: {0}", XbPhPh)).AppendLine();
            return values.ToString();
        }
        #endregion
    }
}
