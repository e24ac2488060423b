/*
 * Tracks an ordered list of available tasks, the subset currently displayed and a state per task.
 * The displayed list follows the available order, because AddOrUpdateDisplayedItems inserts each
 * shown task before the first displayed task that sits later among the available ones. SetState
 * drives display membership and keeps a single maximized task by demoting the previous one. Change
 * applies a modification's availability statuses, adding new tasks as Normal and removing
 * unavailable ones everywhere. Selection, state and position changes raise events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using JaldeMex.CustomerSoftware.Pace.Shell.Properties;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Model
{
    public class UserObjectiveLayout : IUserObjectiveLayout
    {
        /// <summary>
        /// Order here defines task positions and the relative order of displayedItems.
        /// </summary>
        private readonly IList<IUserTask> availableItems;
        /// <summary>
        /// Tasks whose state is not Hidden, kept in availableItems order.
        /// </summary>
        private readonly IList<IUserTask> displayedItems;

        /// <summary>
        /// One entry per available task, and GetState and SetState reject tasks without one.
        /// </summary>
        private Dictionary<IUserTask, ItemState> itemsStates;

        private IUserTask selectedItem;

        #region IUserObjectiveLayout Members

        public IList<IUserTask> AvailableItems
        {
            get
            {
                return this.availableItems;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Every displayed task must also be available, or ArgumentException reports its Id.
        /// </summary>
        public UserObjectiveLayout(IList<IUserTask> availableTasks, IList<IUserTask> displayedTasks)
        {
            if (availableTasks == null)
            {
                throw new ArgumentNullException("availableTasks");
            }

            if (displayedTasks == null)
            {
                throw new ArgumentNullException("displayedTasks");
            }

            foreach (var item in displayedTasks)
            {
                if (!availableTasks.Contains(item))
                {
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, ExceptionResource.DisplayedTaskNotAvailable, item.Id), "displayedTasks");
                }
            }

            this.availableItems = new List<IUserTask>();
            this.displayedItems = new List<IUserTask>(displayedTasks);
            this.itemsStates = new Dictionary<IUserTask, ItemState>();

            // Example: available [A,B,C] with displayed [C,A]. C becomes Normal and is reinserted
            // after A, then A goes before C, so DisplayedItems ends as [A,C].
            this.Initialize(availableTasks, displayedTasks);
        }

        private void Initialize(IList<IUserTask> availableTasks, IList<IUserTask> displayedTasks)
        {
            this.availableItems.Clear();

            foreach (var item in availableTasks)
            {
                this.availableItems.Add(item);
                // Everything starts Hidden, and a task repeated in availableTasks makes
                // Dictionary.Add throw.
                this.itemsStates.Add(item, ItemState.Hidden);
            }

            foreach (var item in displayedTasks)
            {
                if (availableTasks.Contains(item))
                {
                    this.SetState(item, ItemState.Normal);
                }
                else
                {
                    this.SetState(item, ItemState.Hidden);
                }
            }
        }

        #endregion

        #region IUserObjectiveLayout Members

        public event EventHandler<CollectionChangeEventArgs> DisplayedItemsCollectionChanged;

        public event EventHandler<EventArgs> Changed;

        public event EventHandler<EventArgs> SelectedItemChanged;
        protected void OnSelectedItemChanged(EventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }
            if (this.SelectedItemChanged != null)
            {
                this.SelectedItemChanged(this, e);
            }
        }

        public IList<IUserTask> DisplayedItems
        {
            get { return this.displayedItems; }
        }

        public IUserTask SelectedItem
        {
            get
            {
                return this.selectedItem;
            }
            set
            {
                // The event fires on every assignment, including the same task again.
                this.selectedItem = value;
                this.OnSelectedItemChanged(new EventArgs());
            }
        }

        public ItemState GetState(IUserTask item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            if (!this.itemsStates.ContainsKey(item))
            {
                throw new ArgumentException("Unable to find the associated state", "item");
            }

            return this.itemsStates[item];
        }

        /// <summary>
        /// No events are raised here. For an available status, only an unknown task is added as
        /// Normal and shown, while a known task keeps its state. For an unavailable status, the
        /// task leaves all three collections.
        /// </summary>
        public void Change(IUserModification<IUserTask> modification)
        {
            if (modification == null)
            {
                throw new ArgumentNullException("modification");
            }
            foreach (var status in modification.ItemsStatus)
            {
                if (status.IsAvailable)
                {
                    // Update the available items.
                    var isNew = !this.itemsStates.ContainsKey(status.Item);
                    if (isNew)
                    {
                        this.itemsStates.Add(status.Item, ItemState.Normal);
                    }

                    // The task must be in availableItems before AddOrUpdateDisplayedItems runs,
                    // since that method places the task by its index there. New tasks are
                    // appended, so they are shown last.
                    if (!this.availableItems.Contains(status.Item))
                    {
                        this.availableItems.Add(status.Item);
                    }

                    if (isNew)
                    {
                        this.AddOrUpdateDisplayedItems(status.Item);
                    }
                }
                else
                {
                    if (this.itemsStates.ContainsKey(status.Item))
                    {
                        this.itemsStates.Remove(status.Item);
                    }

                    if (this.displayedItems.Contains(status.Item))
                    {
                        this.displayedItems.Remove(status.Item);
                    }

                    if (this.availableItems.Contains(status.Item))
                    {
                        this.availableItems.Remove(status.Item);
                    }
                }
            }
        }

        /// <summary>
        /// Hidden removes the task from displayedItems, and any other state reinserts it in
        /// available order. Maximized first demotes another maximized task, matched by Id, through
        /// a recursive call, so that task's StateChanged fires before this one.
        /// </summary>
        public void SetState(IUserTask item, ItemState state)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            if (!this.itemsStates.ContainsKey(item))
            {
                throw new ArgumentException("task not available");
            }

            var oldState = this.itemsStates[item];
            this.itemsStates[item] = state;

            if (state == ItemState.Hidden)
            {
                this.displayedItems.Remove(item);
            }
            else
            {
                this.AddOrUpdateDisplayedItems(item);
            }

            if (state == ItemState.Maximized)
            {
                IUserTask maximized = null;
                foreach (var it in this.itemsStates.Keys)
                {
                    if ((it.Id != item.Id) && (this.itemsStates[it] == ItemState.Maximized))
                    {
                        maximized = it;
                        break;
                    }
                }

                if (maximized != null)
                {
                    this.SetState(maximized, ItemState.Normal);
                }
            }

            this.OnStateChanged(new ItemStateChangedEventArgs<IUserTask>(item) { OldState = oldState, NewState = state });
        }

        public event EventHandler<ItemStateChangedEventArgs<IUserTask>> StateChanged;
        private void OnStateChanged(ItemStateChangedEventArgs<IUserTask> args)
        {
            if (this.StateChanged != null)
            {
                this.StateChanged(this, args);
            }
        }

        public event EventHandler<ItemEventArgs<IUserTask>> PositionChanged;

        private void OnPositionChanged(ItemEventArgs<IUserTask> args)
        {
            if (this.PositionChanged != null)
            {
                this.PositionChanged(this, args);
            }
        }

        /// <summary>
        /// The index is in availableItems, not in displayedItems.
        /// </summary>
        public int GetPosition(IUserTask item)
        {
            if (item == null)
            {
                throw new ArgumentNullException();
            }
            if (!this.availableItems.Contains(item))
            {
                throw new ArgumentException("item");
            }

            return this.availableItems.IndexOf(item);
        }

        /// <summary>
        /// Example: with [A,B,C], SetPosition(A,2) removes A to give [B,C] and inserts it at 2,
        /// giving [B,C,A]. The position must lie in 0..Count-1, or Insert throws after A was
        /// removed. Only availableItems is reordered.
        /// </summary>
        public void SetPosition(IUserTask item, int position)
        {
            if (item == null)
            {
                throw new ArgumentNullException();
            }

            var oldPosition = this.GetPosition(item);
            if (oldPosition != position)
            {
                // Removing.
                this.availableItems.Remove(item);

                // Inserting.
                this.availableItems.Insert(position, item);
                this.OnPositionChanged(new ItemEventArgs<IUserTask>(item));
            }
        }

        #endregion

        /// <summary>
        /// Example: with available [A,B,C,D] and displayed [A,D], showing C finds D as the first
        /// displayed task with a later index (3 &gt; 2), so C goes at D's slot, giving [A,C,D]. If
        /// none is later, Math.Min clamps the index so the task is appended.
        /// </summary>
        private void AddOrUpdateDisplayedItems(IUserTask item)
        {
            if (this.displayedItems.Contains(item))
            {
                this.displayedItems.Remove(item);
            }

            var currentTaskIndex = this.availableItems.IndexOf(item);
            var indexToInsert = this.availableItems.Count;

            foreach (var displayedTask in this.displayedItems)
            {
                var displayedTaskIndex = this.availableItems.IndexOf(displayedTask);
                if (displayedTaskIndex > currentTaskIndex)
                {
                    indexToInsert = this.displayedItems.IndexOf(displayedTask);
                    break;
                }
            }

            this.displayedItems.Insert(Math.Min(indexToInsert, this.displayedItems.Count), item);
        }
    }
}
