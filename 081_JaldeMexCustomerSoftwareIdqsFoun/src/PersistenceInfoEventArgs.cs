namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
	using System;

    /// <summary>
    /// Provides data for events related to a <see cref="IPersistenceInfo"/>.
    /// </summary>
    /// <requirement TestName="TestPersistenceInfoEventArgsConstructor" Kind="Code">
    /// The class will expose a constructor parameterized with a persistence information.
    /// </requirement>
    /// <requirement TestName="TestPersistenceInfoEventArgsInfo" Kind="Code">
    /// The class exposes a property providing the persistence information.
    /// </requirement>
	public class PersistenceInfoEventArgs : System.EventArgs
	{
        private readonly IPersistenceInfo info;

		/// <summary>
		/// Never null; the constructor rejects a null info.
		/// </summary>
		public IPersistenceInfo Info
		{
			get { return this.info; }
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="PersistenceInfoEventArgs"/> class.
        /// </summary>
        /// <param name="info">
        /// The <see cref="IPersistenceInfo"/> instance described by this event.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// The info parameter is a null reference.
        /// </exception>
		public PersistenceInfoEventArgs(IPersistenceInfo info)
        {
            // Rejecting null here lets handlers use Info without checking it.
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
			this.info = info;
        }
	}
}
