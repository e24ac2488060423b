using System;

namespace JaldeMex.CustomerSoftware.SRP.Diagram.Components
{
    /// <summary>
    /// A link between two connection points, immutable after construction; no order between the
    /// points is enforced.
    /// </summary>
    [Serializable]
    public class Connection
    {
        #region Fields

        private BusinessConnectionPoint firstPoint;
        private BusinessConnectionPoint secondPoint;

        #endregion

        #region Contructors

        public Connection(BusinessConnectionPoint firstPoint, BusinessConnectionPoint secondPoint)
        {
            this.firstPoint = firstPoint;
            this.secondPoint = secondPoint;

        }

        #endregion

        #region Properties

        public BusinessConnectionPoint FirstPoint
        {
            get { return firstPoint; }
        }

        public BusinessConnectionPoint SecondPoint
        {
            get { return secondPoint; }
        }

        #endregion

    }
}
