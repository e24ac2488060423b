using JaldeMex.CustomerSoftware.SRP.GUI.Controller.GuiUseCaseExceptions;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.GUIExportToDWGUseCase
{
    /// <summary>
    /// DWG Conversion Thread Result
    /// Fails if result differs from null
    /// </summary>
    internal class WorkerResult
    {
        /// <summary>
        /// The success flag and the exception are set independently, so callers should read
        /// IsSuccessful rather than infer success from a null Result.
        /// </summary>
        public WorkerResult(bool isSuccessful, GuiUseCaseException result)
        {
            this.Result = result;
            this.IsSuccessful = isSuccessful;
        }


        /// <summary>
        /// Gets or sets Result.
        /// </summary>
        public GuiUseCaseException Result { get; set; }
        /// <summary>
        /// Gets or sets IsSuccessful.
        /// </summary>
        public bool IsSuccessful { get; set; }
    }
}
