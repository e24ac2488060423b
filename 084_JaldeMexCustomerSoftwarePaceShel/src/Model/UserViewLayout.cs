using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Linq;
using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.Pace.Shell.Properties;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Model
{
    /// <summary>
    /// Represents the layout of user views in the user interface. 
    /// </summary>
    public class UserViewLayout : IUserLayout<IUserView>
    {
        private readonly IList<IUserView> displayedItems;
        private readonly IList<IUserView> availableItems;
        private readonly Dictionary<IUserView, ItemPosition> itemsPositions;
        private readonly Dictionary<IUserView, ItemState> itemsStates;
        private readonly Dictionary<IUserView, Size> itemsSizes;
        private readonly Dictionary<IUserView, Size> itemsContainerSizes;

        private IUserView selectedItem;

        private bool sizeHaveBeenScaling;

        /// <summary>
        /// Initializes a new instance of the <see cref="UserViewLayout"/> class. 
        /// </summary>
        /// <param name="availableViews">The list of available views. </param>
        /// <param name="displayedViews">The list of displayed views. </param>
        public UserViewLayout(IList<IUserView> availableViews, IList<IUserView> displayedViews)
        {
            if (availableViews == null)
            {
                throw new ArgumentNullException("availableViews");
            }

            if (displayedViews == null)
            {
                throw new ArgumentNullException("displayedViews");
            }

            availableItems = new List<IUserView>();
            foreach (var availableView in availableViews)
            {
                availableItems.Add(availableView);
            }

            foreach (var displayedView in displayedViews)
            {
                // Every displayed view must also be in availableViews, since only available views
                // get the state entries SetState requires.
                if (!availableViews.Contains(displayedView))
                {                    
                    throw new ArgumentException(
                        string.Format(
                            CultureInfo.InvariantCulture, ExceptionResource.DisplayedViewNotAvailable, displayedView.Id),
                        "displayedViews");
                }
            }

            // The caller's list is kept, not copied, so SetState and Change add and remove views
            // in that same list. Available views, in contrast, are copied above.
            displayedItems = displayedViews;

            itemsPositions = new Dictionary<IUserView, ItemPosition>();
            itemsSizes = new Dictionary<IUserView, Size>();
            itemsContainerSizes = new Dictionary<IUserView, Size>();
            itemsStates = new Dictionary<IUserView, ItemState>();
            
            // The dictionaries must exist before Initialize, because SetState rejects views
            // without a state entry.
            Initialize(availableViews, displayedViews);
        }

        private void Initialize(IList<IUserView> availableViews, IList<IUserView> displayedViews)
        {
            foreach (var availableView in availableViews)
            {
                // Dictionary.Add throws ArgumentException when availableViews holds the same view
                // twice. Every view starts at DockType.Right with an empty string, Size.Empty for
                // both sizes, and Hidden.
                itemsPositions.Add(availableView, new ItemPosition(DockType.Right, string.Empty));
                itemsSizes.Add(availableView, Size.Empty);
                itemsContainerSizes.Add(availableView, Size.Empty);
                itemsStates.Add(availableView, ItemState.Hidden);
            }

            // displayedViews is the same list as displayedItems and already holds each of these
            // views. SetState(Normal) therefore never adds or removes while this loop enumerates
            // it; it only sets the state and raises StateChanged.
            foreach (var displayedView in displayedViews)
            {
                SetState(displayedView, ItemState.Normal);
            }
        }

        /// <summary>
        /// Occurs when the list of displayed items has changed. 
        /// </summary>
        public event EventHandler<CollectionChangeEventArgs> DisplayedItemsCollectionChanged;

        /// <summary>
        /// Occurs when the properties of the current layout change (size, position, state...). 
        /// </summary>
        public event EventHandler<EventArgs> Changed;

        /// <summary>
        /// Occurs when the selection changed. 
        /// </summary>
        public event EventHandler<EventArgs> SelectedItemChanged;

        /// <summary>
        /// Raises the <see cref="SelectedItemChanged"/> event. 
        /// </summary>
        /// <param name="e">Instance containing the event data. </param>
        /// <exception cref="ArgumentNullException">e is null. </exception>
        protected void OnSelectedItemChanged(EventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            if (SelectedItemChanged != null)
            {
                SelectedItemChanged(this, e);
            }
        }

        /// <summary>
        /// Occurs when a item state change. 
        /// </summary>
        public event EventHandler<ItemStateChangedEventArgs<IUserView>> StateChanged;

        private void OnStateChanged(ItemStateChangedEventArgs<IUserView> args)
        {
            if (StateChanged != null)
            {
                StateChanged(this, args);
            }
        }

        /// <summary>
        /// Gets the list of displayed items. 
        /// </summary>
        public IList<IUserView> DisplayedItems
        {
            get
            {
                // A read-only wrapper over the live list: callers cannot modify it, but later
                // SetState and Change updates show through.
                return new ReadOnlyCollection<IUserView>(displayedItems);
            }
        }

        /// <summary>
        /// Occurs when the current layout has been saved. 
        /// </summary>
        public event EventHandler<EventArgs> Saved;

        /// <summary>
        /// Gets the list of available items. 
        /// </summary>
        public IList<IUserView> AvailableItems
        {
            get
            {
                return new ReadOnlyCollection<IUserView>(availableItems);
            }
        }

        /// <summary>
        /// Gets or sets the selected item. 
        /// </summary>
        public IUserView SelectedItem
        {
            get
            {
                return selectedItem;
            }
            
            set
            {
                // The event fires on every assignment, even when the value is unchanged. The value
                // is not checked against the layout's views.
                selectedItem = value;
                OnSelectedItemChanged(new EventArgs());
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [size have been scaling]. 
        /// </summary>
        /// <value>
        ///     <c>true</c> if [size have been scaling]; otherwise, <c>false</c>. 
        /// </value>
        public bool SizeHaveBeenScaling
        {
            get
            {
                return sizeHaveBeenScaling;
            }

            set
            {
                sizeHaveBeenScaling = value;
            }
        }

        /// <summary>
        /// Gets or sets stream layout. 
        /// </summary>
        /// <value>
        /// The stream layout. 
        /// </value>
        internal Stream StreamLayout
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the position for a view. 
        /// </summary>
        /// <param name="item">The view. </param>
        /// <returns>The view's position. </returns>
        public ItemPosition GetPosition(IUserView item)
        {    
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // Views unknown to the layout, including those removed by Change, throw instead of
            // returning a default.
            if (!itemsPositions.ContainsKey(item))
            {
                throw new ArgumentException(ExceptionResource.UnknownAssociatedPosition, "item");
            }

            return itemsPositions[item];
        }

        /// <summary>
        /// Returns the size for a view. 
        /// </summary>
        /// <param name="item">The view. </param>
        /// <returns>The view's size. </returns>
        /// <exception cref="ArgumentNullException">view is null. </exception>
        /// <exception cref="ArgumentException">Unable to find associated size;view. </exception>
        public Size GetSize(IUserView item)
        {   
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            if (!itemsSizes.ContainsKey(item))
            {
                throw new ArgumentException("Unable to find the associated size", "item");
            }

            return itemsSizes[item];
        }

        /// <summary>
        /// Returns the state for a view. 
        /// </summary>
        /// <param name="item">The view. </param>
        /// <returns>The view's state. </returns>
        /// <exception cref="ArgumentNullException">view is null. </exception>
        /// <exception cref="ArgumentException">Unable to find associated state;view. </exception>
        public ItemState GetState(IUserView item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            if (!itemsStates.ContainsKey(item))
            {
                throw new ArgumentException("Unable to find the associated state", "item");
            }

            return itemsStates[item];
        }

        /// <summary>
        /// Sets the position for a view. 
        /// </summary>
        /// <param name="item">The view. </param>
        /// <param name="position">The new position. </param>
        /// <exception cref="ArgumentNullException">view is null. </exception>
        /// <exception cref="ArgumentException">View does not belong to the Layout. </exception>
        public void SetPosition(IUserView item, ItemPosition position)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            if (!itemsPositions.ContainsKey(item))
            {
                throw new ArgumentException(ExceptionResource.ViewDoesntBelongToLayout);
            }
            
            itemsPositions[item] = position;
        }

        /// <summary>
        /// Sets the size for a view. 
        /// </summary>
        /// <param name="item">The view. </param>
        /// <param name="size">The new size. </param>
        /// <exception cref="ArgumentNullException">view is null. </exception>
        /// <exception cref="ArgumentException">View does not belong to the Layout. </exception>
        public void SetSize(IUserView item, Size size)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            if (!itemsSizes.ContainsKey(item))
            {
                throw new ArgumentException(ExceptionResource.ViewDoesntBelongToLayout);
            }
            
            // Unlike the three-argument overload, this never rescales other views or sets
            // SizeHaveBeenScaling.
            itemsSizes[item] = size;
        }

        /// <summary>
        /// Sets the size for a view and scales components. 
        /// </summary>
        /// <param name="item">The item. </param>
        /// <param name="size">The size. </param>
        /// <param name="scaleSizes">if set to <c>true</c> [scale sizes]. </param>
        internal void SetSize(IUserView item, Size size, bool scaleSizes)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            if (!itemsSizes.ContainsKey(item))
            {
                throw new ArgumentException(ExceptionResource.ViewDoesntBelongToLayout);
            }

            if (scaleSizes)
            {
                Size formerSize = itemsSizes[item];

                // Each other view is scaled by how much this view changed, and the old size must
                // be read before the entry is overwritten below. Example: this view goes from
                // 400x300 to 800x150, giving ratios 2 and 0.5, so another view of 100x200 becomes
                // 200x100.
                double widthRatio = size.Width / formerSize.Width;
                double heightRatio = size.Height / formerSize.Height;

                // use to do modification in the dictionary trought the foreach
                var tmpDictionnary = new List<KeyValuePair<IUserView, Size>>(itemsSizes);

                // Writing through the indexer while enumerating the dictionary itself would end
                // the loop with an InvalidOperationException.
                foreach (var key in tmpDictionnary)
                {
                    // Reference comparison skips only this exact instance, which receives the
                    // unscaled new size at the end instead of a ratio-derived one.
                    if (!ReferenceEquals(key.Key, item))
                    {
                        itemsSizes[key.Key] = new Size(key.Value.Width * widthRatio, key.Value.Height * heightRatio);
                    }
                }

                // This flag is set only here and through the SizeHaveBeenScaling setter; nothing
                // in this class clears it.
                sizeHaveBeenScaling = true;
            }

            itemsSizes[item] = size;
        }

        /// <summary>
        /// Sets the state for a view (Hidden/Normal/Maximized). 
        /// </summary>
        /// <param name="item">The view. </param>
        /// <param name="state">The new state. </param>
        /// <exception cref="ArgumentNullException">view is null. </exception>
        /// <exception cref="ArgumentException">View not available. </exception>
        public void SetState(IUserView item, ItemState state)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            if (!itemsStates.ContainsKey(item))
            {
                throw new ArgumentException("view not available");
            }

            // The old state is captured so the event reports the transition. The event is raised
            // even when old and new states are equal.
            ItemState oldState = itemsStates[item];
            itemsStates[item] = state;
            switch (state)
            {
                case ItemState.Hidden:
                    // Hidden removes the view from the displayed list. Normal and Maximized append
                    // it only if absent, so a view never appears twice and switching between
                    // Normal and Maximized keeps its place.
                    if (displayedItems.Contains(item))
                    {
                        displayedItems.Remove(item);
                    }

                    break;
                case ItemState.Normal:
                    if (!displayedItems.Contains(item))
                    {
                        displayedItems.Add(item);
                    }

                    break;
                case ItemState.Maximized:
                    if (!displayedItems.Contains(item))
                    {
                        displayedItems.Add(item);
                    }

                    // Find Maximized
                    IUserView maximizedView = null;
                    // At most one view stays maximized: the first other view already in the
                    // Maximized state is demoted. Views are matched by Id here, so another
                    // instance with the same Id is not treated as a competitor. The loop breaks
                    // before SetState writes to itemsStates, so this key enumeration is not
                    // invalidated.
                    foreach (var itemState in itemsStates.Keys)
                    {
                        if ((itemState.Id != item.Id) && (itemsStates[itemState] == ItemState.Maximized))
                        {
                            maximizedView = itemState;
                            break;
                        }
                    }

                    if (maximizedView != null)
                    {
                        // The recursive call takes the Normal branch, so recursion is one level
                        // deep. The demoted view's StateChanged is raised before this item's.
                        SetState(maximizedView, ItemState.Normal);
                    }

                    break;
            }

            OnStateChanged(new ItemStateChangedEventArgs<IUserView>(item) { OldState = oldState, NewState = state });
        }

        /// <summary>
        /// Returns the max position. 
        /// </summary>
        /// <returns>The max position. </returns>
        private static ItemPosition GetMaxPosition()
        {
            // The same placement Initialize gives to views known at construction.
            return new ItemPosition(DockType.Right, string.Empty);
        }

        /// <summary>
        /// Returns the container size for a view. 
        /// </summary>
        /// <param name="item">The view. </param>
        /// <returns>The view's container size. </returns>
        /// <exception cref="ArgumentNullException">view is null. </exception>
        /// <exception cref="ArgumentException">Unable to find associated size;view. </exception>
        internal Size GetContainerSize(IUserView item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            if (!itemsContainerSizes.ContainsKey(item))
            {
                throw new ArgumentException("Unable to find the associated container size", "item");
            }

            return itemsContainerSizes[item];
        }

        /// <summary>
        /// Sets the container size for a view. 
        /// </summary>
        /// <param name="item">The view. </param>
        /// <param name="size">The new size. </param>
        /// <exception cref="ArgumentNullException">view is null. </exception>
        /// <exception cref="ArgumentException">View does not belong to the Layout. </exception>
        internal void SetContainerSize(IUserView item, Size size)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            if (!itemsContainerSizes.ContainsKey(item))
            {
                throw new ArgumentException(ExceptionResource.ViewDoesntBelongToLayout);
            }

            itemsContainerSizes[item] = size;
        }

        /// <summary>
        /// Changes the layout. 
        /// </summary>
        /// <param name="modification">The modification. </param>
        /// <exception cref="ArgumentNullException">modification is null. </exception>
        public void Change(IUserModification<IUserView> modification)
        {
            if (modification == null)
            {
                throw new ArgumentNullException("modification");
            }

            // Items not listed in the modification are left as they are. AvailableItems is not
            // updated here and still lists the views given at construction.
            foreach (var itemStatus in modification.ItemsStatus)
            {
                // An available item keeps any existing position, size and state entries. Only
                // missing ones get defaults, so a view that was already known keeps its geometry.
                if (itemStatus.IsAvailable)
                {
                    if (!itemsStates.ContainsKey(itemStatus.Item))
                    {
                        itemsStates.Add(itemStatus.Item, ItemState.Hidden);
                    }

                    if (!itemsPositions.ContainsKey(itemStatus.Item))
                    {
                        itemsPositions.Add(itemStatus.Item, GetMaxPosition());
                    }

                    if (!itemsSizes.ContainsKey(itemStatus.Item))
                    {
                        // Views first added here start at 200x200, whereas views known at
                        // construction start with Size.Empty.
                        itemsSizes.Add(itemStatus.Item, new Size(200, 200));
                    }

                    if (!itemsContainerSizes.ContainsKey(itemStatus.Item))
                    {
                        itemsContainerSizes.Add(itemStatus.Item, new Size(200, 200));
                    }

                    // Every listed available item becomes displayed, including ones that were
                    // hidden, and a maximized one drops back to Normal.
                    SetState(itemStatus.Item, ItemState.Normal);
                }
                else
                {
                    if (itemsStates.ContainsKey(itemStatus.Item))
                    {
                        // The view is hidden through SetState before its entries are removed,
                        // because SetState needs the state entry. This also takes it off the
                        // displayed list and raises StateChanged with Hidden.
                        SetState(itemStatus.Item, ItemState.Hidden);
                    }

                    if (itemsStates.ContainsKey(itemStatus.Item))
                    {
                        itemsStates.Remove(itemStatus.Item);
                    }

                    if (itemsPositions.ContainsKey(itemStatus.Item))
                    {
                        itemsPositions.Remove(itemStatus.Item);
                    }

                    if (itemsSizes.ContainsKey(itemStatus.Item))
                    {
                        itemsSizes.Remove(itemStatus.Item);
                    }

                    if (itemsContainerSizes.ContainsKey(itemStatus.Item))
                    {
                        itemsContainerSizes.Remove(itemStatus.Item);
                    }

                    if (displayedItems.Contains(itemStatus.Item))
                    {
                        displayedItems.Remove(itemStatus.Item);
                    }
                }
            }
        }

        /// <summary>
        /// Occurs when a view position change. 
        /// </summary>
        public event EventHandler<ItemEventArgs<IUserView>> PositionChanged;

        /// <summary>
        /// Occurs when the layout is about to be saved. 
        /// </summary>
        public event EventHandler<EventArgs> Saving;

        /// <summary>
        /// Raises the saving event. 
        /// </summary>
        public void RaiseSavingEvent()
        {
            // Copying the delegate first means an unsubscribe on another thread between the null
            // check and the call cannot cause a NullReferenceException.
            EventHandler<EventArgs> handler = Saving;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises the saved event. 
        /// </summary>
        public void RaiseSavedEvent()
        {
            EventHandler<EventArgs> handler = Saved;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
