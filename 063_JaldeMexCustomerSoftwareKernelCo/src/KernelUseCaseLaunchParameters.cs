namespace JaldeMex.CustomerSoftware.Kernel.Controller {
    /// <summary>
    /// Parameters a use case was launched with, packed so they can be read back as the object array
    /// LaunchUseCase takes.
    /// </summary>
    public abstract class KernelUseCaseLaunchParameters {
        
        public abstract object[] ReadParametersAsObjectArray();
    }
}
