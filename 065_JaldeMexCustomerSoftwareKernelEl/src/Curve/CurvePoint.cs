#region Using Directives
using System;
#endregion

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve
{
    [Serializable()]
    public class CurvePoint
    {
        public CurvePoint()
        {
        }

        /// <summary>
        /// Type is left unset by both constructors.
        /// </summary>
        public CurvePoint(double xCoordinate, double yCoordinate)
        {
            PointX = xCoordinate;
            PointY = yCoordinate;
        }

        public double PointX { get; set; }

        public double PointY { get; set; }

        public CurveFragment Type { get; set; }
    } // END class CurvePoint
}//END namespace
