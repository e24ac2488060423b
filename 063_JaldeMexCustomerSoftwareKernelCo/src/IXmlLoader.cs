namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// Defines the beahavior of an asset able to load its content from an Xml file .
    /// </summary>
    public interface IXmlLoader
    {
        /// <summary>
        /// Loads the XML.
        /// </summary>
        /// <param name="xmlFilePath">The XML file path.</param>
        /// <param name="kernelController">A valid KernelController.</param>
        /// <param name="regulationArea">The regulation area.</param>
        /// <returns>An IImportResult instance.</returns>
        IImportResult LoadXml(string xmlFilePath, KernelController kernelController, string regulationArea);
    }
}
