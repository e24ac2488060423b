namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
    using System.Collections.Generic;
    using System.Globalization;

    /// <summary>
    /// What the grid's Excel export thread needs, handed over as one object: the sheets built on the
    /// UI thread, whether they are the entries, the file to write and the culture of the caller.
    /// </summary>
    internal class WorkerData
    {
        public WorkerData(Dictionary<string, object[][]> workBookData, bool showEntries, string filePath, CultureInfo exportCulture)
        {
            WorkBookData = workBookData;
            ShowEntries = showEntries;
            FilePath = filePath;
            ExportCulture = exportCulture;
        }

        public Dictionary<string, object[][]> WorkBookData { get; private set; }

        public bool ShowEntries { get; private set; }

        public string FilePath { get; private set; }

        public CultureInfo ExportCulture { get; private set; }
    }
}
