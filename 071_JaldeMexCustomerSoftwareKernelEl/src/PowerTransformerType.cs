namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// TwoWindings is 0 and therefore the default.
    /// </summary>
    public enum PowerTransformerType
    {
        TwoWindings=0,
        AutoTransformer=1,
        Autotransformer = 2,
        Seperate = 3,
        Isolation,
        DistributionEquipment = 5,
        Refer = 6
    }
}
