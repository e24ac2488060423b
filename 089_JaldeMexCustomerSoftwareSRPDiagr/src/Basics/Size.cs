using System;

namespace JaldeMex.CustomerSoftware.SRP.Diagram.Basics
{
    /// <summary>
    /// A size, or an offset, in diagram units: Width along the abscissa, Heigth along the ordinate.
    /// It is saved with the diagram, so it stays serializable.
    /// </summary>
    [Serializable]
    public struct Size
    {
        private readonly float width;
        private readonly float heigth;

        public Size(float width, float heigth)
        {
            this.width = width;
            this.heigth = heigth;
        }

        public float Width
        {
            get { return width; }
        }

        public float Heigth
        {
            get { return heigth; }
        }

        public static bool operator ==(Size sizeA, Size sizeB)
        {
            return sizeA.width == sizeB.width && sizeA.heigth == sizeB.heigth;
        }

        public static bool operator !=(Size sizeA, Size sizeB)
        {
            return !(sizeA == sizeB);
        }

        public static Size operator +(Size sizeA, Size sizeB)
        {
            return new Size(sizeA.width + sizeB.width, sizeA.heigth + sizeB.heigth);
        }

        public override bool Equals(object obj)
        {
            return obj is Size && this == (Size)obj;
        }

        public override int GetHashCode()
        {
            return width.GetHashCode() ^ (heigth.GetHashCode() << 1);
        }
    }
}
