using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using JaldeMex.CustomerSoftware.IdqsFoundations.CS.Registration;
using JaldeMex.CustomerSoftware.Pace.Shell.Model;
using JaldeMex.CustomerSoftware.Pace.Shell.ViewModel;
using Xunit;

namespace JaldeMex.Tests.Shell
{
    /// <summary>
    /// The shell's configuration file and the task and registration rules, as far as they run without WPF:
    /// UserTaskManager.Load builds views (UIElement) and sizes (System.Windows.Size), so it is not run here.
    /// </summary>
    [Collection("RegistrationStorage")]
    public class ShellTests : IDisposable
    {
        private const string Configuration =
            "<ApplicationModules><Items>" +
            "<Objectives><Objective id='main' name='Main' isReadOnly='False'><AvailableTasks><AvailableTask id='network' isDefault='true'/><AvailableTask id='report'/></AvailableTasks></Objective></Objectives>" +
            "<Tasks><Task id='network' name='Network' isDetachable='true'><AvailableViews><AvailableView id='diagram'/><AvailableView id='properties'/></AvailableViews></Task>" +
            "<Task id='report'><AvailableViews><AvailableView id='properties'/></AvailableViews></Task></Tasks>" +
            "<Views><View id='diagram' fullName='A.Diagram, A, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null' hasHeader='False'/>" +
            "<View id='properties' fullName='A.Properties, A, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null' allowclose='false'/></Views>" +
            "</Items><Layout>" +
            "<ObjectivesLayout><ObjectiveLayout id='main'><DisplayedTasks><DisplayedTask id='network' state='Normal'>{0}</DisplayedTask></DisplayedTasks></ObjectiveLayout></ObjectivesLayout>" +
            "<TasksLayout><TaskLayout id='network'><DisplayedViews><DisplayedView id='diagram' state='Docked'>{1}<Size width='300' height='200'/></DisplayedView></DisplayedViews></TaskLayout></TasksLayout>" +
            "</Layout></ApplicationModules>";

        private readonly string directory = Path.Combine(Path.GetTempPath(), "t084_" + Guid.NewGuid().ToString("N"));

        public ShellTests()
        {
            Directory.CreateDirectory(directory);
        }

        public void Dispose()
        {
            Directory.Delete(directory, true);
        }

        /// <summary>The check that Load runs first, against the schema shipped in the assembly.</summary>
        private bool IsValidConfiguration(string taskPosition, string viewPosition)
        {
            string file = Path.Combine(directory, Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, string.Format(Configuration, taskPosition, viewPosition));
            MethodInfo validate = typeof(UserTaskManager).GetMethod("ValidateSchema", BindingFlags.NonPublic | BindingFlags.Instance);
            return (bool)validate.Invoke(new UserTaskManager(), new object[] { new FileInfo(file) });
        }

        [Fact]
        public void ShellConfiguration_Schema_AcceptsTheLayoutTheLoaderReads_AndRejectsOthers()
        {
            Assert.True(IsValidConfiguration("<PositionIndex index='1'/>", "<Position dockType='Left' relativeSource=''/>"));

            // The loader reads a displayed view's Position without a check, and a task's index from PositionIndex.
            Assert.False(IsValidConfiguration("<PositionIndex index='1'/>", string.Empty));
            Assert.False(IsValidConfiguration("<Position index='1'/>", "<Position dockType='Left'/>"));
        }

        internal sealed class Task : IUserTask
        {
            public Task(string id)
            {
                Id = id;
                Name = id;
            }

            public event EventHandler<EventArgs> LayoutChanged;
            public event EventHandler TaskStateChanged;
            public event EventHandler<CollectionChangeEventArgs> ViewsCollectionChanged;
            public string Id { get; private set; }
            public string Name { get; set; }
            public string Description { get; set; }
            public bool IsReadOnly { get { return false; } }
            public bool IsDetachable { get; set; }
            public bool IsDetached { get; set; }
            public IList<IUserView> AvailableViews { get { return new List<IUserView>(); } }
            public IUserLayout<IUserView> Layout { get { return null; } }
            public void Change(IUserModification<IUserView> modification) { }
            public IUserView GetView(string viewId) { return null; }
            public bool Contains(string id) { return false; }
        }

        [Fact]
        public void Objective_TaskOrderAndDuplicates()
        {
            Task a = new Task("a"), b = new Task("b"), c = new Task("c");
            var objective = new UserObjective("o", "O", "O", a, new List<IUserTask> { a, b, c }, false);

            objective.Layout.SetPosition(a, 2);
            Assert.Equal(new[] { "b", "c", "a" }, objective.Layout.AvailableItems.Select(t => t.Id));
            Assert.Equal(2, objective.Layout.GetPosition(a));

            Assert.Throws<ArgumentException>(() => new UserObjective("o", "O", "O", a, new List<IUserTask> { a, new Task("A") }, false));
            Assert.Throws<ArgumentException>(() => new UserObjective("o", "O", "O", c, new List<IUserTask> { a, b }, false));
        }

