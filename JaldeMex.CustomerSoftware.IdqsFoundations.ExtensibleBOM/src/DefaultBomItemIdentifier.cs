using System;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.ExtensibleBOM
{
    /// <summary>
    /// Identifies an item of a bill of materials by its brand and code; the name only describes it, so
    /// two identifiers of the same brand and code are equal whatever their names.
    /// </summary>
    public sealed class DefaultBomItemIdentifier : IEquatable<DefaultBomItemIdentifier>
    {
        private readonly string brand;
        private readonly string code;
        private readonly string name;

        private DefaultBomItemIdentifier(string brand, string code, string name)
        {
            this.brand = brand;
            this.code = code;
            this.name = name;
        }

        public static DefaultBomItemIdentifier Create(string brand, string code, string name)
        {
            return new DefaultBomItemIdentifier(brand, code, name);
        }

        public bool Equals(DefaultBomItemIdentifier other)
        {
            return other != null && string.Equals(brand, other.brand, StringComparison.Ordinal) && string.Equals(code, other.code, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as DefaultBomItemIdentifier);
        }

        public override int GetHashCode()
        {
            return StringComparer.Ordinal.GetHashCode(brand ?? string.Empty) ^ StringComparer.Ordinal.GetHashCode(code ?? string.Empty);
        }

        public override string ToString()
        {
            return brand + " " + code + " (" + name + ")";
        }
    }
}
