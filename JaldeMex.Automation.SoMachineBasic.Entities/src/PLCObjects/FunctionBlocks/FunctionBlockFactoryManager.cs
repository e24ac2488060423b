namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// Makes the function blocks of a program.
    /// </summary>
    public interface IFunctionBlockFactoryManager
    {
    }

    /// <summary>
    /// The one function-block factory manager of the application.
    /// </summary>
    public class FunctionBlockFactoryManager : IFunctionBlockFactoryManager
    {
        private static readonly FunctionBlockFactoryManager instance = new FunctionBlockFactoryManager();

        public static FunctionBlockFactoryManager Instance
        {
            get { return instance; }
        }
    }
}
