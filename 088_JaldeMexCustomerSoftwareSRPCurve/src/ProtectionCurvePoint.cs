#region Usings

using System.Diagnostics.CodeAnalysis;

#endregion

namespace JaldeMex.CustomerSoftware.SRP.CurveAccessor
{

    /// <summary>
    /// Curve point Value Object (VO).
    /// </summary>
    public class ProtectionCurvePoint
    {

        #region Constructor

        /// <summary>
        /// Constructor of the curve point.
        /// </summary>
        /// <param name="abscissa">The abscissa of the point.</param>
        /// <param name="orderly">The orderly of the point.</param>
        public ProtectionCurvePoint(double abscissa, double orderly)
        {
            // Values are stored as given, with no range check.
            x = abscissa;
            y = orderly;
        }

        #endregion

        #region Properties

        /// <summary>
        /// It models the x of the points.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "X")]
        public double X
        {
            // X comes from the kernel curve point's X.
            get
            {
                return x;
            }
        }

        /// <summary>
        /// It models the y of the points.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Y")]
        public double Y
        {
            // Y comes from the kernel curve point's Y.
            get
            {
                return y;
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Read-only after construction.
        /// </summary>
        private double x;
        private double y;

        #endregion

    }

}
