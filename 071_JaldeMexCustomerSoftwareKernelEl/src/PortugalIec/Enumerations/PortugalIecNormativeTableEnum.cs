namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.PortugalIec.Enumerations
{
    public enum PortugalIecNormativeTableEnum
    {
        /// <summary>
        /// Undefined is 0 and NotApplicable is 1; table entries start at 2, so the value is not a
        /// zero-based table index, and new tables take the next free number, 14.
        /// </summary>
        Undefined = 0, 
        /// <summary>
        /// N/A
        /// </summary>
        NotApplicable = 1, 
        table52D1 = 2, 
        table52D2 = 3, 
        table52E6 = 4, 
        tableCouche = 5, 
        tableQ52C1 =6, 
        tableQ52C1370 =7, 
        tableQ52C1390 = 8, 
        tableQ52C1470 = 9, 
        tableQ52C1490 = 10, 
        tableQ52C2 = 11, 
        tableQ52C3 = 12, 
        tableQ52C4 = 13,
        Table52D1Air = 14,
        Table52D2Ground = 15,
    }
}
