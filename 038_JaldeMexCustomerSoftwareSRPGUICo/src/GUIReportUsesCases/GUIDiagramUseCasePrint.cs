namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.GUIReportUsesCases
{
    /// <summary>
    /// Prints the schematic. The print window opens only when this use case is available; its
    /// preview takes the document from <see cref="GUIController.PrintProject"/>.
    /// </summary>
    public class GUIDiagramUseCasePrint : GUIUseCase
    {
        #region Constructor (1u)

        /// <summary>
        /// Constructor
        /// </summary>
        public GUIDiagramUseCasePrint(GUIController theParentController)
            : base(theParentController)
        {

        }

        #endregion
    }
}
