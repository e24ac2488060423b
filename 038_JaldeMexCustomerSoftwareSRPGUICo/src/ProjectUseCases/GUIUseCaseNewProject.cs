using System;

using JaldeMex.CustomerSoftware.Kernel.Project;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.ProjectUseCases {
    /// <summary>
    /// Use case that starts a new project after clearing the previous project's unplaced circuits
    /// and diagram, then brings the electrical network task to the front.
    /// </summary>
    public class GUIUseCaseNewProject : GUIUseCase {
        #region constructor
        public GUIUseCaseNewProject(GUIController theParentController) : base(theParentController) { }
        #endregion

        #region GUIUseCase Implementation
        protected override bool CheckPreConditions(params object[] LaunchParameters) {
            bool result = true;

            return result;
        }

        protected override bool CheckPostConditions(params object[] LaunchParameters) {
            bool result = true;

            return result;
        }

        protected override bool UseCaseTreatment(params object[] LaunchParameters) {
            bool result = false;

            // Clean possible not placed circuits
            ParentController.ResetNonPlacedCircuit();
            
            // Clean the diagram in case the previous project is still active
            ParentController.ResetDiagram();
            ParentController.ClearUndoHistory();

            // The result of creating the project is what the use case returns; the task switch
            // below does not affect it.
            result = Session.NewProject();

            // The electrical network task is shown, as after opening a project (the controller leaves a task it
            // already shows as it is).
            if (Session.GuiController.RdaUserTaskManager.ContainsTask("TaskId_ElectricalNetwork")) {
                Pace.Shell.Model.IUserTask electricalNetworkTask = Session.GuiController.RdaUserTaskManager.GetTask("TaskId_ElectricalNetwork");

                if (electricalNetworkTask != null) {
                    // Only a real task change resets solution validity, so starting a new project
                    // while already on the electrical network step leaves it untouched.
                    if (Session.GuiController.UserTaskSelector.TaskSelected != electricalNetworkTask) {
                        Session.GuiController.SolutionValidity = false;
                    }
                    Session.GuiController.SelectTask(electricalNetworkTask);
                }
            }

            return result;
        }
        #endregion

        #region public method
        public bool LaunchUseCase(String ObjectiveId) {
            // No post-condition delegate is passed, so CheckPostConditions is not run by this
            // launch.
            return LaunchUseCase(new CheckPreConditionsDelegate(CheckPreConditions),
                                 new UseCaseTreatmentDelegate(UseCaseTreatment),
                                 null,
                                 ObjectiveId);
        }
        #endregion
    }
}
