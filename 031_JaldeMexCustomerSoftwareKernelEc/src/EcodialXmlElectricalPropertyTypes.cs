namespace JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility
{
    /// <summary>
    /// Value type of an XML property; undefined is the default value.
    /// </summary>
    public enum EcodialXmlElectricalPropertyTypes
    {
        undefined,
        stringEcodialXml,
        shortEcodialXml,
        doubleEcodialXml
    }
}
