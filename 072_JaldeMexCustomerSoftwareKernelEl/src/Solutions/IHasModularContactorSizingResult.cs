namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    /// <summary>
    /// Defines an interface to be implemented by objects that support the modular contactor
    /// </summary>
    public interface IHasModularContactorSizingResult
    {
        ///<summary>
		///Specify the 'ModularContactorSizingResult'
        ///</summary>
        ModularContactorSizingResult ModularContactorSizingResult { get; set; }
    }
}
