namespace JaldeMex.CustomerSoftware.SRP.Diagram.Basics
{
    public interface IBound
    {
        /// <summary>
        /// Only TopLeft is read-only. Bounding can be set directly, and Translate(Size) moves the
        /// object by an offset.
        /// </summary>
        Point TopLeft { get; }
        Size Bounding { get; set; }

        void Translate(Size offset);
    }
}
