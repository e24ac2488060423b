namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.ProjectUseCases
{
    /// <summary>
    /// GUIController Use Case to Close the App
    /// </summary>
    public class GUIUseCaseCloseApp : GUIUseCase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GUIUseCaseCloseApp"/> class.
        /// </summary>
        /// <param name="theParentController">The parent controller.</param>
        public GUIUseCaseCloseApp(GUIController theParentController) : 
            base(theParentController)
        {
        }
        
        /// <summary>
        /// Use Case's Preconditions verification step
        /// </summary>
        /// <param name="LaunchParameters">Use Case Parameters</param>
        /// <returns>Success of Sub-Use Case operations</returns>
        protected override bool CheckPreConditions(params object[] LaunchParameters)
        {
            bool returnValue = true;

            return returnValue;
        }
        
        /// <summary>
        /// Use Case's Postconditions verification step
        /// </summary>
        /// <param name="LaunchParameters">Use Case Parameters</param>
        /// <returns>Success of Sub-Use Case operations</returns>
        protected override bool CheckPostConditions(params object[] LaunchParameters)
        {
            bool returnValue = true;

            return returnValue;
        }

        /// <summary>
        /// Use Case's Treatment
        /// </summary>
        /// <param name="LaunchParameters">Use Case Parameters</param>
        /// <returns>Success of Sub-Use Case operations</returns>
        protected override bool UseCaseTreatment(params object[] LaunchParameters)
        {
            bool returnValue = true;

            //// A modified project is saved or left as the user answers the save question; Cancel keeps the application open
            if (Session.IsCurrentProjectModified && !((GUIUseCaseSaveProject)ParentController.GetUseCase(GuiUseCaseType.ProjectSaving)).LaunchUseCase(string.Empty, false, false))
            {
                return false;
            }

            //// Closing App Flag
            Session.GuiController.SendClosingAppEvent();

            return returnValue;
        }
        
        /// <summary>
        /// Launch's the UseCase
        /// </summary>
        /// <returns>a bool</returns>
        public bool LaunchUseCase()
        {
            //// call LaunchUseCase
            return this.LaunchUseCase(new GUIUseCase.CheckPreConditionsDelegate(this.CheckPreConditions), new GUIUseCase.UseCaseTreatmentDelegate(this.UseCaseTreatment), null);
        }
    }
}
