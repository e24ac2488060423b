using System;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.ProductData
{
    /// <summary>
    /// Identifies a revision of a catalogue part by its brand and code; equal when all three are.
    /// </summary>
    [Serializable]
    public sealed class PartId : IEquatable<PartId>
    {
        private readonly string brand;
        private readonly string code;
        private readonly int revision;

        public PartId(string brand, string code, int revision)
        {
            this.brand = brand;
            this.code = code;
            this.revision = revision;
        }

        public string Brand
        {
            get { return brand; }
        }

        public string Code
        {
            get { return code; }
        }

        public int Revision
        {
            get { return revision; }
        }

        public bool Equals(PartId other)
        {
            return other != null && revision == other.revision && string.Equals(brand, other.brand, StringComparison.Ordinal) && string.Equals(code, other.code, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as PartId);
        }

        public override int GetHashCode()
        {
            return StringComparer.Ordinal.GetHashCode(brand ?? string.Empty) ^ StringComparer.Ordinal.GetHashCode(code ?? string.Empty) ^ revision;
        }
    }
}
