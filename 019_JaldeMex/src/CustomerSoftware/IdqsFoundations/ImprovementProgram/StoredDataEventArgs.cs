namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram
{
    using System;

    /// <summary>
    /// Event arguments for events which concern server tracking storing of data.
    /// </summary>
    /// <typeparam name="T">The type of the stored data.</typeparam>
    public class StoredDataEventArgs<T> : EventArgs
    {
        /// <summary>
        /// Readonly and left at default(T) when the exception-only constructor is used.
        /// </summary>
        private readonly T storedData;
        /// <summary>
        /// A settable exception lets a handler attach or replace the failure after the arguments
        /// are built.
        /// </summary>
        private Exception exception;

        #region public properties
        /// <summary>
        /// Gets the stored data.
        /// </summary>
        /// <value>The stored data.</value>
        public T StoredData
        {
            get { return this.storedData; }
        }

        /// <summary>
        /// Gets or sets the exception.
        /// </summary>
        /// <value>The exception.</value>
        public Exception Exception
        {
            get { return this.exception; }
            set { this.exception = value; }
        }
        #endregion

        #region constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="StoredDataEventArgs&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="data">The tracked data that has been saved.</param>
        public StoredDataEventArgs(T data)
        {
            this.storedData = data;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StoredDataEventArgs&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="exception">The exception raised while saving the tracked data.</param>
        public StoredDataEventArgs(Exception exception)
        {
            // For failure reports StoredData stays default(T), which is null for reference types,
            // so handlers must check Exception first.
            this.exception = exception;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StoredDataEventArgs&lt;T&gt;"/> class with both a stored data and an exception.
        /// </summary>
        /// <param name="data">The tracked data that has been saved.</param>
        /// <param name="exception">The exception raised while saving the tracked data.</param>
        public StoredDataEventArgs(T data, Exception exception)
        {
            // Used when part of the data was stored before an error occurred.
            this.storedData = data;
            this.exception = exception;
        }
        #endregion
    }
}
