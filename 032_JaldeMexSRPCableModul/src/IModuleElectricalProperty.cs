namespace JaldeMex.SRP.CableModul
{
    /// <summary>
    /// An electrical property of the cable module is composed of a key, its name, its current representation
    /// Available data of the property are :
    /// - key of the property
    /// - name of the property
    /// - comment of the property
    /// - boolean if applicable
    /// - boolean if changed
    /// - displayed value
    /// </summary>
    public interface IModuleElectricalProperty
    {
        /// <summary>
        /// Gets the unique Key to address electrical properties.
        /// Keys are given using specific functions in each electrical property.
        /// </summary>
        string Key { get; }

        /// <summary>
        /// Gets the property name.
        /// </summary>
        string PropertyName { get; }

        /// <summary>
        /// Gets / Sets the property current value, expressed as a string.
        /// The unit is mandatory in a DisplayedValue which has a unit.
        /// Examples:
        /// "15 kVA" , "526 A"
        /// </summary>
        string CurrentDisplayedValue { get; set; }

        /// <summary>
        /// Gets the comment depending on the selected convention.
        /// </summary>
        string PropertyComment { get; }

        /// <summary>
        /// Gets  / Sets the Applicability.
        /// Whether the property is displayed, in an enabled way, in a Property grid.
        /// </summary>
        bool IsApplicable { get; set; }


        /// <summary>
        /// Gets a flag indicating whether the CurrentDisplayed value has been changed recently.
        /// </summary>
        bool Changed { get; }
    }


}
