namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram
{
    using System;
    using JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Records;

    /// <summary>
    /// Event arguments for events which with a tracking record.
    /// </summary>
    public class TrackingRecordEventArgs : EventArgs
    {
        /// <summary>
        /// Readonly so handlers all see the same record, though the record itself stays mutable.
        /// </summary>
        private readonly TrackingRecord record;

        #region public properties
        /// <summary>
        /// Gets the tracking record.
        /// </summary>
        /// <value>The tracking record.</value>
        public TrackingRecord Record
        {
            get { return this.record; }
        }
        #endregion

        #region constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="TrackingRecordEventArgs"/> class.
        /// </summary>
        /// <param name="record">The tracking record.</param>
        public TrackingRecordEventArgs(TrackingRecord record)
        {
            this.record = record;
        }
        #endregion
    }
}
