namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
    public interface IComponentRange
    {
        string Name { get; set; }

        /// <summary>
        /// The database identifier is held as a string.
        /// </summary>
        string DbId { get; set; }
    }
}
