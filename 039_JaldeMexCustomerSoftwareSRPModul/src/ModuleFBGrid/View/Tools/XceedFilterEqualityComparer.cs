namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleFBGrid.View.Tools
{
    using System.Collections;
    using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Data;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

    /// <summary>
    /// Equality comparer for getting distinct filter values
    /// </summary>
    public class XceedFilterEqualityComparer : IEqualityComparer
    {
        /// <summary>
        /// Checks if two values are identical
        /// </summary>
        /// <param name="x">First value</param>
        /// <param name="y">Second value</param>
        /// <returns>True if identical</returns>
        bool IEqualityComparer.Equals(object x, object y)
        {
            // Anything that is not property data never compares equal, not even to itself.
            if (!(x is ElectricalPropertyData) || !(y is ElectricalPropertyData))
            {
                return false;
            }

            if (!(((ElectricalPropertyData)x).DataSource is ElectricalProperty) || !(((ElectricalPropertyData)y).DataSource is ElectricalProperty))
            {
                return false;
            }

            ElectricalProperty xData = ((ElectricalPropertyData)x).DataSource as ElectricalProperty;
            ElectricalProperty yData = ((ElectricalPropertyData)y).DataSource as ElectricalProperty;

            // When there are equals display values, we check that their is not one parameter activated
            if (xData.DisplayedValue == yData.DisplayedValue && xData.IsApplicable != yData.IsApplicable)
            {
                return false;
            }

            return xData.DisplayedValue == yData.DisplayedValue;
        }

        /// <summary>
        /// Gets the hashcode for a value
        /// </summary>
        /// <param name="obj">Object to hash</param>
        /// <returns>Object hashcode</returns>
        int IEqualityComparer.GetHashCode(object obj)
        {
            // default hash value if null or invalid type
            if (obj == null)
            {
                // -1 is a shared bucket for null and unsupported objects; Equals then decides.
                return -1;
            }

            if (!(obj is ElectricalProperty))
            {
                return -1;
            }

            ElectricalProperty electricalPropertyData = obj as ElectricalProperty;
            // The hash uses only the displayed value, matching Equals, which requires equal
            // displayed values.
            return electricalPropertyData.DisplayedValue.GetHashCode();
        }
    }
}
