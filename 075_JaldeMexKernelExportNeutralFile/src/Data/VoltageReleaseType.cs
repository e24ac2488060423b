namespace JaldeMex.Kernel.ExportNeutralFile.Data {
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrical" +
        "-taxonomy")]
    public enum VoltageReleaseType {
        
        /// <remarks/>
        UnderVoltageRelease,
        
        /// <remarks/>
        OverVoltageRelease,
        
        /// <remarks/>
        ShuntRelease,
        
        /// <remarks/>
        UnderVoltageReleaseIndependantOfTheSupplyVoltage,
        
        /// <remarks/>
        ShuntReleaseWithContact,
        
        /// <remarks/>
        ClosingRelease,
    }
}
