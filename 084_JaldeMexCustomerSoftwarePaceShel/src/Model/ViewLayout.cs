using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Model
{
    /// <summary>
    /// This class stores layout information for all items of a task.
    /// </summary>
    [Serializable]
    public class ViewLayout : ISerializable
    {
        #region Attributes
        #region Layout Items
        private readonly IDictionary<string, ItemPosition> positions = new Dictionary<string, ItemPosition>(StringComparer.OrdinalIgnoreCase);
        private readonly IDictionary<string, Size> sizes = new Dictionary<string, Size>(StringComparer.OrdinalIgnoreCase);
        private readonly IDictionary<string, Size> containerSizes = new Dictionary<string, Size>(StringComparer.OrdinalIgnoreCase);
        private readonly IDictionary<string, ItemState> states = new Dictionary<string, ItemState>(StringComparer.OrdinalIgnoreCase);
        #endregion

        #region Layout properties
        private readonly Stream streamLayout; 
        #endregion
        #endregion

        #region Properties

        /// <summary>
        /// Gets the item list
        /// </summary>
        public StringCollection Codes
        {
            // A fresh copy is built on each call, so changes to it do not affect the layout.
            get { return new StringCollection(new List<string>(positions.Keys)); }
        }

        internal Stream StreamLayout
        {
            get { return streamLayout; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new ViewLayout from a layout.
        /// </summary>
        /// <param name="layout">The layout.</param>
        /// <param name="useAllItems">Indicates if all items are assigned to this layout. If <c>false</c>, only displayed items are used.</param>
        public ViewLayout(IUserLayout<IUserView> layout, bool useAllItems = false)
        {
            if (layout == null)
            {
                throw new ArgumentNullException("layout");
            }

            // By default only displayed views are recorded, so hidden views fall back to the
            // defaults of the getters.
            var moduleList = useAllItems ? layout.AvailableItems : layout.DisplayedItems;

            foreach (var item in moduleList)
            {
                // Two items whose identifiers differ only by case make Add throw.
                positions.Add(item.Id, layout.GetPosition(item));
                sizes.Add(item.Id, layout.GetSize(item));
                if (layout is UserViewLayout)
                {
                    containerSizes.Add(item.Id, ((UserViewLayout)layout).GetContainerSize(item));
                    // The stream is the same for every item; it is assigned once per item and the
                    // last assignment wins.
                    streamLayout = ((UserViewLayout)layout).StreamLayout;
                }
                states.Add(item.Id, layout.GetState(item));
            }
        }

        /// <summary>
        /// Keys must match those written in GetObjectData.
        /// </summary>
        protected ViewLayout(SerializationInfo info, StreamingContext context)
        {
            positions = info.GetValue("positions", typeof(Dictionary<string, ItemPosition>)) as Dictionary<string, ItemPosition>;
            sizes = info.GetValue("sizes", typeof(Dictionary<string, Size>)) as Dictionary<string, Size>;
            containerSizes = info.GetValue("containerSizes", typeof(Dictionary<string, Size>)) as Dictionary<string, Size>;
            states = info.GetValue("states", typeof(Dictionary<string, ItemState>)) as Dictionary<string, ItemState>;
            streamLayout = info.GetValue("streamLayout",typeof(Stream)) as Stream;
        } 
        #endregion

        #region Public methods
        /// <summary>
        /// Gets the position of an item. If the item is not in the layout, the default position is returned.
        /// </summary>
        /// <param name="view">The item.</param>
        /// <returns></returns>
        public ItemPosition GetPosition(IUserView view)
        {
            if (Contains(view))
            {
                return positions[view.Id];
            }

            return default(ItemPosition);
        }

        /// <summary>
        /// Gets the size of an item. If the item is not in the layout, a zero size is returned.
        /// </summary>
        /// <param name="view">The item.</param>
        /// <returns></returns>
        public Size GetSize(IUserView view)
        {
            if (Contains(view))
            {
                return sizes[view.Id];
            }

            return default(Size);
        }

        /// <summary>
        /// Throws for a view that is in positions but not in containerSizes, which happens when the
        /// layout was not a UserViewLayout.
        /// </summary>
        internal Size GetContainerSize(IUserView view)
        {
            if (Contains(view))
            {
                return containerSizes[view.Id];
            }

            return default(Size);
        }

        /// <summary>
        /// Gets the state of an item. If the item is not in the layout, <see cref="ItemState.Hidden"/> is returned.
        /// </summary>
        /// <param name="view">The item.</param>
        /// <returns></returns>
        public ItemState GetState(IUserView view)
        {
            if (Contains(view))
            {
                return states[view.Id];
            }

            return ItemState.Hidden;
        }

        /// <summary>
        /// Determines whether the specified item is stored in the layout.
        /// </summary>
        /// <param name="view">The item.</param>
        /// <returns></returns>
        public bool Contains(IUserView view)
        {
            if (view == null)
            {
                return false;
            }

            // Only positions are checked, so the other dictionaries are assumed to hold the same
            // identifiers.
            return positions.ContainsKey(view.Id);
        }
        #endregion

        #region ISerializable Members

        /// <summary>
        /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
        /// <exception cref="T:System.Security.SecurityException">The caller does not have the required permission.</exception>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("positions", positions);
            info.AddValue("sizes", sizes);
            info.AddValue("containerSizes", containerSizes);
            info.AddValue("states", states);
            info.AddValue("streamLayout", streamLayout);
        }

        #endregion
    }
}
