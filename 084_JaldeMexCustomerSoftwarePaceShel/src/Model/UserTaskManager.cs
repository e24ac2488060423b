/*
 * Keeps three registries of objectives, tasks and views in memory, where an objective groups tasks
 * and a task groups views, each found by its string identifier. Load checks an XML file against an
 * embedded schema, empties the registries, then rebuilds them with views first, tasks next and
 * objectives last, because each level looks up its child identifiers in the level already filled;
 * it then applies the stored layouts. Save writes the same structure back as XML. SaveViewLayout
 * and LoadViewLayout carry per-task view layouts through a binary stream. Objective and task edits
 * go through modification objects from BeginObjectiveChange and BeginTaskChange, whose Committed
 * and Aborted handlers here apply the edit or drop it and then unhook themselves. AddTask and
 * RemoveTask act on the selected objective, so SelectedObjective must be set before either is
 * called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;

using JaldeMex.CustomerSoftware.Pace.Shell.Properties;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Model
{
    /// <summary>
    ///   Provides management of tasks and views.
    /// </summary>
    public class UserTaskManager : IUserTaskManager
    {
        #region Attributes
        /// <summary>
        /// Result flag shared by ValidateSchema and MyValidationEventHandler: ValidateSchema sets
        /// it to true before reading, and any validation event, warnings included, sets it to false
        /// for the rest of that read.
        /// </summary>
        private bool isValid;
        /// <summary>
        /// Created once and never replaced; Load empties it in place, so the list returned by
        /// Objectives stays the same object. Callers can add to that list directly, which skips the
        /// duplicate-id checks in Register.
        /// </summary>
        private readonly IList<IUserObjective> objectives;
        /// <summary>
        /// Exposed as is through Tasks; CreateTask adds to it through that property rather than
        /// through Register or AddTask.
        /// </summary>
        private readonly IList<IUserTask> tasks;
        /// <summary>
        /// Filled by ExtractViews and Register; every status list built by BeginTaskChange has one
        /// entry per item here.
        /// </summary>
        private readonly IList<IUserView> views;

        /// <summary>
        /// Only stored and returned through SelectedTask; nothing else in this class reads it.
        /// </summary>
        private IUserTask selectedTask;
        /// <summary>
        /// AddTask and RemoveTask use this objective without checking it, so both throw
        /// NullReferenceException when it has not been set.
        /// </summary>
        private IUserObjective selectedObjective;

        #endregion Attributes

        #region Constructors

        /// <summary>
        ///   Initializes a new instance of the <see cref = "UserTaskManager" /> class.
        /// </summary>
        public UserTaskManager()
        {
            // The three lists are readonly and live as long as the manager; Clean empties them but
            // keeps the same instances.
            objectives = new List<IUserObjective>();
            tasks = new List<IUserTask>();
            views = new List<IUserView>();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        ///   Indicate if the current instance contains specified task.
        /// </summary>
        /// <param name = "id">The task identifier.</param>
        /// <returns><c>true</c> If container contains task.</returns>
        public bool ContainsTask(string id)
        {
            // String == is ordinal and case-sensitive, while GetTask ignores case: with a task
            // "Edit" registered, ContainsTask("edit") is false but GetTask("edit") returns it. The
            // whole list is scanned even after a match.
            return Tasks.Count(task => task.Id == id) > 0;
        }

        /// <summary>
        ///   Indicate if the current instance contains specified objective.
        /// </summary>
        /// <param name="objectiveId">The objective identifier.</param>
        /// <returns><c>true</c> if the container contains objective, <c>false</c> otherwise.</returns>
        public bool ContainsObjective(string objectiveId)
        {
            // Ordinal, case-sensitive match; Register, BeginObjectiveChange and GetObjective all
            // rely on this test, so their id matching is exact as well.
            return Objectives.Count(objective => string.Equals(objective.Id, objectiveId, StringComparison.Ordinal)) > 0;
        }

        /// <summary>
        ///   Registers the specified objective.
        /// </summary>
        /// <param name = "objective">The objective.</param>
        /// <exception cref = "ArgumentNullException">
        ///   <paramref name = "objective" /> is <c>null</c>.
        /// </exception>
        public void Register(IUserObjective objective)
        {
            // The null check comes first because objective.Id is read on the next step.
            if (objective == null)
            {
                throw new ArgumentNullException("objective");
            }

            // When the objective id is already known the call does nothing at all, so new tasks or
            // views carried by that objective are not registered either.
            if (!ContainsObjective(objective.Id))
            {
                objectives.Add(objective);
                // Each task the objective carries is registered with its views. A task whose id is
                // already known is skipped together with its views, even if those views are new.
                foreach (IUserTask task in objective.AvailableTasks)
                {
                    if (!ContainsTask(task.Id))
                    {
                        tasks.Add(task);
                        foreach (IUserView unregisteredView in task.AvailableViews)
                        {
                            // A view shared by several tasks is kept once; the first instance
                            // registered under an id wins.
                            if (!ContainsView(unregisteredView.Id))
                            {
                                views.Add(unregisteredView);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        ///   Registers the specified task.
        /// </summary>
        /// <param name = "task">The task.</param>
        /// <exception cref = "ArgumentNullException">
        ///   <paramref name = "task" /> is <c>null</c>.
        /// </exception>
        public void Register(IUserTask task)
        {
            if (task == null)
            {
                throw new ArgumentNullException("task");
            }

            // Same rule as for objectives: a known task id makes the call a no-op, and its views
            // are not examined.
            if (!ContainsTask(task.Id))
            {
                tasks.Add(task);
                foreach (IUserView unregisteredView in task.AvailableViews)
                {
                    // Views are registered only when their id is new, so the view list never holds
                    // two entries with the same id through this path.
                    if (!ContainsView(unregisteredView.Id))
                    {
                        views.Add(unregisteredView);
                    }
                }
            }
        }

        /// <summary>
        ///   Registers the specified view.
        /// </summary>
        /// <param name = "view">The view.</param>
        /// <exception cref = "ArgumentNullException">
        ///   <paramref name = "view" /> is <c>null</c>.
        /// </exception>
        public void Register(IUserView view)
        {
            if (view == null)
            {
                throw new ArgumentNullException("view");
            }

            // Duplicate ids are ignored without error; the first view registered under an id is
            // kept.
            if (!ContainsView(view.Id))
            {
                views.Add(view);
            }
        }

        /// <summary>
        ///   Indicate is the current instance contains specified view.
        /// </summary>
        /// <param name = "id">The view identifier.</param>
        /// <returns><c>true</c> if container contains view.</returns>
        public bool ContainsView(string id)
        {
            // Exact ordinal comparison; ExtractTasks uses this to decide whether a view id in the
            // file can be resolved.
            return Views.Count(view => string.Equals(view.Id, id, StringComparison.Ordinal)) > 0;
        }

        /// <summary>
        ///   Gets the task with the specified identifier.
        /// </summary>
        /// <param name = "taskId">The task identifier.</param>
        /// <returns>The task with the specified identifier.</returns>
        public IUserTask GetTask(string taskId)
        {
            // Case-insensitive, unlike ContainsTask, and returns the first match in list order or
            // null. With tasks "a" and "A" both present, GetTask("A") returns whichever was added
            // first.
            return Tasks.FirstOrDefault(task => string.Equals(task.Id, taskId, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        ///   Gets the view with the specified identifier.
        /// </summary>
        /// <param name = "viewId">The view identifier.</param>
        /// <returns>The view with the specified identifier.</returns>
        public IUserView GetView(string viewId)
        {
            // Exact ordinal match; returns null when no view has the id.
            return Views.FirstOrDefault(view => string.Equals(view.Id, viewId, StringComparison.Ordinal));
        }

        /// <summary>
        ///   Loads the specified XML file.
        /// </summary>
        /// <param name = "xmlFile">The XML file.</param>
        /// <exception cref = "ArgumentNullException">
        ///   <paramref name = "xmlFile" /> is <c>null</c>.
        /// </exception>
        /// <exception cref = "FileNotFoundException">
        ///   <paramref name = "xmlFile" /> does not exist.
        /// </exception>
        public void Load(FileInfo xmlFile)
        {
            // Everything up to Clean only checks the input, so a missing or invalid file throws
            // before the current registries are touched.
            if (xmlFile == null)
            {
                throw new ArgumentNullException("xmlFile");
            }

            // Refresh makes Exists reflect the disk now, not the state cached when the FileInfo
            // was created.
            xmlFile.Refresh();
            if (!xmlFile.Exists)
            {
                throw new FileNotFoundException();
            }

            // The file is read once for schema validation and again by XDocument.Load below;
            // ValidateSchema returns false rather than throwing when the content breaks the
            // schema.
            if (!ValidateSchema(xmlFile))
            {
                throw new ArgumentException(ExceptionResource.XmlFileSchemaNotValid);
            }

            // From here on the registries are rebuilt from scratch. An exception later in Load,
            // such as a bad enum name in the layout, leaves them partly filled.
            Clean();

            XDocument xmlDoc = XDocument.Load(xmlFile.FullName);

            // Load applications objects in current container.
            ExtractViews(xmlDoc);
            // Order matters: ExtractTasks keeps only views already in the view list, and
            // ExtractObjectives keeps only tasks already in the task list, so running them in
            // another order drops items.
            ExtractTasks(xmlDoc);
            ExtractObjectives(xmlDoc);

            // Loading Objectives layout.
            IEnumerable<XElement> xEltObjectivesLayoutCollection = from objectiveLayout in
                                                                       xmlDoc.Descendants("ObjectivesLayout").Descendants("ObjectiveLayout")
                                                                   select objectiveLayout;

            // Layout entries whose id does not match a loaded objective, or that have no id, are
            // skipped.
            foreach (XElement xEltObjectiveLayout in xEltObjectivesLayoutCollection)
            {
                XAttribute xProperty = xEltObjectiveLayout.Attribute("id");
                if ((xProperty != null) && ContainsObjective(xProperty.Value))
                {
                    IUserObjective objective = GetObjective(xProperty.Value);
                    IEnumerable<XElement> xEltDisplayedTasksCollection = from displayedTask in
                                                                             xEltObjectiveLayout.Descendants("DisplayedTasks").Descendants("DisplayedTask")
                                                                         select displayedTask;

                    foreach (XElement xEltDisplayedTask in xEltDisplayedTasksCollection)
                    {
                        XAttribute xEltTaskId = xEltDisplayedTask.Attribute("id");
                        if (xEltTaskId != null)
                        {
                            // The task is looked up in the objective's own task set, so a
                            // DisplayedTask naming a task the objective does not offer has no
                            // effect.
                            IUserTask task = objective.GetTask(xEltTaskId.Value);
                            if (task != null)
                            {
                                XAttribute xEltState = xEltDisplayedTask.Attribute("state");
                                if (xEltState != null)
                                {
                                    // State names are parsed ignoring case, so "normal" and
                                    // "Normal" both work. An unknown name throws ArgumentException
                                    // out of Load.
                                    objective.Layout.SetState(task, (ItemState)Enum.Parse(typeof(ItemState), xEltState.Value, true));
                                }

                                // Only the first PositionIndex under the DisplayedTask is used; a
                                // task without one keeps whatever position the layout already has.
                                if (xEltDisplayedTask.Descendants("PositionIndex").Any())
                                {
                                    var xEltPosition = xEltDisplayedTask.Descendants("PositionIndex").First();

                                    if (xEltPosition != null)
                                    {
                                        XAttribute xAttPositionIndex = xEltPosition.Attribute("index");
                                        if (xAttPositionIndex != null)
                                        {
                                            int index;
                                            // The index must parse as an int, for example
                                            // index="2" puts the task at position 2. Anything else
                                            // throws ArgumentException and stops Load.
                                            if (!int.TryParse(xAttPositionIndex.Value, out index))
                                            {
                                                throw new ArgumentException("Task position index must be an integer", "index");
                                            }

                                            objective.Layout.SetPosition(task, index);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Loading Tasks layout.
            var xEltTasksLayoutCollection = from taskLayout in xmlDoc.Descendants("TasksLayout").Descendants("TaskLayout")
                                            select taskLayout;

            foreach (XElement xEltTaskLayout in xEltTasksLayoutCollection)
            {
                XAttribute xAttTaskId = xEltTaskLayout.Attribute("id");
                // ContainsTask needs an exact-case id here, so GetTask on the next line finds the
                // same task even though it ignores case.
                if ((xAttTaskId != null) && ContainsTask(xAttTaskId.Value))
                {
                    IUserTask task = GetTask(xAttTaskId.Value);
                    var xEltDisplayedViewsCollection = from displayedView in
                                                           xEltTaskLayout.Descendants("DisplayedViews").Descendants("DisplayedView")
                                                       select displayedView;

                    foreach (XElement xEltDisplayedView in xEltDisplayedViewsCollection)
                    {
                        XAttribute xEltDisplayedViewId = xEltDisplayedView.Attribute("id");
                        IUserView displayedView = null;
                        // When the id attribute is missing, displayedView stays null and is still
                        // passed to the layout setters below. When the id names a view the task
                        // does not offer, the entry is skipped.
                        if (xEltDisplayedViewId != null)
                        {
                            displayedView = task.AvailableViews.FirstOrDefault(v => string.Equals(v.Id, xEltDisplayedViewId.Value, StringComparison.Ordinal));
                            if (displayedView == null)
                            {
                                continue;
                            }
                        }

                        XAttribute xEltState = xEltDisplayedView.Attribute("state");
                        if (xEltState != null)
                        {
                            // This parse is case-sensitive, unlike the one for objective layouts,
                            // so the state name must match the ItemState member exactly.
                            task.Layout.SetState(displayedView, (ItemState)Enum.Parse(typeof(ItemState), xEltState.Value));
                        }

                        // Defaults used when the Position element lacks attributes: no docking and
                        // an empty relative source.
                        var xEltPosition = new ItemPosition(DockType.None, string.Empty);
                        // First throws InvalidOperationException when there is no Position
                        // descendant, so every DisplayedView in the file must carry one.
                        XElement xEltDisplayedViewPosition = xEltDisplayedView.Descendants("Position").First();
                        if (xEltDisplayedViewPosition != null)
                        {
                            XAttribute xEltDockType = xEltDisplayedViewPosition.Attribute("dockType");
                            XAttribute xEltRelativeSource = xEltDisplayedViewPosition.Attribute("relativeSource");
                            // The dock type is parsed ignoring case; an unknown name throws
                            // ArgumentException, and a missing attribute gives DockType.None.
                            xEltPosition.DockType = xEltDockType != null ? (DockType)Enum.Parse(typeof(DockType), xEltDockType.Value, true) : DockType.None;
                            xEltPosition.RelativeSource = xEltRelativeSource != null ? xEltRelativeSource.Value : string.Empty;
                            task.Layout.SetPosition(displayedView, xEltPosition);
                        }

                        // Size is optional. Without it the view keeps the size its layout already
                        // holds.
                        if (xEltDisplayedView.DescendantsAndSelf().Any(elt => elt.Name == "Size"))
                        {
                            var size = new Size();
                            XElement xEltDisplayedViewSize = xEltDisplayedView.Descendants("Size").First();
                            if (xEltDisplayedViewSize != null)
                            {
                                XAttribute xEltWidth = xEltDisplayedViewSize.Attribute("width");
                                XAttribute xEltHeight = xEltDisplayedViewSize.Attribute("height");
                                // Invariant parsing matches the culture-free numbers written by
                                // Save, so width="1.5" reads as 1.5 on any machine culture. A
                                // missing attribute gives 0, and a non-numeric value throws
                                // FormatException.
                                size.Width = xEltWidth != null ? double.Parse(xEltWidth.Value, NumberFormatInfo.InvariantInfo) : 0;
                                size.Height = xEltHeight != null ? double.Parse(xEltHeight.Value, NumberFormatInfo.InvariantInfo) : 0;
                                task.Layout.SetSize(displayedView, size);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        ///   Saves this instance.
        /// </summary>
        public Stream SaveViewLayout()
        {
            // The caller receives this MemoryStream and is responsible for it; the method never
            // disposes it.
            Stream stream = new MemoryStream();
            var formatter = new BinaryFormatter();

            IDictionary<string, ViewLayout> layouts = new Dictionary<string, ViewLayout>();

            // One dictionary entry per task, keyed by task id. Dictionary.Add throws
            // ArgumentException when two tasks in the list share an id.
            foreach (IUserTask task in Tasks)
            {
                // Notify the layout that it is being saved
                var userViewLayout = task.Layout as UserViewLayout;
                if (userViewLayout != null)
                {
                    // Saving and saved notifications bracket the snapshot, so listeners can update
                    // the layout just before it is captured. Layouts of other types are captured
                    // without notifications.
                    userViewLayout.RaiseSavingEvent();
                }

                // The ViewLayout built from the task's layout is what goes into the stream, not
                // the live layout object.
                layouts.Add(task.Id, new ViewLayout(task.Layout, true));

                if (userViewLayout != null)
                {
                    userViewLayout.RaiseSavedEvent();
                }
            }

            formatter.Serialize(stream, layouts);
            // Rewinding lets the caller read or pass the stream on straight away; LoadViewLayout
            // rewinds again anyway.
            stream.Position = 0;

            return stream;
        }

        /// <summary>
        /// Restores layouts written by SaveViewLayout onto the tasks registered now. Entries whose
        /// task is no longer present are ignored.
        /// </summary>
        public void LoadViewLayout(Stream stream)
        {
            // A null stream means there is nothing to restore, so the current layouts are left as
            // they are.
            if (stream == null)
            {
                return;
            }

            var formatter = new BinaryFormatter();
            // The stream must be seekable, because the position is reset before reading.
            stream.Position = 0;

            IDictionary<string, ViewLayout> layouts;
            try
            {
                // Only SerializationException is absorbed. A payload of another type fails the
                // cast with InvalidCastException, which reaches the caller.
                layouts = (IDictionary<string, ViewLayout>)formatter.Deserialize(stream);
            }
            catch (SerializationException)
            {
                // Ignore a corrupt layout stream
                return;
            }

            foreach (var pair in layouts)
            {
                string taskId = pair.Key;
                ViewLayout viewLayout = pair.Value;

                // The lookup ignores case, so a saved key "Edit" restores onto a task now
                // registered as "edit".
                IUserTask task = GetTask(taskId);

                if (task != null)
                {
                    // Every view the task currently offers gets values from the saved layout,
                    // including views that were not part of the saved task.
                    foreach (var view in task.AvailableViews)
                    {
                        ItemState state = viewLayout.GetState(view);
                        // A view saved maximized comes back in Normal state; every other state is
                        // restored as saved.
                        if (state == ItemState.Maximized)
                        {
                            // Do not maximize at startup
                            state = ItemState.Normal;
                        }

                        // Position and size go in first and the state last, after the container
                        // size as well, so the final state is applied on top of the restored
                        // geometry.
                        task.Layout.SetPosition(view, viewLayout.GetPosition(view));
                        task.Layout.SetSize(view, viewLayout.GetSize(view));

                        // Container size and StreamLayout exist only on UserViewLayout.
                        // StreamLayout gets the same value on every pass through the view loop.
                        if (task.Layout is UserViewLayout)
                        {
                            ((UserViewLayout)task.Layout).StreamLayout = viewLayout.StreamLayout;
                            ((UserViewLayout)task.Layout).SetContainerSize(view, viewLayout.GetContainerSize(view));
                        }

                        task.Layout.SetState(view, state);
                    }
                }
            }
        }

        /// <summary>
        ///   Add a task.
        /// </summary>
        /// <param name = "userTask">User task to add</param>
        /// <exception cref = "ArgumentNullException">
        ///   Raised when <paramref name = "userTask" /> is <c>null</c>.
        /// </exception>
        /// <exception cref = "NotSupportedException">
        ///   Raised when <paramref name = "userTask" /> is already managed by the
        ///   <see cref = "IUserTaskManager" />.
        /// </exception>
        public void AddTask(IUserTask userTask)
        {
            // Adds the task to the manager and then makes it available in the selected objective
            // through an objective modification.
            if (userTask == null)
            {
                throw new ArgumentNullException("userTask");
            }

            // Duplicates are detected with List.Contains, which compares by Equals, so a different
            // object with an existing id is still accepted.
            if (tasks.Contains(userTask))
            {
                throw new NotSupportedException();
            }

            // The task goes into the list before the modification is built, so
            // BeginObjectiveChange already has a status entry for it. If that call throws
            // (selected objective unset, unknown or read-only), the task stays in the list.
            tasks.Add(userTask);

            // BeginObjectiveChange marks each registered task available only when the objective
            // already holds it. The extra status added next marks the new task available in any
            // case.
            IUserModification<IUserTask> userObjectiveModif = BeginObjectiveChange(selectedObjective.Id);
            userObjectiveModif.ItemsStatus.Add(new UserTaskStatus(userTask, true));

            // The Committed handler hooked up in BeginObjectiveChange applies the change to the
            // existing objective through Change and then disposes the modification.
            userObjectiveModif.Commit();

            // Places the new task last: if the objective now lists four tasks, it gets position
            // index 3.
            selectedObjective.Layout.SetPosition(userTask, selectedObjective.AvailableTasks.Count - 1);
        }

        /// <summary>
        ///   Begins an objective change.
        /// </summary>
        /// <param name="objectiveId">The objective identifier.</param>
        /// <returns>The object that handle the modification.</returns>
        public IUserModification<IUserTask> BeginObjectiveChange(string objectiveId)
        {
            // Builds a modification for an existing, writable objective, listing every registered
            // task with a flag telling whether the objective holds it.
            if (objectiveId == null)
            {
                throw new ArgumentNullException("objectiveId");
            }

            // An unknown id throws ArgumentException and a read-only objective throws
            // NotSupportedException, so no modification is ever built for either.
            if (!ContainsObjective(objectiveId))
            {
                throw new ArgumentException(ExceptionResource.ReadonlyObjective);
            }

            IUserObjective objectiveToChange = GetObjective(objectiveId);

            if (objectiveToChange.IsReadOnly)
            {
                throw new NotSupportedException();
            }

            var tasksStatus = new List<IUserStatus<IUserTask>>();
            string objectiveName = objectiveToChange.Name;
            string objectiveDescription = objectiveToChange.Description;

            // One status per registered task, in list order. With tasks A, B and C and an
            // objective holding only B, the flags are false, true, false.
            foreach (IUserTask task in Tasks)
            {
                tasksStatus.Add(new UserTaskStatus(task, objectiveToChange.GetTask(task.Id) != null));
            }

            // Name and description are copied now, so the modification starts from the objective's
            // values at this moment.
            var modification = new UserObjectiveModification(objectiveId, objectiveName, objectiveDescription, tasksStatus);
            // Both handlers are hooked on each new modification, and each handler unhooks both and
            // disposes it; every modification is handled once.
            modification.Aborted += ObjectiveModificationAborted;
            modification.Committed += ObjectiveModificationCommitted;
            return modification;
        }

        /// <summary>
        /// Applies a committed objective modification. Senders of other types are ignored and keep
        /// their subscriptions.
        /// </summary>
        private void ObjectiveModificationCommitted(object sender, EventArgs e)
        {
            var modification = sender as UserObjectiveModification;

            if (modification != null)
            {
                // An objective still registered under the id is updated in place. The other branch
                // is reached only when it was removed after the modification began.
                if (ContainsObjective(modification.Id))
                {
                    IUserObjective objective = objectives.First(o => string.Equals(o.Id, modification.Id, StringComparison.Ordinal));
                    objective.Change(modification);
                }
                else
                {
                    var objectiveTasks = new List<IUserTask>();

                    foreach (IUserStatus<IUserTask> itemStatus in modification.ItemsStatus)
                    {
                        if (itemStatus.IsAvailable)
                        {
                            objectiveTasks.Add(itemStatus.Item);
                        }
                    }

                    // objectiveTasks[0] becomes the default task, so a modification with no
                    // available task throws ArgumentOutOfRangeException here. The rebuilt
                    // objective is always writable.
                    var objective = new UserObjective(modification.Id, modification.Name, modification.Description, objectiveTasks[0], objectiveTasks, false);
                    objectives.Add(objective);
                }

                // Handlers are removed before disposal so the manager holds no link to the
                // finished modification.
                modification.Aborted -= ObjectiveModificationAborted;
                modification.Committed -= ObjectiveModificationCommitted;
                modification.Dispose();
            }
        }

        /// <summary>
        /// An aborted modification changes nothing in the registries; it is only unhooked and
        /// disposed.
        /// </summary>
        private void ObjectiveModificationAborted(object sender, EventArgs e)
        {
            var modification = sender as UserObjectiveModification;
            if (modification != null)
            {
                modification.Aborted -= ObjectiveModificationAborted;
                modification.Committed -= ObjectiveModificationCommitted;
                modification.Dispose();
            }
        }

        /// <summary>
        ///   Begins a task change.
        /// </summary>
        /// <param name="taskId">The task identifier.</param>
        /// <returns>The object that handles the modification.</returns>
        public IUserModification<IUserView> BeginTaskChange(string taskId)
        {
            // Mirrors BeginObjectiveChange one level down: it lists every registered view with a
            // flag telling whether the task offers it.
            if (taskId == null)
            {
                throw new ArgumentNullException("taskId");
            }

            // ContainsTask is exact-case, so an id differing only in case is rejected here even
            // though GetTask would find it.
            if (!ContainsTask(taskId))
            {
                throw new ArgumentException(ExceptionResource.ReadonlyTask);
            }

            IUserTask taskToChange = GetTask(taskId);

            if (taskToChange.IsReadOnly)
            {
                throw new NotSupportedException();
            }

            var viewsStatus = new List<IUserStatus<IUserView>>();
            string taskName = taskToChange.Name;
            string taskDescription = taskToChange.Description;

            // One status per registered view. With views V1 and V2 and a task offering only V2,
            // the flags are false, true.
            foreach (IUserView view in Views)
            {
                viewsStatus.Add(new UserViewStatus(view, taskToChange.GetView(view.Id) != null));
            }

            // Each call gets its own modification with both handlers attached; they detach
            // themselves on commit or abort.
            var modification = new UserTaskModification(taskId, taskName, taskDescription, viewsStatus);
            modification.Aborted += TaskModificationAborted;
            modification.Committed += TaskModificationCommitted;
            return modification;
        }

        /// <summary>
        /// Applies a committed task modification, either to the existing task or by building a new
        /// one from the views marked available.
        /// </summary>
        private void TaskModificationCommitted(object sender, EventArgs e)
        {
            var modification = sender as UserTaskModification;
            if (modification != null)
            {
                if (ContainsTask(modification.Id))
                {
                    // The lookup is ordinal, matching ContainsTask, so the task changed is the one
                    // whose id matches exactly.
                    IUserTask task = tasks.First(t => string.Equals(t.Id, modification.Id, StringComparison.Ordinal));
                    task.Change(modification);
                }
                else
                {
                    IList<IUserView> viewsList = new List<IUserView>();
                    foreach (IUserStatus<IUserView> itemStatus in modification.ItemsStatus)
                    {
                        if (itemStatus.IsAvailable)
                        {
                            viewsList.Add(itemStatus.Item);
                        }
                    }

                    // A task rebuilt from a modification is writable and may hold no views,
                    // because empty availability is not checked here.
                    var task = new UserTask(modification.Id, modification.Name, modification.Description, viewsList, false);

                    // Sets the default attributes
                    foreach (IUserView view in task.AvailableViews)
                    {
                        // New views start in Normal state, docked to the right, with no relative
                        // source.
                        task.Layout.SetState(view, ItemState.Normal);
                        task.Layout.SetPosition(view, new ItemPosition(DockType.Right, string.Empty));
                    }

                    // AddTask registers the task and adds it to the selected objective, so
                    // SelectedObjective must be set when a new task is committed.
                    AddTask(task);
                }

                // Detached and disposed on both branches, so the same modification cannot be
                // applied twice.
                modification.Aborted -= TaskModificationAborted;
                modification.Committed -= TaskModificationCommitted;
                modification.Dispose();
            }
        }

        /// <summary>
        /// Same cleanup as the objective abort handler; the registries are untouched.
        /// </summary>
        private void TaskModificationAborted(object sender, EventArgs e)
        {
            var modification = sender as UserTaskModification;
            if (modification != null)
            {
                modification.Aborted -= TaskModificationAborted;
                modification.Committed -= TaskModificationCommitted;
                modification.Dispose();
            }
        }

        /// <summary>
        ///   Creates a task.
        /// </summary>
        /// <param name="clonedTaskId">The cloned task identifier.</param>
        public IUserModification<IUserView> CreateTask(string clonedTaskId)
        {
            // For a known id the task is copied under a new Guid-string id, so clones never share
            // the source id. For an unknown id a task is created under that id with empty texts
            // and every registered view.
            string taskId = clonedTaskId;
            if (ContainsTask(clonedTaskId))
            {
                IUserTask clonedTask = GetTask(clonedTaskId);
                taskId = Guid.NewGuid().ToString();
                // The clone receives the source's AvailableViews collection, and its layout starts
                // from whatever UserTask sets up.
                Tasks.Add(new UserTask(taskId, clonedTask.Name, clonedTask.Description, clonedTask.AvailableViews, false));
            }
            else
            {
                // Added through the Tasks property, so no duplicate check runs and
                // TasksCollectionChanged is not raised. A null id still adds a task, then
                // BeginTaskChange throws ArgumentNullException.
                Tasks.Add(new UserTask(clonedTaskId, string.Empty, string.Empty, Views, false));
            }

            // The task is already in the list, so committing this modification updates it in place
            // instead of going through AddTask.
            return BeginTaskChange(taskId);
        }

        /// <summary>
        ///   Saves this instance.
        /// </summary>
        /// <param name="xmlFile">The XML file.</param>
        public void Save(FileSystemInfo xmlFile)
        {
            // Writes the registries and their layouts to xmlFile.FullName in the element layout
            // that Load and its Extract methods read back.
            if (xmlFile == null)
            {
                throw new ArgumentNullException("xmlFile");
            }

            var xDoc = new XDocument();
            var xEltApp = new XElement("ApplicationModules");
            var xEltItems = new XElement("Items");

            // Save objectives.
            var xEltObjectives = new XElement("Objectives");

            foreach (IUserObjective objective in Objectives)
            {
                var xEltObjective = new XElement("Objective");
                xEltObjective.Add(new XAttribute("id", objective.Id));
                xEltObjective.Add(new XAttribute("name", objective.Name));
                xEltObjective.Add(new XAttribute("description", objective.Description));
                // Booleans are written as "True" or "False"; bool.Parse in the Extract methods
                // ignores case, so they read back unchanged.
                xEltObjective.Add(new XAttribute("isReadOnly", objective.IsReadOnly.ToString(CultureInfo.InvariantCulture)));
                var xEltAvailableTasks = new XElement("AvailableTasks");

                foreach (IUserTask task in objective.AvailableTasks)
                {
                    var xEltTaskId = new XElement("AvailableTask");
                    xEltTaskId.Add(new XAttribute("id", task.Id));

                    // Only the default task gets isDefault="true", and ExtractObjectives chooses
                    // it again from that flag. DefaultTask must not be null here.
                    if (string.Equals(objective.DefaultTask.Id, task.Id, StringComparison.Ordinal))
                    {
                        XAttribute xEltIsDefaultTask = new XAttribute("isDefault", "true");
                        xEltTaskId.Add(xEltIsDefaultTask);
                    }

                    xEltAvailableTasks.Add(xEltTaskId);
                }

                xEltObjective.Add(xEltAvailableTasks);
                xEltObjectives.Add(xEltObjective);
            }

            xEltItems.Add(xEltObjectives);

            // Save Tasks.
            var xEltTasks = new XElement("Tasks");

            foreach (IUserTask task in Tasks)
            {
                var xEltTask = new XElement("Task");
                xEltTask.Add(new XAttribute("id", task.Id));
                xEltTask.Add(new XAttribute("name", task.Name));
                xEltTask.Add(new XAttribute("description", task.Description));
                // Task isDetachable is not written, so a reload with ExtractTasks gives false for
                // it.
                xEltTask.Add(new XAttribute("isReadOnly", task.IsReadOnly.ToString(CultureInfo.InvariantCulture)));
                var xEltDisplayedViews = new XElement("AvailableViews");

                // Only view ids are written under a task; ExtractTasks resolves them against the
                // Views section, which Load reads first.
                foreach (IUserView view in task.AvailableViews)
                {
                    var xEltViewId = new XElement("AvailableView");
                    xEltViewId.Add(new XAttribute("id", view.Id));
                    xEltDisplayedViews.Add(xEltViewId);
                }

                xEltTask.Add(xEltDisplayedViews);
                xEltTasks.Add(xEltTask);
            }

            xEltItems.Add(xEltTasks);

            // Save views.
            var xEltViews = new XElement("Views");

            foreach (IUserView view in Views)
            {
                var xEltView = new XElement("View");
                xEltView.Add(new XAttribute("id", view.Id));
                // Only id, name, description and fullName are written, so on reload allowclose and
                // hasHeader fall back to true and isDetachable to false.
                xEltView.Add(new XAttribute("name", view.ViewName));
                xEltView.Add(new XAttribute("description", view.Description));
                // The assembly-qualified name has the form "Type, Assembly, Version=v, Culture=c,
                // PublicKeyToken=t", which ExtractViews splits on commas into the five parts it
                // needs. It comes from the runtime type of view.Module.
                xEltView.Add(new XAttribute("fullName", view.Module.GetType().AssemblyQualifiedName));
                xEltViews.Add(xEltView);
            }

            xEltItems.Add(xEltViews);
            xEltApp.Add(xEltItems);

            // Save layout.
            var xEltLayout = new XElement("Layout");

            // Save Objectives layout.
            var xEltObjectivesLayout = new XElement("ObjectivesLayout");

            foreach (IUserObjective objective in Objectives)
            {
                var xEltObjectiveLayout = new XElement("ObjectiveLayout");
                xEltObjectiveLayout.Add(new XAttribute("id", objective.Id));

                var xEltDisplayedTasks = new XElement("DisplayedTasks");

                // Only displayed items get layout entries; the layout of other items is not
                // written.
                foreach (IUserTask task in objective.Layout.DisplayedItems)
                {
                    var xEltDisplayedTask = new XElement("DisplayedTask");
                    xEltDisplayedTask.Add(new XAttribute("id", task.Id));
                    // The state is written as its enum name, which both layout loaders parse back.
                    xEltDisplayedTask.Add(new XAttribute("state", objective.Layout.GetState(task)));

                    var xEltPositionIndex = new XElement("PositionIndex");
                    // The position is written as an int, the only form the PositionIndex parse in
                    // Load accepts.
                    xEltPositionIndex.Add(new XAttribute("index", objective.Layout.GetPosition(task)));
                    xEltDisplayedTask.Add(xEltPositionIndex);
                    xEltDisplayedTasks.Add(xEltDisplayedTask);
                }

                xEltObjectiveLayout.Add(xEltDisplayedTasks);
                xEltObjectivesLayout.Add(xEltObjectiveLayout);
            }

            xEltLayout.Add(xEltObjectivesLayout);

            // Save Tasks layout.
            var xEltTasksLayout = new XElement("TasksLayout");

            foreach (IUserTask task in Tasks)
            {
                var xEltTaskLayout = new XElement("TaskLayout");
                xEltTaskLayout.Add(new XAttribute("id", task.Id));

                var xEltDisplayedViews = new XElement("DisplayedViews");

                foreach (IUserView view in task.Layout.DisplayedItems)
                {
                    var xEltDisplayedView = new XElement("DisplayedView");
                    xEltDisplayedView.Add(new XAttribute("id", view.Id));
                    xEltDisplayedView.Add(new XAttribute("state", task.Layout.GetState(view)));
                    // The element is attached to its parent before its children are added; the XML
                    // tree is built by reference, so the children still end up in the output.
                    xEltDisplayedViews.Add(xEltDisplayedView);

                    var xEltPosition = new XElement("Position");
                    xEltPosition.Add(new XAttribute("dockType", task.Layout.GetPosition(view).DockType.ToString()));
                    // An XAttribute cannot hold a null value, so a missing relative source is
                    // written as an empty string.
                    string relativeSource = task.Layout.GetPosition(view).RelativeSource ?? string.Empty;
                    xEltPosition.Add(new XAttribute("relativeSource", relativeSource));
                    xEltDisplayedView.Add(xEltPosition);

                    var xEltSize = new XElement("Size");
                    // Doubles passed to XAttribute are formatted independently of culture,
                    // matching the invariant double.Parse in Load.
                    xEltSize.Add(new XAttribute("width", task.Layout.GetSize(view).Width));
                    xEltSize.Add(new XAttribute("height", task.Layout.GetSize(view).Height));
                    xEltDisplayedView.Add(xEltSize);
                }

                xEltTaskLayout.Add(xEltDisplayedViews);
                xEltTasksLayout.Add(xEltTaskLayout);
            }

            xEltLayout.Add(xEltTasksLayout);
            xEltApp.Add(xEltLayout);
            xDoc.Add(xEltApp);
            // Any existing file at that path is overwritten.
            xDoc.Save(xmlFile.FullName);
        }

        /// <summary>
        ///   Validate the specified XML file.
        /// </summary>
        /// <param name = "xmlFile">The file to validate.</param>
        private bool ValidateSchema(FileInfo xmlFile)
        {
            // Reset before each run, so a failure from an earlier file does not carry over.
            isValid = true;
            Assembly myAssembly = Assembly.GetAssembly(typeof(UserTaskManager));
            // The schema is embedded in this assembly under the resource name given here.
            Stream stream = myAssembly.GetManifestResourceStream("JaldeMex.CustomerSoftware.Pace.Shell.Model.ModulesConfiguration.xsd");

            using (var xmlResourceStreamReader = new XmlTextReader(stream))
            {
                var xmlSchema = new XmlSchemaCollection();
                // A null target namespace lets the schema supply its own.
                xmlSchema.Add(null, xmlResourceStreamReader);

                using (var xmlFileStreamReader = new XmlTextReader(xmlFile.OpenRead()))
                {
                    // No DTD, so nothing external is fetched; on .NET a null XmlResolver would leave the
                    // validating reader without the schema (every file then gave a warning and was refused).
                    xmlFileStreamReader.DtdProcessing = DtdProcessing.Prohibit;

                    using (var xmlReader = new XmlValidatingReader(xmlFileStreamReader))
                    {
                        // Validation is by schema. Because a handler is attached below, schema
                        // errors go to it instead of being thrown; malformed XML still throws
                        // XmlException out of Read.
                        xmlReader.ValidationType = ValidationType.Schema;
                        xmlReader.Schemas.Add(xmlSchema);
                        // The handler only clears isValid, so validation goes on after the first
                        // problem.
                        xmlReader.ValidationEventHandler += MyValidationEventHandler;

                        // Parse all the XML.
                        while (xmlReader.Read())
                        {
                        }
                    }
                }
            }

            return isValid;
        }

        /// <summary>
        ///   Handles validation events that occur when validating an XML document
        ///   against a schema.
        /// </summary>
        /// <param name = "sender">Object on which the event was raised.</param>
        /// <param name = "args">Event data.</param>
        private void MyValidationEventHandler(object sender, ValidationEventArgs args)
        {
            // Warnings and errors are treated alike: any event at all makes ValidateSchema return
            // false.
            isValid = false;
        }

        /// <summary>
        ///   Extracts the objectives saved in the XML document.
        /// </summary>
        /// <param name = "xmlDoc">The <see cref = "XDocument" /> that contains objectives.</param>
        private void ExtractObjectives(XDocument xmlDoc)
        {
            // Runs last in Load, after ExtractTasks, because every AvailableTask id is resolved
            // against the task list.
            IEnumerable<XElement> objectives = from objective in xmlDoc.Descendants("Objectives").Descendants("Objective") select objective;

            // Create all objectives with all required datas
            foreach (XElement xEltCurrentObjective in objectives)
            {
                XAttribute xAttObjectiveId = xEltCurrentObjective.Attribute("id");
                XAttribute xAttObjectiveName = xEltCurrentObjective.Attribute("name");
                XAttribute xAttObjectiveDescription = xEltCurrentObjective.Attribute("description");
                XAttribute xAttObjectiveIsReadOnly = xEltCurrentObjective.Attribute("isReadOnly");

                // Objectives without a non-empty id are skipped.
                if ((xAttObjectiveId != null) && !string.IsNullOrEmpty(xAttObjectiveId.Value))
                {
                    var availableTasks = from availTask in xEltCurrentObjective.Descendants("AvailableTasks").Descendants("AvailableTask") select availTask;
                    var tasksLayout = new List<IUserTask>();
                    IUserTask defaultTask = null;

                    foreach (XElement xEltCurrentAvailableTask in availableTasks)
                    {
                        XAttribute xAttAvailTaskId = xEltCurrentAvailableTask.Attribute("id");
                        XAttribute xAttIsDefaultTask = xEltCurrentAvailableTask.Attribute("isDefault");

                        // Task ids the task list does not contain are dropped from the objective.
                        if ((xAttAvailTaskId != null) && ContainsTask(xAttAvailTaskId.Value))
                        {
                            IUserTask task = GetTask(xAttAvailTaskId.Value);
                            tasksLayout.Add(task);
                            if (xAttIsDefaultTask != null)
                            {
                                try
                                {
                                    // Values that are not "true" or "false" are ignored. When
                                    // several tasks say true, the last one wins: with true on the
                                    // first and third of three tasks, the third becomes default.
                                    if (bool.Parse(xAttIsDefaultTask.Value))
                                    {
                                        defaultTask = task;
                                    }
                                }
                                catch (FormatException)
                                {
                                }
                            }
                        }
                    }

                    // An objective left with no resolvable task is not created at all.
                    if (tasksLayout.Count != 0)
                    {
                        if (defaultTask == null)
                        {
                            // Without a valid isDefault flag, the first task in file order becomes
                            // the default.
                            defaultTask = tasksLayout[0];
                        }

                        // An isReadOnly value that is not a boolean throws FormatException, which
                        // is not caught here and ends Load.
                        var objective = new UserObjective(xAttObjectiveId.Value, xAttObjectiveName != null ? xAttObjectiveName.Value : string.Empty, xAttObjectiveDescription != null ? xAttObjectiveDescription.Value : string.Empty, defaultTask, tasksLayout, xAttObjectiveIsReadOnly != null ? bool.Parse(xAttObjectiveIsReadOnly.Value) : false);
                        // Added directly without ContainsObjective, so an id repeated in the file
                        // gives two entries; lookups return the first.
                        this.objectives.Add(objective);
                    }
                }
            }
        }

        /// <summary>
        ///   Extracts the tasks saved in the XML document.
        /// </summary>
        /// <param name = "xmlDoc">The <see cref = "XDocument" /> that contains tasks.</param>
        private void ExtractTasks(XDocument xmlDoc)
        {
            // Runs after ExtractViews, because each AvailableView id is resolved against the view
            // list.
            IEnumerable<XElement> tasks = from view in xmlDoc.Descendants("Tasks").Descendants("Task") select view;

            // Create all tasks with all required datas
            foreach (XElement xEltCurrentTask in tasks)
            {
                // The try covers one task, so a bad boolean attribute drops only that task and the
                // loop moves on.
                try
                {
                    XAttribute xAttTaskId = xEltCurrentTask.Attribute("id");
                    XAttribute xAttTaskName = xEltCurrentTask.Attribute("name");
                    XAttribute xAttTaskDescription = xEltCurrentTask.Attribute("description");
                    XAttribute xAttTaskIsReadOnly = xEltCurrentTask.Attribute("isReadOnly");
                    XAttribute xAttTaskIsDetachable = xEltCurrentTask.Attribute("isDetachable");

                    if ((xAttTaskId == null) || string.IsNullOrEmpty(xAttTaskId.Value))
                    {
                        continue;
                    }

                    var availableViews = from availView in xEltCurrentTask.Descendants("AvailableViews").Descendants("AvailableView") select availView;
                    var viewsLayout = new List<IUserView>();

                    foreach (XElement xEltCurrentAvailableView in availableViews)
                    {
                        XAttribute xAttAvailableViewId = xEltCurrentAvailableView.Attribute("id");

                        // View ids missing from the view list, such as views whose control type
                        // failed to load, are left out.
                        if ((xAttAvailableViewId != null) && ContainsView(xAttAvailableViewId.Value))
                        {
                            viewsLayout.Add(GetView(xAttAvailableViewId.Value));
                        }
                    }

                    // Tasks with no resolvable view are dropped, which also drops them from any
                    // objective naming them.
                    if (viewsLayout.Count == 0)
                    {
                        continue;
                    }

                    var task = new UserTask(xAttTaskId.Value, xAttTaskName != null ? xAttTaskName.Value : string.Empty, xAttTaskDescription != null ? xAttTaskDescription.Value : string.Empty, viewsLayout, xAttTaskIsReadOnly != null ? bool.Parse(xAttTaskIsReadOnly.Value) : false, xAttTaskIsDetachable != null ? bool.Parse(xAttTaskIsDetachable.Value) : false);
                    // Added without a duplicate-id check; a repeated id in the file gives two
                    // tasks.
                    this.tasks.Add(task);
                }
                catch (FormatException)
                {
                    continue;
                }
            }
        }

        /// <summary>
        ///   Extracts the XML and create IUserViews.
        /// </summary>
        private void ExtractViews(XDocument xmlDoc)
        {
            // Runs first in Load. For each View element it creates the control named by fullName
            // and wraps it in a UserView.
            IEnumerable<XElement> views = from view in xmlDoc.Descendants("Views").Descendants("View") select view;

            // Create all views with all required datas
            foreach (XElement xEltCurrentView in views)
            {
                XAttribute xAttViewId = xEltCurrentView.Attribute("id");
                XAttribute xAttViewName = xEltCurrentView.Attribute("name");
                XAttribute xAttViewDescription = xEltCurrentView.Attribute("description");
                XAttribute xAttViewFullName = xEltCurrentView.Attribute("fullName");
                // The attribute name is read as "allowclose" in lower case.
                XAttribute xAttViewAllowClose = xEltCurrentView.Attribute("allowclose");
                XAttribute xAttIsDetachable = xEltCurrentView.Attribute("isDetachable");
                XAttribute xAttHasHeader = xEltCurrentView.Attribute("hasHeader");

                //initialize with null
                try
                {
                    UIElement uiViewContent = null;

                    // A View without fullName is skipped entirely, because the UserView is built
                    // only inside this branch.
                    if (xAttViewFullName != null)
                    {
                        // "Ns.Chart, Lib, Version=v, Culture=c, PublicKeyToken=t" splits into five
                        // parts: the type name, then four assembly-name parts that are joined back
                        // together below.
                        string[] strCore = xAttViewFullName.Value.Split(',');

                        if (strCore.Count() < 5)
                        {
                            // FileFormatException derives from FormatException, so the outer catch
                            // takes it and only this view is skipped.
                            throw new FileFormatException(String.Format(CultureInfo.CurrentCulture, ExceptionResource.ConfigurationFileFormatViewFullNameException, xAttViewId));
                        }

                        // The first attempt loads the assembly with its full identity: name,
                        // version, culture and public key token.
                        string strAssembly = String.Format(CultureInfo.CurrentCulture, "{0}, {1}, {2}, {3}", strCore[1], strCore[2], strCore[3], strCore[4]);

                        try
                        {
                            // assemblyQualifiedName
                            Type userControlType = Assembly.Load(strAssembly).GetType(strCore[0], true, true);
                            // A type that is not a UIElement gives null here and again in the
                            // retry, so the view is then built with null content.
                            uiViewContent = Activator.CreateInstance(userControlType) as UIElement;
                        }
                        catch (TypeLoadException)
                        {
                            //do nothing.
                        }
                        catch (FileLoadException)
                        {
                            //do nothing
                        }

                        // The retry loads by simple assembly name, ignoring version and key, so
                        // another build of that assembly can still supply the type.
                        if (uiViewContent == null)
                        {
                            //no type found with Version and PublicKey, retry with AssemblyName only
                            Assembly assembly = Assembly.Load(strCore[1]);
                            Type userControlType = assembly.GetType(strCore[0], true, true);
                            uiViewContent = Activator.CreateInstance(userControlType) as UIElement;
                        }

                        // A view is closable and has a header unless the attribute is "false" in
                        // any case with surrounding spaces; " False " therefore turns the option
                        // off.
                        var userView = new UserView((xAttViewId == null) ? string.Empty : xAttViewId.Value, (xAttViewName == null) ? string.Empty : xAttViewName.Value, (xAttViewDescription == null) ? string.Empty : xAttViewDescription.Value, uiViewContent, ((xAttViewAllowClose == null) || (xAttViewAllowClose.Value.ToUpperInvariant().Trim() != "FALSE")), (xAttHasHeader == null || (xAttHasHeader.Value.ToUpperInvariant().Trim() != bool.FalseString.ToUpperInvariant())));

                        // Detachable only when the attribute reads "true" in any case after
                        // trimming; any other value leaves the default.
                        if (xAttIsDetachable != null && xAttIsDetachable.Value.ToUpperInvariant().Trim() == "TRUE")
                        {
                            userView.IsDetachable = true;
                        }

                        // Added without ContainsView, so a view id repeated in the file gives two
                        // entries; GetView returns the first.
                        this.views.Add(userView);
                    }
                }
                catch (FormatException)
                {
                    //do nothing
                }
                catch (FileLoadException)
                {
                    //do nothing
                }
                catch (BadImageFormatException)
                {
                    //do nothing
                }
                catch (TargetInvocationException)
                {
                    // the view content could not be instantiated
                }
            }
        }

        /// <summary>
        /// Builds only the View elements whose id equals viewId, using the same steps as
        /// ExtractViews. Each such view is also added to the view list, and the last one built is
        /// returned, or null when none matched or construction failed.
        /// </summary>
        private IUserView ExtractView(XDocument xmlDoc, string viewId)
        {
            UserView returnedView = null;
            IEnumerable<XElement> views = from view in xmlDoc.Descendants("Views").Descendants("View") select view;

            foreach (XElement xEltCurrentView in views)
            {
                XAttribute xAttViewId = xEltCurrentView.Attribute("id");

                // A View element with no id attribute throws NullReferenceException here.
                // CompareTo uses culture-sensitive comparison, and 0 means equal.
                if (xAttViewId.Value.CompareTo(viewId) == 0)
                {
                    XAttribute xAttViewName = xEltCurrentView.Attribute("name");
                    XAttribute xAttViewDescription = xEltCurrentView.Attribute("description");
                    XAttribute xAttViewFullName = xEltCurrentView.Attribute("fullName");
                    XAttribute xAttViewAllowClose = xEltCurrentView.Attribute("allowclose");
                    XAttribute xAttIsDetachable = xEltCurrentView.Attribute("isDetachable");
                    XAttribute xAttHasHeader = xEltCurrentView.Attribute("hasHeader");

                    //initialize with null
                    try
                    {
                        UIElement uiViewContent = null;

                        if (xAttViewFullName != null)
                        {
                            string[] strCore = xAttViewFullName.Value.Split(',');

                            if (strCore.Count() < 5)
                            {
                                // As in ExtractViews, this FileFormatException is caught as a
                                // FormatException below, and the method then returns null.
                                throw new FileFormatException(String.Format(CultureInfo.CurrentCulture, ExceptionResource.ConfigurationFileFormatViewFullNameException, xAttViewId));
                            }

                            string strAssembly = String.Format(CultureInfo.CurrentCulture, "{0}, {1}, {2}, {3}", strCore[1], strCore[2], strCore[3], strCore[4]);

                            try
                            {
                                //assemblyQualifiedName
                                Type userControlType = Assembly.Load(strAssembly).GetType(strCore[0], true, true);
                                uiViewContent = Activator.CreateInstance(userControlType) as UIElement;
                            }
                            catch (TypeLoadException)
                            {
                                //do nothing.
                            }
                            catch (FileLoadException)
                            {
                                //do nothing
                            }

                            // Same fallback as in ExtractViews: retry with the simple assembly
                            // name once the full identity gives nothing.
                            if (uiViewContent == null)
                            {
                                //no type found with Version and PublicKey, retry with AssemblyName only
                                Assembly assembly = Assembly.Load(strCore[1]);
                                Type userControlType = assembly.GetType(strCore[0], true, true);
                                uiViewContent = Activator.CreateInstance(userControlType) as UIElement;
                            }

                            returnedView = new UserView((xAttViewId == null) ? string.Empty : xAttViewId.Value, (xAttViewName == null) ? string.Empty : xAttViewName.Value, (xAttViewDescription == null) ? string.Empty : xAttViewDescription.Value, uiViewContent, ((xAttViewAllowClose == null) || (xAttViewAllowClose.Value.ToUpperInvariant().Trim() != "FALSE")), (xAttHasHeader == null || (xAttHasHeader.Value.ToUpperInvariant().Trim() != bool.FalseString.ToUpperInvariant())));

                            if (xAttIsDetachable != null && xAttIsDetachable.Value.ToUpperInvariant().Trim() == "TRUE")
                            {
                                returnedView.IsDetachable = true;
                            }

                            // The view joins the registry as a side effect of the lookup, even
                            // when an equal id is already present.
                            this.views.Add(returnedView);
                        }
                    }
                    catch (FormatException)
                    {
                        //do nothing
                    }
                    catch (FileLoadException)
                    {
                        //do nothing
                    }
                    catch (BadImageFormatException)
                    {
                        //do nothing
                    }
                    catch (TargetInvocationException)
                    {
                        // the view content could not be instantiated
                    }
                }
            }

            return returnedView;
        }

        /// <summary>
        ///   Cleanup container content.
        /// </summary>
        private void Clean()
        {
            // Only the contents are cleared; the three list instances stay the same, and no
            // collection-changed event is raised.
            objectives.Clear();
            tasks.Clear();
            views.Clear();
        }

        /// <summary>
        /// Removes the task from the selected objective and then from the task list, raising
        /// TasksCollectionChanged; returns false without any event when no task matches.
        /// </summary>
        public bool RemoveTask(string taskId)
        {
            bool result = false;
            // The lookup ignores case, so RemoveTask("edit") removes a task registered as "Edit".
            IUserTask userTask = GetTask(taskId);

            if (userTask != null)
            {
                // The selected objective must be set. The task is removed from it by id before it
                // leaves the manager's list.
                selectedObjective.Remove(userTask.Id);
                // The task's views stay registered; only the task itself leaves the list.
                tasks.Remove(userTask);
                if (TasksCollectionChanged != null)
                {
                    TasksCollectionChanged(this, new CollectionChangeEventArgs(CollectionChangeAction.Remove, userTask));
                }

                result = true;
            }

            return result;
        }

        /// <summary>
        ///   Gets the the objective with the specified identifier.
        /// </summary>
        /// <param name="objectiveId">The objective identifier.</param>
        /// <returns>The objective with the specified identifier.</returns>
        public IUserObjective GetObjective(string objectiveId)
        {
            // Returns null for unknown ids; otherwise the first objective with an exact ordinal
            // match.
            if (ContainsObjective(objectiveId))
            {
                return Objectives.First(objective => string.Equals(objective.Id, objectiveId, StringComparison.Ordinal));
            }

            return null;
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// The live backing list, not a copy, so changes made through it skip the checks in
        /// Register.
        /// </summary>
        public IList<IUserObjective> Objectives
        {
            get { return objectives; }
        }

        /// <summary>
        /// The change event fires only when a different reference is assigned; assigning the same
        /// objective again does nothing.
        /// </summary>
        [Obsolete("Use Objective property in TaskSelectorControl class instead")]
        public IUserObjective SelectedObjective
        {
            get { return selectedObjective; }

            set
            {
                if (selectedObjective != value)
                {
                    selectedObjective = value;
                    // Handlers are checked for null before raising, so a setter with no
                    // subscribers is a plain assignment.
                    if (null != SelectedObjectiveChanged)
                    {
                        SelectedObjectiveChanged(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Works like SelectedObjective: the event fires only when a different task reference is
        /// assigned.
        /// </summary>
        [Obsolete("Use SelectTask method from TaskSelectorControl class instead")]
        public IUserTask SelectedTask
        {
            get { return selectedTask; }

            set
            {
                if (selectedTask != value)
                {
                    selectedTask = value;
                    if (null != SelectedTaskChanged)
                    {
                        SelectedTaskChanged(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// The live task list; Load, AddTask, CreateTask and RemoveTask all change this same
        /// instance.
        /// </summary>
        public IList<IUserTask> Tasks
        {
            get { return tasks; }
        }

        /// <summary>
        /// The live view list, shared with the ContainsView and GetView lookups.
        /// </summary>
        public IList<IUserView> Views
        {
            get { return views; }
        }

        #endregion Properties

        #region Events

        /// <summary>
        ///   Triggered when the objective list change.
        /// </summary>
        public event EventHandler<CollectionChangeEventArgs> ObjectivesCollectionChanged;

        /// <summary>
        /// Marked obsolete as an error, so any code outside obsolete members that uses it fails to
        /// compile; only the SelectedObjective setter raises it.
        /// </summary>
        [Obsolete("This event should not be used anymore", true)]
        public event EventHandler<EventArgs> SelectedObjectiveChanged;

        /// <summary>
        /// Same as SelectedObjectiveChanged: raised only by the SelectedTask setter, and unusable
        /// elsewhere without a compile error.
        /// </summary>
        [Obsolete("This event should not be used anymore", true)]
        public event EventHandler<EventArgs> SelectedTaskChanged;

        /// <summary>
        ///   Triggered when the task list change.
        /// </summary>
        public event EventHandler<CollectionChangeEventArgs> TasksCollectionChanged;

        /// <summary>
        ///   Triggered when the view list change.
        /// </summary>
        public event EventHandler<CollectionChangeEventArgs> ViewsCollectionChanged;

        #endregion Events
    }
}
