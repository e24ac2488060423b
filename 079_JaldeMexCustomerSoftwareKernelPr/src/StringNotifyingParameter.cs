using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.Project
{
    public class StringNotifyingParameter: INotifyingParameter
    {
        #region Public properties

        /// <summary>
        /// Gets the displayed value.
        /// </summary>
        /// <value>The displayed value.</value>
        public string DisplayedValue { get; private set; }

        /// <summary>
        /// Gets the label of the displayed value.
        /// </summary>
        public string UnitLabel
        {
            get { return " ";}
        }
        #endregion

        public StringNotifyingParameter(string message)
        {
            DisplayedValue = message;
        }
    }
}
