using System.Globalization;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Units
{
    /// <summary>
    /// An amount of money in a currency, shown with two decimals.
    /// </summary>
    public class Price : Quantity
    {
        public Price(double value, Currency currency)
            : base(value, currency)
        {
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0:N2} {1}", GetValue(Unit), Unit.Id);
        }
    }
}
