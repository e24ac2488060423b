/*
 * Declares an attached property, DropArea, that stores a HotDropArea value on any DependencyObject
 * through the static GetDropArea and SetDropArea accessors. An element that was never assigned a
 * value reads back HotDropNone.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Tools
{
    public static class HotDropAreaBehavior
    {
        public static HotDropArea GetDropArea(DependencyObject obj)
        {
            return (HotDropArea)obj.GetValue(DropAreaProperty);
        }

        public static void SetDropArea(DependencyObject obj, HotDropArea value)
        {
            obj.SetValue(DropAreaProperty, value);
        }

        public static readonly DependencyProperty DropAreaProperty = DependencyProperty.RegisterAttached(
            "DropArea",
            typeof(HotDropArea),
            typeof(HotDropAreaBehavior),
            new UIPropertyMetadata(HotDropArea.HotDropNone));
    }
}
