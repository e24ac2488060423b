using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService
{
    /// <summary>
    /// Builds the controller's binary from the current project.
    /// </summary>
    public interface IAsyncCodeGeneratorService
    {
        ProjectDescriptor Project { get; }
    }

    /// <summary>
    /// The code generator of the application, for one project, asking its questions through the
    /// given notifier.
    /// </summary>
    public class AsyncCodeGeneratorService : IAsyncCodeGeneratorService
    {
        private readonly INotifyUser notifyUser;

        private AsyncCodeGeneratorService(INotifyUser notifyUser, ProjectDescriptor project)
        {
            this.notifyUser = notifyUser;
            Project = project;
        }

        public ProjectDescriptor Project { get; private set; }

        public static AsyncCodeGeneratorService CreateInstance(INotifyUser notifyUser, ProjectDescriptor project)
        {
            return new AsyncCodeGeneratorService(notifyUser, project);
        }
    }
}
