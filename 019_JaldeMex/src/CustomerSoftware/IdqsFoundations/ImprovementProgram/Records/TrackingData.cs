using System;
using System.Text;
using System.Globalization;


namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Records
{
    /// <summary>
    /// Defines a set of tracking data.
    /// </summary>
    [Serializable]
    public class TrackingData
    {
        /// <summary>
        /// Gets or sets the tracking data type.
        /// </summary>
        public TrackingDataType TrackingType { get; set; }

        /// <summary>
        /// Gets or sets the value of the tracking data.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the custom type.
        /// </summary>
        public string CustomType { get; set; }


        /// <summary>
        /// Creates an instance of the <see cref="TrackingData"/> class with given type and value.
        /// </summary>
        /// <param name="type">Type of tracking <see cref="TrackingDataType">TrackingData</see>.</param>
        /// <param name="value">Value of <see cref="TrackingData"/>.</param>
        public TrackingData(TrackingDataType type, string value)
        {
            TrackingType = type;
            // A null value is stored as empty, so Value is never null after construction, though
            // the setter can still set it to null.
            Value = value ?? string.Empty;
        }


        /// <summary>
        /// Creates an instance of the <see cref="TrackingData"/> class with given type as <see cref="TrackingDataType.Unknown"/> and value and given custom string type.
        /// </summary>
        /// <param name="customType">Type of tracking data as a string.</param>
        /// <param name="value">Value of <see cref="TrackingData"/>.</param>
        public TrackingData(string customType, string value)
        {
            // A custom type always goes with Unknown, and ToString prints the custom type instead
            // of the enum.
            TrackingType = TrackingDataType.Unknown;
            Value = value ?? string.Empty;
            CustomType = customType;
        }


        /// <summary>
        /// Override ToString method
        /// </summary>
        /// <returns>String equivalent of the current object configuration.</returns>
        public override string ToString()
        {
            StringBuilder output = new StringBuilder();
            try
            {
                // A non-null CustomType takes precedence, even if TrackingType was changed later.
                if (CustomType != null)
                {
                    // For example, a custom type "Offer" gives the header line "-- Offer --",
                    // followed by the value.
                    output.AppendLine(string.Format(CultureInfo.CurrentCulture, "-- {0} --", CustomType));
                }
                else
                {
                    output.AppendLine(string.Format(CultureInfo.CurrentCulture, "-- {0} --", TrackingType));
                }
                if (Value != null)
                {
                    output.AppendLine(Value);
                }
            }
            catch (ArgumentException)
            {
            }
            catch (FormatException)
            {
            }

            return output.ToString();
        }
    }
}
