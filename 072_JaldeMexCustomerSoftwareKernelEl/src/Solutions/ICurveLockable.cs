namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    ///<summary><para>
	///Specify the Visibility for the 'CurveLocked' option for the associated Protection
	///</para></summary>
    public interface ICurveLockable
    {
        /// <summary>
        /// Setting this only records the option; what honours it lives with the protection.
        /// </summary>
        bool CurveLocked { get; set; }
    }
}
