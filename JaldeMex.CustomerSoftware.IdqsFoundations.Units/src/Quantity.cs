using System;
using System.Globalization;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Units
{
    /// <summary>
    /// A value in a unit. No conversion between units is known, so a quantity reads only in its own unit.
    /// </summary>
    public abstract class Quantity : IQuantity
    {
        private readonly double value;
        private readonly Unit unit;

        protected Quantity(double value, Unit unit)
        {
            if (unit == null)
                throw new ArgumentNullException("unit");

            this.value = value;
            this.unit = unit;
        }

        public Unit Unit
        {
            get { return unit; }
        }

        /// <summary>
        /// Returns the value in the given unit; a null unit stands for the quantity's own.
        /// </summary>
        /// <exception cref="InvalidOperationException">The unit is another one.</exception>
        public double GetValue(Unit inUnit)
        {
            if (inUnit != null && inUnit.Id != unit.Id)
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "A quantity in {0} cannot be read in {1}.", unit.Id, inUnit.Id));

            return value;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0} {1}", value, unit.Id);
        }
    }
}
