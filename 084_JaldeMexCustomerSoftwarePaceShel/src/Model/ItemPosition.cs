/*
 * Holds a dock type, a relative source name and an index, and compares as a value on all three
 * fields. The constructors store a null source as the empty string. So new ItemPosition(d, null)
 * equals new ItemPosition(d, ""), and in both the index is 0.
 */
using System;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Model
{
    [Serializable]
    public struct ItemPosition
    {
        private DockType dockType;
        private string relativeSource;
        private int itemIndex;

        public DockType DockType
        {
            get { return dockType; }
            set { dockType = value; }
        }

        public string RelativeSource
        {
            get { return relativeSource; }
            set { relativeSource = value; }
        }

        public int Index
        {
            get { return itemIndex; }
            set { itemIndex = value; }
        }

        public ItemPosition(DockType dock, string source)
        {
            dockType = dock;
            relativeSource = source ?? string.Empty;
            itemIndex = 0;
        }

        public ItemPosition(DockType dock, string source, int index)
        {
            dockType = dock;
            relativeSource = source ?? string.Empty;
            itemIndex = index;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (obj.GetType() != typeof(ItemPosition))
            {
                return false;
            }

            return Equals((ItemPosition)obj);
        }

        public bool Equals(ItemPosition other)
        {
            // Source names are compared with string ==, which matches by value and is
            // case-sensitive.
            return DockType == other.DockType && RelativeSource == other.RelativeSource && Index == other.Index;
        }

        public static bool operator ==(ItemPosition position1, ItemPosition position2)
        {
            return position1.Equals(position2);
        }

        public static bool operator !=(ItemPosition position1, ItemPosition position2)
        {
            return !position1.Equals(position2);
        }

        public override int GetHashCode()
        {
            // The hash leaves out Index. Positions that differ only by index share a hash, which
            // stays consistent with Equals. The null check covers default(ItemPosition), whose
            // source is null because no constructor ran.
            return DockType.GetHashCode() ^ (RelativeSource == null ? string.Empty.GetHashCode() : RelativeSource.GetHashCode());
        }
    }
}
