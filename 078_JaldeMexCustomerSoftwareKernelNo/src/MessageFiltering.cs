using System;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Kernel.Notifying
{
    /// <summary>
    /// Holds filters grouped by key; a message whose identifier and context match a stored filter
    /// is suppressed by the notifier.
    /// </summary>
    public class MessageFilteringManagement
    {
        private readonly Dictionary<string, MessageFilterList> _messageFilterDictionary = new Dictionary<string, MessageFilterList>();

        public MessageFilteringManagement()
        {
        }

        /// <summary>
        /// The Message filter dictionary
        /// </summary>
        public Dictionary<string, MessageFilterList> MessageFilterDictionary { get { return _messageFilterDictionary; } }

        /// <summary>
        /// Add a filter for a specified Key. If there is no filter container for the key it is created.
        /// </summary>
        /// <param name="filterKey">The filter key.</param>
        /// <param name="filterContext">The filter context.</param>
        /// <returns></returns>
        public MessageFilter AddFilter(string filterKey, IComparable[] filterContext)
        {
            MessageFilter theFilter = null;
            // A null key or context adds nothing and returns null.
            if (filterKey != null && filterContext != null)
            {
                // If no filter list exist for the key, it has to be created 
                if (!_messageFilterDictionary.ContainsKey(filterKey))
                {
                    _messageFilterDictionary.Add(filterKey, new MessageFilterList(filterKey));
                }

                MessageFilterList theList = _messageFilterDictionary[filterKey];
                // Returns null when an equal context already exists, so callers can tell a new
                // filter from a duplicate.
                if (theList.Find(filterContext) == null)
                {
                    theFilter = theList.Add(filterContext);
                }
            }
            return theFilter;
        }

        /// <summary>
        /// Remove the filter for a specified Key. If the filter container is empty it is removed.
        /// </summary>
        /// <param name="filterKey">The filter key.</param>
        /// <param name="filterContext">The filter context.</param>
        /// <returns></returns>
        public MessageFilter RemoveFilter(string filterKey, params IComparable[] filterContext)
        {
            MessageFilter theFilter = null;
            // The key's list is dropped once empty, so the dictionary only ever holds keys with at
            // least one filter.
            if (filterKey != null && filterContext != null && _messageFilterDictionary.ContainsKey(filterKey))
            {
                MessageFilterList theList = _messageFilterDictionary[filterKey];
                theFilter = theList.Remove(filterContext);
                if (theList.Count == 0)
                {
                    _messageFilterDictionary.Remove(filterKey);
                }
            }
            return theFilter;
        }

        /// <summary>
        /// Finds a filter which has the same Key and Context. Returns null if there is none.
        /// </summary>
        /// <param name="filterKey">The filter key.</param>
        /// <param name="filterContext">The filter context.</param>
        /// <returns></returns>
        public MessageFilter FindFilter(string filterKey, IComparable[] filterContext)
        {
            MessageFilter theFilter = null;
            if (filterKey != null && filterContext != null && _messageFilterDictionary.ContainsKey(filterKey))
            {
                theFilter = _messageFilterDictionary[filterKey].Find(filterContext);
            }
            return theFilter;
        }
    }

    /// <summary>
    /// A list of Message Filters. Each element has the same Key.
    /// </summary>
    public class MessageFilterList : List<MessageFilter>
    {
        private readonly string _filterKeyProperty;

        public MessageFilterList(string filterKey)
        {
            _filterKeyProperty = filterKey;
        }

        /// <summary>
        /// The message key.
        /// </summary>
        public string FilterKey
        {
            get { return _filterKeyProperty; }
        }

        /// <summary>
        /// Adds a specified filter to the list if it does not already exist.
        /// </summary>
        /// <remarks>
        /// This method checks for an existing filter (same list of parameters) and adds the parameter if it does not exist already
        /// </remarks>
        /// <param name="filterContext">The filter context identifier.</param>
        /// <returns></returns>
        public MessageFilter Add(IComparable[] filterContext)
        {
            // Adding an equal context returns the existing filter rather than a second copy.
            MessageFilter filter = Find(filterContext);
            if (filter == null)
            {
                filter = new MessageFilter(_filterKeyProperty, filterContext);
                base.Add(filter);
            }
            return filter;
        }

        /// <summary>
        /// Finds a filter with same information.
        /// If several filters has the same parameter a MessageFilter using amounts should be used
        /// </summary>
        /// <param name="filterContext">The filter context.</param>
        /// <returns>The filter if it is found, otherwise, null</returns>
        public MessageFilter Find(IComparable[] filterContext)
        {
            MessageFilter filterFound = null;
            foreach (MessageFilter filter in this)
            {
                // Contexts of different length never match; equal-length ones are compared element
                // by element with CompareTo, so each element must be non-null and comparable with
                // its counterpart's type.
                if (filterContext.Length == filter.FilterContext().Length)
                {
                    bool filtersAreEqual = true;
                    for (int i = 0; i < filterContext.Length; i++)
                    {
                        // If one of the filter is not equal, the other does not match anyway
                        if (filterContext[i].CompareTo(filter.FilterContext()[i]) != 0)
                        {
                            filtersAreEqual = false;
                            break;
                        }
                    }
                    if (filtersAreEqual)
                    {
                        filterFound = filter;
                    }
                }
                // The first match wins; later equal entries cannot exist while items enter only
                // through Add.
                if (filterFound != null)
                {
                    break;
                }
            }
            return filterFound;
        }

        /// <summary>
        /// Removes the specified filter.
        /// </summary>
        /// <param name="filterContext">The filter context.</param>
        /// <returns></returns>
        public MessageFilter Remove(IComparable[] filterContext)
        {
            MessageFilter filter = Find(filterContext);
            if (filter != null)
            {
                // Removes only the first equal filter found.
                base.Remove(filter);
            }

            return filter;
        }
    }

    /// <summary>
    /// Define a filter that holds a set of parameters. This filter is used to
    /// compare a filter with same parameters
    /// </summary>
    public class MessageFilter
    {
        private readonly IComparable[] _filterContext;
        private readonly string _filterKeyProperty;

        private MessageFilter() { }

        public MessageFilter(string filterKey, IComparable[] filterContext)
        {
            _filterContext = filterContext;
            _filterKeyProperty = filterKey;
        }

        /// <summary>
        /// Gets the message context.
        /// </summary>
        /// <returns>The associated message context</returns>
        public IComparable[] FilterContext()
        {
            return _filterContext;
        }

        /// <summary>
        /// The message key.
        /// </summary>
        public string FilterKey
        {
            get { return _filterKeyProperty; }
        }
    }
}
