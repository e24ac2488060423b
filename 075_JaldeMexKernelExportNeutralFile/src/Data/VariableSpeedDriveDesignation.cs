namespace JaldeMex.Kernel.ExportNeutralFile.Data {
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/commerci" +
        "al-taxonomy")]
    public enum VariableSpeedDriveDesignation {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Item,
        
        /// <remarks/>
        ATV21HD18M3X,
        
        /// <remarks/>
        ATV21HD22M3X,
        
        /// <remarks/>
        ATV21HD30M3X,
        
        /// <remarks/>
        ATV21HD30N4_,
        
        /// <remarks/>
        ATV21HD45N4,
        
        /// <remarks/>
        ATV21HD55N4,
        
        /// <remarks/>
        ATV21HD75N4,
        
        /// <remarks/>
        ATV21WD30N4_,
        
        /// <remarks/>
        ATV21WD55N4,
        
        /// <remarks/>
        ATV21WD75N4,
        
        /// <remarks/>
        ATV312HD11N4,
        
        /// <remarks/>
        ATV312HD15N4,
        
        /// <remarks/>
        ATV312HU11M2,
        
        /// <remarks/>
        ATV312HU55M3,
        
        /// <remarks/>
        ATV312HU75M3,
        
        /// <remarks/>
        ATV31HD15S6X,
        
        /// <remarks/>
        ATV61HC11N4,
        
        /// <remarks/>
        ATV61HC31N4_,
        
        /// <remarks/>
        ATV61HC40N4_,
        
        /// <remarks/>
        ATV61HC50N4_,
        
        /// <remarks/>
        ATV61HC63N4_,
        
        /// <remarks/>
        ATV61HD11M3X_,
        
        /// <remarks/>
        ATV61HD11N4_,
        
        /// <remarks/>
        ATV61HD15M3X_,
        
        /// <remarks/>
        ATV61HD15N4_,
        
        /// <remarks/>
        ATV61HD18M3X_,
        
        /// <remarks/>
        ATV61HD18N4_,
        
        /// <remarks/>
        ATV61HD22M3X,
        
        /// <remarks/>
        ATV61HD22N4_,
        
        /// <remarks/>
        ATV61HD30M3X,
        
        /// <remarks/>
        ATV61HD30N4_,
        
        /// <remarks/>
        ATV61HD37M3X,
        
        /// <remarks/>
        ATV61HD37N4_,
        
        /// <remarks/>
        ATV61HD45M3X,
        
        /// <remarks/>
        ATV61HD45N4,
        
        /// <remarks/>
        ATV61HD55M3X,
        
        /// <remarks/>
        ATV61HD55N4,
        
        /// <remarks/>
        ATV61HD75N4,
        
        /// <remarks/>
        ATV61HD90N4,
        
        /// <remarks/>
        ATV61HU55M3_,
        
        /// <remarks/>
        ATV61HU75M3_,
        
        /// <remarks/>
        ATV61WD18N4_,
        
        /// <remarks/>
        ATV61WD22N4_,
        
        /// <remarks/>
        ATV61WD30N4_,
        
        /// <remarks/>
        ATV61WD37N4_,
        
        /// <remarks/>
        ATV61WD45N4_,
        
        /// <remarks/>
        ATV61WD55N4,
        
        /// <remarks/>
        ATV61WD75N4,
        
        /// <remarks/>
        ATV61WD90N4,
        
        /// <remarks/>
        ATV68_C53N4,
        
        /// <remarks/>
        ATV68_C63N4,
        
        /// <remarks/>
        ATV71_C40N4_,
        
        /// <remarks/>
        ATV71_C50N4_,
        
        /// <remarks/>
        ATV71_D11N4_,
        
        /// <remarks/>
        ATV71_D15N4_,
        
        /// <remarks/>
        ATV71_U55N4_,
        
        /// <remarks/>
        ATV71_U75N4_,
        
        /// <remarks/>
        ATV71HC11N4,
        
        /// <remarks/>
        ATV71HC31N4_,
        
        /// <remarks/>
        ATV71HC40N4_,
        
        /// <remarks/>
        ATV71HC50N4_,
        
        /// <remarks/>
        ATV71HD11M3X_,
        
        /// <remarks/>
        ATV71HD15M3X_,
        
        /// <remarks/>
        ATV71HD18M3X_,
        
        /// <remarks/>
        ATV71HD22M3X,
        
        /// <remarks/>
        ATV71HD30M3X,
        
        /// <remarks/>
        ATV71HD30N4_,
        
        /// <remarks/>
        ATV71HD37M3X,
        
        /// <remarks/>
        ATV71HD37N4_,
        
        /// <remarks/>
        ATV71HD45M3X,
        
        /// <remarks/>
        ATV71HD45N4,
        
        /// <remarks/>
        ATV71HD55M3X,
        
        /// <remarks/>
        ATV71HD55N4,
        
        /// <remarks/>
        ATV71HD75N4,
        
        /// <remarks/>
        ATV71HD90N4,
        
        /// <remarks/>
        ATV71HU55M3_,
        
        /// <remarks/>
        ATV71HU75M3_,
        
        /// <remarks/>
        ATV71WD30N4_,
        
        /// <remarks/>
        ATV71WD37N4_,
        
        /// <remarks/>
        ATV71WD45N4,
        
        /// <remarks/>
        ATV71WD55N4,
        
        /// <remarks/>
        ATV71WD75N4,
        
        /// <remarks/>
        ATV78_C11Y,
        
        /// <remarks/>
        ATV78_C13Y,
        
        /// <remarks/>
        ATV78_C16Y,
        
        /// <remarks/>
        ATV78_D11Y,
        
        /// <remarks/>
        ATV78_D15Y,
        
        /// <remarks/>
        ATV78_D18Y,
        
        /// <remarks/>
        ATV78_D22Y,
        
        /// <remarks/>
        ATV78_D30Y,
        
        /// <remarks/>
        ATV78_D37Y,
        
        /// <remarks/>
        ATV78_D45Y,
        
        /// <remarks/>
        ATV78_D55Y,
        
        /// <remarks/>
        ATV78_D75Y,
        
        /// <remarks/>
        ATV78_D90Y,
        
        /// <remarks/>
        ATV78_U22Y,
        
        /// <remarks/>
        ATV78_U30Y,
        
        /// <remarks/>
        ATV78_U40Y,
        
        /// <remarks/>
        ATV78_U55Y,
        
        /// <remarks/>
        ATV78_U75Y,
        
        /// <remarks/>
        ATV780C56Y,
        
        /// <remarks/>
        ATV780C63Y,
        
        /// <remarks/>
        ATV780C71Y,
        
        /// <remarks/>
        ATV780C80Y,
        
        /// <remarks/>
        ATV780C90Y,
        
        /// <remarks/>
        ATV780M10Y,
        
        /// <remarks/>
        ATV780M13Y,
    }
}
