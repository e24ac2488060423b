namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleNetworkDefinition.View.Data
{
    using System.Collections.ObjectModel;
    using System.Windows;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

    /// <summary>
    /// One network parameter row; plain properties without change notification, so edits after
    /// binding do not refresh the view.
    /// </summary>
    public class NetworkPropertyData
    {
        #region Public Members

        public ElectricalDistributionCellType PropertyCellType { get; set; }

        /// <summary>
        /// Values offered when the row is shown as a choice list.
        /// </summary>
        public ObservableCollection<string> ParameterChoice { get; set; }

        public string ParameterHelptext { get; set; }

        public string ParameterDisplayedValue { get; set; }

        public string ParameterComment { get; set; }

        public string ParameterUnit { get; set; }

        public string OnlineHelpLink { get; set; }

        /// <summary>
        /// Underlying property the displayed value and unit are taken from.
        /// </summary>
        public ElectricalProperty ParameterElecProp { get; set; }

        #endregion
    }
}
