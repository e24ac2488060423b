namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo
{
    /// <summary>
    /// Groups changes of the project into transactions.
    /// </summary>
    public interface ITransactionManager
    {
    }

    /// <summary>
    /// The transaction manager of the application.
    /// </summary>
    public class TransactionManager : ITransactionManager
    {
    }
}
