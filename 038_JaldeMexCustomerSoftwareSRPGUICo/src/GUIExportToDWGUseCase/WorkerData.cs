using System.Globalization;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller.GUIExportToDWGUseCase.ViewModel;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller.GUIExportToDWGUseCase.View;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.GUIExportToDWGUseCase
{
    /// <summary>
    /// Data passed to the DWG conversion thread
    /// </summary>
    internal class WorkerData
    {
        /// <summary>
        /// Bundles everything the conversion thread needs so it can be handed over as one object;
        /// the values are stored as given, with no null checks.
        /// </summary>
        public WorkerData(string filePath, string serviceUrl, ExportToDWGViewModel viewModel, CultureInfo exportCulture)
        {
            this.FilePath = filePath;
            this.ViewModel = viewModel;
            this.ServiceUrl = serviceUrl;
            // The export culture travels with the data so the worker can use it regardless of the
            // culture of the thread it runs on.
            this.ExportCulture = exportCulture;
        }

        /// <summary>
        /// Gets or sets ServiceUrl.
        /// </summary>
        public string ServiceUrl { get; set; }

        /// <summary>
        /// Gets or sets FilePath.
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// Gets or sets ViewModel.
        /// </summary>
        public ExportToDWGViewModel ViewModel { get; set; }

        /// <summary>
        /// Gets or sets ExportCulture.
        /// </summary>
        public CultureInfo ExportCulture { get; set; }
    }
}
