namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Records
{
    /// <summary>
    /// The class represents an application's activation.
    /// </summary>
    public class ApplicationActivation
    {
        #region Properties
        /// <summary>
        /// Gets or sets the activation key.
        /// This key is paired with the user's id
        /// </summary>
        /// <value>
        /// The activation key.
        /// </value>
        public string ActivationKey { get; set; }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            // Example: key "K1" gives "ApplicationActivation { key = K1 }".
            string returned = "ApplicationActivation { ";
            // A null key is written out as text so it can be told apart from an empty key, which
            // prints "key = ".
            if (this.ActivationKey == null)
            {
                returned += "null activation key";
            }
            else
            {
                returned = returned + "key = " + this.ActivationKey;
            }

            returned += " }";
            return returned;
        }
        #endregion Methods
    }
}
