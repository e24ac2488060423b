/*
 * A Menu used as a bread-crumb bar; BreadCrumItem entries rewrite its items when picked.
 */
using System.Windows.Controls;
using System.Windows;

namespace JaldeMex.CustomerSoftware.Pace.Theme.Controls
{
    public class BreadCrum : Menu
    {
        static BreadCrum()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(BreadCrum),
                new FrameworkPropertyMetadata(typeof(BreadCrum)));
        }
        public BreadCrum() { }

        /// <summary>
        /// Drops every item from startingIndex on; an index at or past Items.Count changes nothing.
        /// </summary>
        public void clearPath(int startingIndex)
        {
            while (Items.Count > startingIndex)
                Items.RemoveAt(startingIndex);
        }
    }
}
