namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Media3D;

    /// <summary>
    /// Searches the visual tree for children and ancestors of a given type.
    /// </summary>
    public static class TreeHelper
    {
        /// <summary>
        /// Returns the first descendant of type T, depth first, or null when there is none.
        /// </summary>
        public static T FindVisualChild<T>(DependencyObject parent) where T : DependencyObject
        {
            if (!IsVisual(parent))
            {
                return null;
            }

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                T found = child as T ?? FindVisualChild<T>(child);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns every descendant of type T, in depth-first order.
        /// </summary>
        public static List<T> FindVisualChildren<T>(DependencyObject parent) where T : DependencyObject
        {
            var children = new List<T>();
            if (IsVisual(parent))
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                    T typedChild = child as T;
                    if (typedChild != null)
                    {
                        children.Add(typedChild);
                    }

                    children.AddRange(FindVisualChildren<T>(child));
                }
            }

            return children;
        }

        /// <summary>
        /// Returns the nearest ancestor of type T, or null when there is none.
        /// </summary>
        public static T FindVisualAncestor<T>(DependencyObject element) where T : DependencyObject
        {
            return FindAncestor(typeof(T), element) as T;
        }

        /// <summary>
        /// Returns the nearest ancestor that is of the given type (or derives from it), or null. The
        /// visual parent is followed, and the logical one for elements outside the visual tree.
        /// </summary>
        public static DependencyObject FindAncestor(Type ancestorType, DependencyObject element)
        {
            DependencyObject current = GetParent(element);
            while (current != null && !ancestorType.IsInstanceOfType(current))
            {
                current = GetParent(current);
            }

            return current;
        }

        private static DependencyObject GetParent(DependencyObject element)
        {
            if (element == null)
            {
                return null;
            }

            return IsVisual(element) ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
        }

        private static bool IsVisual(DependencyObject element)
        {
            return element is Visual || element is Visual3D;
        }
    }
}
