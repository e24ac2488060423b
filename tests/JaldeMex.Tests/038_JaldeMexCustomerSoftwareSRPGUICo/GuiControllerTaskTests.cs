namespace JaldeMex.Tests.GuiController038
{
    using System.Collections.Generic;
    using JaldeMex.CustomerSoftware.Pace.Shell.Model;
    using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent;
    using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
    using JaldeMex.Tests.Shell;
    using Microsoft.Practices.Prism.Events;
    using Xunit;

    /// <summary>
    /// The controller between the shell's task selector, its keyboard shortcuts and the screens, on the
    /// application's event aggregator.
    /// </summary>
    public class GuiControllerTaskTests
    {
        private readonly Microsoft.Practices.Composite.Events.EventAggregator events = new Microsoft.Practices.Composite.Events.EventAggregator();
        private readonly GUIController controller;

        public GuiControllerTaskTests()
        {
            this.controller = new GUIController(this.events, null);
        }

        [Fact]
        public void SelectTask_ShowsEachTaskOnce_WhetherTheProgramOrTheTaskSelectorChoseIt()
        {
            var shown = new List<object>();
            this.events.GetEvent<SelectedTaskChangedEvent2>().Subscribe(e => shown.Add(e.UserTask), ThreadOption.PublisherThread, true);
            IUserTask network = new ShellTests.Task("TaskId_ElectricalNetwork");
            IUserTask report = new ShellTests.Task("TaskId_Report");

            this.controller.SelectTask(network);
            // The task selector shows it and reports the selection back.
            this.events.GetEvent<SelectedTaskChangedEvent>().Publish(new SelectedTaskChangedEventArgs(network));
            // The user picks another task in the selector.
            this.events.GetEvent<SelectedTaskChangedEvent>().Publish(new SelectedTaskChangedEventArgs(report));

            Assert.Equal(new object[] { network, report }, shown);
        }

        [Fact]
        public void Shortcuts_HandNewOpenAndSaveToTheScreensThatDoThem()
        {
            var raised = new List<string>();
            this.events.GetEvent<ShortcutNewProjectCompletedEvent>().Subscribe(e => raised.Add("new"), ThreadOption.PublisherThread, true);
            this.events.GetEvent<ShortcutOpenProjectCompletedEvent>().Subscribe(e => raised.Add("open"), ThreadOption.PublisherThread, true);
            this.events.GetEvent<ShortcutSaveProjectCompletedEvent>().Subscribe(e => raised.Add("save"), ThreadOption.PublisherThread, true);

            this.controller.NewProject();
            this.controller.OpenProject();
            this.controller.SaveProject();

            Assert.Equal(new[] { "new", "open", "save" }, raised);
        }
    }
}
