namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Records
{
    using System;
    using System.Globalization;
    using Identification;

    /// <summary>
    /// Class wich represents the tracking record.
    /// </summary>
    [Serializable]
    public class TrackingRecord
    {
        private TrackingData data;
        private TrackingIdentifier identifier;
        private DateTime time;

        #region public properties
        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>The data.</value>
        public TrackingData Data
        {
            get { return this.data; }
            set { this.data = value; }
        }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public TrackingIdentifier Identifier
        {
            get { return this.identifier; }
            set { this.identifier = value; }
        }

        /// <summary>
        /// Gets or sets the time.
        /// </summary>
        /// <value>The time.</value>
        public DateTime Time
        {
            get { return this.time; }
            set { this.time = value; }
        }
        #endregion

        #region constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="TrackingRecord"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="data">The tracking data.</param>
        /// <param name="time">The time.</param>
        public TrackingRecord(TrackingIdentifier id, TrackingData data, DateTime time)
        {
            this.identifier = id;
            this.data = data;
            this.time = time;
        }
        #endregion

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            string returnedString;

            if (this.identifier != null && this.data != null)
            {
                returnedString = string.Format(CultureInfo.CurrentCulture, "{0} \n{1} \n{2} \n", this.time, this.identifier, this.data);
            }
            else
            {
                returnedString = string.Empty;
            }

            return returnedString;
        }
    }
}
