/*
 * Event data carrying one mouse position, fixed at construction in a readonly field and exposed
 * read-only.
 */
using System;
using System.Windows;
namespace JaldeMex.Automation.SoMachineBasic.Common.CommonControls
{
    public class MousePointEventArgs :EventArgs
    {
        readonly Point _mousePoint;
        public Point MousePoint
        {
            get { return _mousePoint; }
        }
        public MousePointEventArgs(Point mousePoint)
        {
            _mousePoint = mousePoint;
        }
    }
}
