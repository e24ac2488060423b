using System.Collections.Generic;
using System.ComponentModel;
namespace JaldeMex.SRP.ExcelWrapper
{
    internal interface IExportServiceProvider
    {
        /// <summary>
        /// Each dictionary key becomes one sheet, and its jagged array supplies that sheet's rows.
        /// </summary>
        ExportOperationResult ExportTheData(Dictionary<string, object[][]> data, string saveProjectPath);
        /// <summary>
        /// The BackgroundWorker receives progress reports during the export.
        /// </summary>
        ExportOperationResult ExportTheData(Dictionary<string, object[][]> data, string saveProjectPath, BackgroundWorker process);
        ExportOperationResult ExportTheData(Dictionary<string, object[][]> data, Dictionary<string, string> projectInformation, string saveProjectPath, BackgroundWorker process);
    }
}
