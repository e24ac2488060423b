using System.Collections.Generic;
using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;

namespace JaldeMex.CustomerSoftware.SRP.Diagram.Components
{
    /// <summary>
    /// Event data holding a link's path before and after the change, as points keyed by an int
    /// index.
    /// </summary>
    public class LinkPathChangedEventArg : ComponentEventArg
    {
        #region Fields

        private Dictionary<int, Point> newPath;
        private Dictionary<int, Point> oldPath;

        #endregion

        #region Contructors

        public LinkPathChangedEventArg(BaseComponent baseComponent, Dictionary<int, Point> newPath, Dictionary<int, Point> oldPath)
            : base(baseComponent)
        {
            this.newPath = newPath;
            this.oldPath = oldPath;
        }

        #endregion

        #region Properties

        public Dictionary<int, Point> NewPath
        {
            get { return newPath; }
        }
        public Dictionary<int, Point> OldPath
        {
            get { return oldPath; }
        }
        #endregion
    }
}
