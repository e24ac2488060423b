using System;

namespace JaldeMex.CustomerSoftware.SRP.Diagram.Basics
{
    /// <summary>
    /// A location in diagram units (float abscissa and ordinate). It is saved with the diagram, so it
    /// stays serializable; points compare by abscissa, then by ordinate.
    /// </summary>
    [Serializable]
    public struct Point : IComparable
    {
        private readonly float x;
        private readonly float y;

        /// <summary>
        /// The origin, used as the location of a component that has not been placed yet.
        /// </summary>
        public static readonly Point Empty = new Point();

        public Point(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float X
        {
            get { return x; }
        }

        public float Y
        {
            get { return y; }
        }

        public bool IsEmpty()
        {
            return x == 0f && y == 0f;
        }

        public static bool operator ==(Point pointA, Point pointB)
        {
            return pointA.x == pointB.x && pointA.y == pointB.y;
        }

        public static bool operator !=(Point pointA, Point pointB)
        {
            return !(pointA == pointB);
        }

        /// <summary>
        /// The offset that leads from pointB to pointA.
        /// </summary>
        public static Size operator -(Point pointA, Point pointB)
        {
            return new Size(pointA.x - pointB.x, pointA.y - pointB.y);
        }

        public static Point operator +(Point point, Size offset)
        {
            return new Point(point.x + offset.Width, point.y + offset.Heigth);
        }

        /// <summary>
        /// Adds a location relative to this one (such as a connection point inside a component).
        /// </summary>
        public static Point operator +(Point pointA, Point pointB)
        {
            return new Point(pointA.x + pointB.x, pointA.y + pointB.y);
        }

        public override bool Equals(object obj)
        {
            return obj is Point && this == (Point)obj;
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ (y.GetHashCode() << 1);
        }

        public int CompareTo(object obj)
        {
            if (!(obj is Point))
            {
                return -1;
            }
            Point other = (Point)obj;
            int result = x.CompareTo(other.x);
            return result != 0 ? result : y.CompareTo(other.y);
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ")";
        }
    }
}
