namespace JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility
{
    /// <summary>
    /// Equipment kinds read from the XML project format; Undefined is the default value.
    /// </summary>
    public enum EcodialXmlEquipmentTypes
    {
        Undefined,
        BUSBAR,
        DERIVATION,
        CABLE,
        CEP,
        PFC,
        CEPJDB,
        TRBTBT,
        WQCQ,
        WQCQMT,
        TRANSFO,
        GENERA,
        CONDENS,
        MOTOR,
        VARIAT,
        LOAD,
        LVWS,
        PRISEDECOURANT,
        LIGHT,
        INTER,
        SW,
        CONTACT,
        CB,
        FUSE,
        CONDIS,
        COUPL,
        NETWORK,
        NOD,
        MVCABLE,
        SB,
        MVSB,
        UPS,
        MVPROT
    }
}
