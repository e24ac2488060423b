using System;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.CustomerSoftware.Pace.ShellBusinessToolkit.ProductSheet.ViewModel
{
    /// <summary>
    /// Shared sort orders for ComponentDetail: Native by Index, Alphabetic by Reference.
    /// </summary>
    public static class ComponentDetailComparer
    {
        private class ComponentNativeComparer : IComparer<ComponentDetail>
        {
            public int Compare(ComponentDetail x, ComponentDetail y)
            {
                // Assumes both arguments are non-null.
                return x.Index.CompareTo(y.Index);
            }
        }

        private class ComponentAlphabeticComparer: IComparer<ComponentDetail>
        {
            public int Compare(ComponentDetail x, ComponentDetail y)
            {
                // Ordinal comparison, so uppercase sorts before lowercase and the culture has no
                // effect.
                return string.Compare(x.Reference, y.Reference, StringComparison.Ordinal);
            }
        }

        static object locker = new object();
        static IComparer<ComponentDetail> alphabetic;
        static IComparer<ComponentDetail> native;

        public static IComparer<ComponentDetail> Alphabetic
        {
            get
            {
                // The lock makes each comparer created once even when first requested from several
                // threads.
                lock (locker)
                {
                    if (alphabetic == null)
                        alphabetic = new ComponentAlphabeticComparer();
                }
                return alphabetic;
            }
        }

        public static IComparer<ComponentDetail> Native
        {
            get
            {
                lock (locker)
                {
                    if (native == null)
                        native = new ComponentNativeComparer();
                }
                return native;
            }
        }
    }
}