        [Fact]
        public void TaskSelector_TaskShowsTheDisplayedStateItsObjectiveLayoutHolds()
        {
            // The view model kept a field of its own, false from the start, so a task displayed in the layout read as hidden.
            Task a = new Task("a");
            var objective = new UserObjective("o", "O", "O", a, new List<IUserTask> { a }, false);
            var task = new JaldeMex.CustomerSoftware.Pace.Shell.Controls.TaskSelector.ViewModel.TaskViewModel(objective, a, null, null);

            objective.Layout.SetState(a, ItemState.DockedExpanded);
            Assert.True(task.IsDisplayed);
            objective.Layout.SetState(a, ItemState.Hidden);
            Assert.False(task.IsDisplayed);
        }

        [Fact]
        public void TaskManager_ObjectiveChange_IsAppliedOnCommit_AndRefusedWhenReadOnly()
        {
            Task a = new Task("a"), b = new Task("b");
            var manager = new UserTaskManager();
            manager.Register(new UserObjective("o", "O", "O", a, new List<IUserTask> { a, b }, false));
            manager.Register(new UserObjective("fixed", "F", "F", a, new List<IUserTask> { a }, true));

            IUserModification<IUserTask> modification = manager.BeginObjectiveChange("o");
            modification.Name = "Renamed";
            modification.ItemsStatus.Single(s => s.Item == b).IsAvailable = false;
            Assert.Equal(new[] { "a", "b" }, manager.GetObjective("o").AvailableTasks.Select(t => t.Id));

            modification.Commit();
            Assert.Equal("Renamed", manager.GetObjective("o").Name);
            Assert.Equal(new[] { "a" }, manager.GetObjective("o").AvailableTasks.Select(t => t.Id));

            // A task made available again is shown, as the Normal state it gets says.
            modification = manager.BeginObjectiveChange("o");
            modification.ItemsStatus.Single(s => s.Item == b).IsAvailable = true;
            modification.Commit();
            Assert.Equal(ItemState.Normal, manager.GetObjective("o").Layout.GetState(b));
            Assert.Contains(b, manager.GetObjective("o").Layout.DisplayedItems);

            Assert.Throws<NotSupportedException>(() => manager.BeginObjectiveChange("fixed"));
            var unknown = Assert.Throws<ArgumentException>(() => manager.BeginObjectiveChange("none"));
            Assert.Equal("The objective is unknown or read-only.", unknown.Message);
        }

        private ActivationService CreateActivationService()
        {
            return new ActivationService("42", 0, "en", "1.0", directory);
        }

        [Fact]
        public void Registration_TrialIsInForce_NoTrialWithoutInit_AndExpiresWhenLaunchesAreUsed()
        {
            ActivationService service = CreateActivationService();
            var registration = new RegistrationViewModel(service);
            Assert.False(registration.IsRegistered);
            Assert.True(registration.IsTrialPeriodExpired);

            service.Init(1);
            Assert.False(registration.IsTrialPeriodExpired);
            service.IncrementLaunchCount();
            Assert.True(registration.IsTrialPeriodExpired);
            Assert.False(registration.IsRegistrationExpired);
        }

        [Fact]
        public void Registration_DurationTrial_RunsUntilItsDate()
        {
            ActivationService service = CreateActivationService();
            service.Init(DateTime.Now.AddDays(10));
            Assert.False(new RegistrationViewModel(service).IsTrialPeriodExpired);
        }

        [Fact]
        public void Registration_WrongCode_IsRefused_AndDoesNotRegister()
        {
            ActivationService service = CreateActivationService();
            var registration = new RegistrationViewModel(service);
            // It listens to the service's activation: only then does 051 hold an accepted key by its validity date.
            Assert.NotNull(typeof(ActivationService).GetField("ActivationSucceeded", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(service));
            var changed = new List<string>();
            registration.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            // Through the commands the registration panel's buttons bind.
            registration.ActivationCode = "ABCD-EFGH-IJKL-MNOP";
            registration.ActivateCommand.Execute(null);

            Assert.False(registration.IsValidCode);
            Assert.True(registration.IsKeyValidationRefused);
            Assert.False(registration.IsRegistrationSucceeded);
            Assert.False(registration.IsRegistered);
            Assert.Contains("IsKeyValidationRefused", changed);

            // Nothing typed is refused as well (051 takes no empty code).
            registration.ActivationCode = null;
            registration.ActivateCommand.Execute(null);
            Assert.False(registration.IsValidCode);

            // Going on without a key hides the panel and registers nothing.
            registration.ContinueCommand.Execute(null);
            Assert.True(registration.IsRegistrationCanceled);
            Assert.False(registration.IsRegistered);
        }
    }
}
