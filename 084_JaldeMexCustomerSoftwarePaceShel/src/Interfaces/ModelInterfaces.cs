using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Model
{
    /// <summary>
    /// Display state of a view in a task, or of a task in an objective.
    /// </summary>
    public enum ItemState
    {
        Hidden,
        Normal,
        Docked,
        DockedExpanded,
        Visible,
        Maximized
    }

    /// <summary>
    /// Side a view is docked to, in the container or relative to another view.
    /// </summary>
    public enum DockType
    {
        None,
        Left,
        Top,
        Right,
        Bottom
    }

    /// <summary>
    /// Carries the item whose position changed.
    /// </summary>
    public class ItemEventArgs<T> : EventArgs
    {
        public ItemEventArgs(T item)
        {
            Item = item;
        }

        public T Item { get; private set; }
    }

    /// <summary>
    /// A view that a task can display.
    /// </summary>
    public interface IUserView : INotifyPropertyChanged
    {
        event EventHandler IsDetachedChanged;

        string Id { get; }
        string ViewName { get; }
        string Description { get; }
        UIElement Module { get; }
        UIElement ToolBar { get; }
        bool AllowClose { get; }
        bool HasHeader { get; }
        bool IsDetached { get; set; }
        bool IsDetachable { get; set; }
    }

    /// <summary>
    /// Whether an item is part of a modified task or objective.
    /// </summary>
    public interface IUserStatus<T>
    {
        event EventHandler<EventArgs> AvailabilityChanged;
        event EventHandler<EventArgs> DetachabilityChanged;

        bool IsAvailable { get; set; }
        bool IsDetachable { get; set; }
        T Item { get; }
    }

    /// <summary>
    /// A pending change of a task (its views) or of an objective (its tasks).
    /// </summary>
    public interface IUserModification<T>
    {
        event EventHandler<EventArgs> Aborted;
        event EventHandler<EventArgs> Committed;

        string Id { get; }
        string Name { get; set; }
        string Description { get; set; }
        bool ModificationInProgress { get; }
        IList<IUserStatus<T>> ItemsStatus { get; }

        void Abort();
        void Commit();
    }

    /// <summary>
    /// States, positions and sizes of the views of a task.
    /// </summary>
    public interface IUserLayout<T>
    {
        event EventHandler<CollectionChangeEventArgs> DisplayedItemsCollectionChanged;
        event EventHandler<EventArgs> Changed;
        event EventHandler<EventArgs> SelectedItemChanged;
        event EventHandler<ItemStateChangedEventArgs<T>> StateChanged;
        event EventHandler<ItemEventArgs<T>> PositionChanged;
        event EventHandler<EventArgs> Saving;
        event EventHandler<EventArgs> Saved;

        IList<T> DisplayedItems { get; }
        IList<T> AvailableItems { get; }
        T SelectedItem { get; set; }

        ItemPosition GetPosition(T item);
        void SetPosition(T item, ItemPosition position);
        Size GetSize(T item);
        void SetSize(T item, Size size);
        ItemState GetState(T item);
        void SetState(T item, ItemState state);
        void Change(IUserModification<T> modification);
    }

    /// <summary>
    /// States and order of the tasks of an objective.
    /// </summary>
    public interface IUserObjectiveLayout
    {
        event EventHandler<CollectionChangeEventArgs> DisplayedItemsCollectionChanged;
        event EventHandler<EventArgs> Changed;
        event EventHandler<EventArgs> SelectedItemChanged;
        event EventHandler<ItemStateChangedEventArgs<IUserTask>> StateChanged;
        event EventHandler<ItemEventArgs<IUserTask>> PositionChanged;

        IList<IUserTask> DisplayedItems { get; }
        IList<IUserTask> AvailableItems { get; }
        IUserTask SelectedItem { get; set; }

        int GetPosition(IUserTask item);
        void SetPosition(IUserTask item, int position);
        ItemState GetState(IUserTask item);
        void SetState(IUserTask item, ItemState state);
        void Change(IUserModification<IUserTask> modification);
    }

    /// <summary>
    /// A task: a set of views and their layout.
    /// </summary>
    public interface IUserTask
    {
        event EventHandler<EventArgs> LayoutChanged;
        event EventHandler TaskStateChanged;
        event EventHandler<CollectionChangeEventArgs> ViewsCollectionChanged;

        string Id { get; }
        string Name { get; set; }
        string Description { get; set; }
        bool IsReadOnly { get; }
        bool IsDetachable { get; set; }
        bool IsDetached { get; set; }
        IList<IUserView> AvailableViews { get; }
        IUserLayout<IUserView> Layout { get; }

        void Change(IUserModification<IUserView> modification);
        IUserView GetView(string viewId);
        bool Contains(string id);
    }

    /// <summary>
    /// An objective: a set of tasks and their layout.
    /// </summary>
    public interface IUserObjective
    {
        event EventHandler<EventArgs> LayoutChanged;
        event EventHandler<CollectionChangeEventArgs> TasksCollectionChanged;

        string Id { get; }
        string Name { get; }
        string Description { get; }
        bool IsReadOnly { get; }
        IList<IUserTask> AvailableTasks { get; }
        IUserTask DefaultTask { get; }
        IUserObjectiveLayout Layout { get; }

        void Change(IUserModification<IUserTask> modification);
        bool Contains(string id);
        void Remove(string id);
        IUserTask GetTask(string taskId);
    }

    /// <summary>
    /// Holds the objectives, tasks and views of the application, read from the configuration file.
    /// </summary>
    public interface IUserTaskManager
    {
        event EventHandler<CollectionChangeEventArgs> ObjectivesCollectionChanged;
        event EventHandler<CollectionChangeEventArgs> TasksCollectionChanged;
        event EventHandler<CollectionChangeEventArgs> ViewsCollectionChanged;

        IList<IUserObjective> Objectives { get; }
        IList<IUserTask> Tasks { get; }
        IList<IUserView> Views { get; }

        bool ContainsObjective(string objectiveId);
        bool ContainsTask(string id);
        bool ContainsView(string id);
        IUserObjective GetObjective(string objectiveId);
        IUserTask GetTask(string taskId);
        IUserView GetView(string viewId);
        void Register(IUserObjective objective);
        void Register(IUserTask task);
        void Register(IUserView view);
        void Load(FileInfo xmlFile);
        void Save(FileSystemInfo xmlFile);
        Stream SaveViewLayout();
        void LoadViewLayout(Stream stream);
        void AddTask(IUserTask userTask);
        bool RemoveTask(string taskId);
        IUserModification<IUserTask> BeginObjectiveChange(string objectiveId);
        IUserModification<IUserView> BeginTaskChange(string taskId);
        IUserModification<IUserView> CreateTask(string clonedTaskId);
    }
}
