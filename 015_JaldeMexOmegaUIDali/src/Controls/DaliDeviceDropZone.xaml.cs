/*
 * Wraps a drop area as a user control that re-raises the inner element's Drop event from itself
 * and exposes ItemsSource and DragDropAdornerSupport as dependency properties. Setting
 * DragDropAdornerSupport turns drop acceptance on or off and swaps the QueryContinueDrag handler
 * that DragHandlerProvider gives for that support.
 */
using JaldeMex.Omega.Common.Toolkit;
using System;
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Omega.UI.Dali.Controls
{
	public partial class DaliDeviceDropZone : UserControl
	{
		public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(nameof(ItemsSource), typeof(object), typeof(DaliDeviceDropZone), new PropertyMetadata((PropertyChangedCallback)OnItemsSourceChanged));

		/// <summary>
		/// Registered under a literal name, which must stay equal to the CLR property name below
		/// for bindings and the callback to work.
		/// </summary>
		public static readonly DependencyProperty DragDropAdornerSupportProperty = DependencyProperty.Register("DragDropAdornerSupport", typeof(IDragDropAdornerSupport), typeof(DaliDeviceDropZone), new PropertyMetadata((PropertyChangedCallback)OnDragDropAdornerSupportChanged));

		public event EventHandler<DragEventArgs> Drop;

		public DaliDeviceDropZone()
		{
			InitializeComponent();
		}

		private void SemiAutomaticDropZone_Drop(object sender, DragEventArgs e)
		{
			// Passes the same drag arguments on with this control as sender, so subscribers see
			// the drop zone rather than the inner element; does nothing when no one subscribed.
			this.Drop?.Invoke(this, e);
		}

		public object ItemsSource
		{
			get
			{
				return GetValue(ItemsSourceProperty);
			}
			set
			{
				SetValue(ItemsSourceProperty, value);
			}
		}

		private static void OnItemsSourceChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			if (sender is DaliDeviceDropZone daliDeviceDropZone)
			{
				daliDeviceDropZone.ItemsSource = e.NewValue;
			}
		}

		public IDragDropAdornerSupport DragDropAdornerSupport
		{
			get
			{
				return (IDragDropAdornerSupport)GetValue(DragDropAdornerSupportProperty);
			}
			set
			{
				SetValue(DragDropAdornerSupportProperty, value);
			}
		}

		private static void OnDragDropAdornerSupportChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			if (!(sender is DaliDeviceDropZone daliDeviceDropZone))
			{
				return;
			}
			// Drops are accepted only while a support object is set; clearing it to null turns
			// drops off.
			daliDeviceDropZone.AllowDrop = e.NewValue != null;
			if (e.OldValue is IDragDropAdornerSupport oldSupport)
			{
				// RemoveHandler detaches the handler only if GetHandlerForSupport yields an equal
				// delegate for the same support as when it was added.
				daliDeviceDropZone.RemoveHandler(UIElement.QueryContinueDragEvent, DragHandlerProvider.GetHandlerForSupport(oldSupport));
			}
			if (e.NewValue is IDragDropAdornerSupport newSupport)
			{
				// The old handler is removed before the new one is added, so reassigning the
				// support does not leave both attached as long as that removal matches.
				daliDeviceDropZone.AddHandler(UIElement.QueryContinueDragEvent, DragHandlerProvider.GetHandlerForSupport(newSupport));
			}
		}
	}
}
