/*
 * Bread-crumb entries built on MenuItem: each walks the logical tree up to its top-level header
 * (the root) and from there to the owning BreadCrum. Picking a nested submenu entry truncates the
 * bar after that root and appends XAML-serialized copies of the entries from just below the root
 * down to the picked one, so the chosen path becomes visible crumbs. Template styling treats items
 * whose root sits at index 0 as the first crumb.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Collections.Generic;
using System.Windows.Markup;
using System.Windows.Shapes;

namespace JaldeMex.CustomerSoftware.Pace.Theme.Controls
{
    [Serializable]
    public class BreadCrumItem : MenuItem
    {

        static BreadCrumItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(BreadCrumItem),
                new FrameworkPropertyMetadata(typeof(BreadCrumItem)));
        }


        public BreadCrumItem() { }

        public override void OnApplyTemplate()
        {
            // For a nested entry the root is its top-level ancestor, so entries inside the first
            // crumb's submenu get the same styling.
            var rootitem = getRootElement();
            if (rootitem!=null && getBreadCrum().Items.IndexOf(rootitem) == 0)
            {//if is the first in the bread-crum hide the back side and change the corner.
                DependencyObject backSide = GetTemplateChild("ArrowTail");
                if (backSide != null)
                    ((System.Windows.Shapes.Path)backSide).Visibility = Visibility.Collapsed;
                backSide = GetTemplateChild("ArrowCore");
                if (backSide != null)
                    ((Border)backSide).BorderThickness = new Thickness(1, 1, 0, 1);
            }
            base.OnApplyTemplate();

        }
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            if (Role == MenuItemRole.SubmenuItem || Role == MenuItemRole.SubmenuHeader)
            {
                BreadCrum bc = getBreadCrum();
                bc.clearPath(bc.Items.IndexOf(getRootElement()) + 1); //delete path after this element
               
                // Example: root A, submenu B, picked entry C: items after A are removed, then
                // copies of B and C are appended in that order.
                foreach (BreadCrumItem mi in getPath())// and copy path to this element in the breadCrum
                {
                    bc.Items.Add(mi.Clone());
                }
                

            }
            base.OnMouseDown(e);
        }

        protected override void OnClick()
        {
     
                    base.OnClick();
                    
        }

        private List<BreadCrumItem> getPath()
        {
            var l = new List<BreadCrumItem>();
            // Collects this item and its ancestors below the top-level header, then reverses them
            // into root-down order.
            for (BreadCrumItem item = this; (item.Role != MenuItemRole.TopLevelHeader); item = LogicalTreeHelper.GetParent(item) as BreadCrumItem)
            {
                l.Add(item);
            }
            l.Reverse();
            return l;
        }

        private BreadCrumItem getRootElement()
        {
           BreadCrumItem item = this;
           // Yields null if the walk meets a parent that is not a BreadCrumItem before reaching a
           // top-level header.
           for (;item!=null && (item.Role != MenuItemRole.TopLevelHeader); item = LogicalTreeHelper.GetParent(item) as BreadCrumItem)
            {
              
            }
            return item;
        }

        private BreadCrum getBreadCrum()
        {
            return LogicalTreeHelper.GetParent(getRootElement()) as BreadCrum;
        }

        private BreadCrumItem Clone()
        {
            // Round-trips through XAML to get a separate instance, leaving the original in its
            // submenu.
            string save = System.Windows.Markup.XamlWriter.Save(this);
            StringReader stringReader = new StringReader(save);
            XmlReader xmlReader = XmlReader.Create(stringReader);
            return XamlReader.Load(xmlReader) as BreadCrumItem;
        }
    }
}
