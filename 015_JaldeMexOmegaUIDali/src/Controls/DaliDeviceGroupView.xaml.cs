/*
 * Hosts a group's drop zone; a dropped device moves from its current collection into the group's
 * connected devices and is saved under the group's id. A failed save undoes the move, logs the
 * error and shows an error dialog.
 */
using NLog;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.UI.Dali.Resources;
using System;
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Omega.UI.Dali.Controls
{
	public partial class DaliDeviceGroupView : UserControl
	{
		private readonly Logger logger = LogManager.GetCurrentClassLogger();

		private IDialogService dialogService;

		public DaliDeviceGroupView()
		{
			dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;
			InitializeComponent();
		}

		private async void DaliDeviceDropZone_Drop(object sender, DragEventArgs e)
		{
			// Ignores drops with no group view model, no "DaliDevice" payload, a device already
			// being dropped, or a device already in this group.
			if (!(DataContext is DaliGroupViewModel viewModel) || !(e.Data is DataObject dataObject) || !(dataObject.GetData("DaliDevice") is DaliDeviceViewModel device) || device.IsDropping || device.Container == viewModel.DevicesConnected)
			{
				return;
			}
			try
			{
				device.IsDropping = true;
				device.Container.Remove(device);
				viewModel.DevicesConnected.Add(device);
				await device.Save(viewModel.Id);
				// Container changes only after Save succeeds, so on failure it still points at the
				// source collection that the catch block restores the device into.
				device.Container = viewModel.DevicesConnected;
			}
			catch (Exception ex)
			{
				logger.Error(ex);
				viewModel.DevicesConnected.Remove(device);
				device.Container.Add(device);
				dialogService.ShowDialog(Resources_Panel.errSaving, true, Resources_Panel.errTitleError);
			}
			finally
			{
				// Cleared on both success and failure so the device can be dropped again.
				device.IsDropping = false;
			}
		}
	}
}
