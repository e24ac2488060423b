/*
 * Keeps one lazily built KNX bus connection and one connection-oriented device at a fixed
 * individual address, and reads or writes that device's properties on thread-pool tasks. OpenAsync
 * connects the bus from the currently selected interface and then opens the device; the property
 * methods need that done first. Two semaphores serialize bus and device opening and closing
 * separately. If the selected interface has changed since the bus was built, the next open closes
 * device and bus and rebuilds them. GetOrInitialializeInterface ensures an interface is chosen,
 * asking the user when none is.
 */
using Knx.Falcon.Sdk;
using Knx.Bus.Common;
using NLog;
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Services.Standalone;
using JaldeMex.Omega.UI.Services.Standalone;
using System;
using System.Threading;
using System.Threading.Tasks;
using EtsManagement = JaldeMex.Omega.Services.Standalone.EtsManagement;

namespace JaldeMex.Omega.UI.Dali.Knx
{
	internal class KnxDeviceWrapper
	{
		private readonly Logger logger = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Guards creating, connecting and closing bus.
		/// </summary>
		private SemaphoreSlim semaphoreSlim;

		/// <summary>
		/// Guards opening and disposing dev.
		/// </summary>
		private SemaphoreSlim semaphoreSlimDevice;

		private string address;

		private IInterfaceHelper _interfaceHelper;

		private IInterfaceUIHelper _interfaceUIHelper;

		/// <summary>
		/// Interface the current bus was built from; compared with the selected one to detect a
		/// change.
		/// </summary>
		private EtsManagement.DisplayConnectionInterface connectedInterface;

		private Bus bus;

		private Device dev;

		private RetriableExecutor _retriableExecutor;

		public KnxDeviceWrapper(string address)
		{
			this.address = address;
			_interfaceHelper = DIHelper.GetRequiredService<IInterfaceHelper>() as IInterfaceHelper;
			_interfaceUIHelper = DIHelper.GetRequiredService<IInterfaceUIHelper>() as IInterfaceUIHelper;
			_retriableExecutor = new RetriableExecutor();
			semaphoreSlim = new SemaphoreSlim(1, 1);
			semaphoreSlimDevice = new SemaphoreSlim(1, 1);
		}

		public async Task WritePropertyAsync(byte objectIndex, byte propertyId, ushort startIndex, ushort count, byte[] data, bool verify, Action<ProgressModel> progress, CancellationToken token)
		{
			await Task.Run(delegate
			{
				PropertyDataType propertyDataType = PropertyDataType.Control;
				// Bytes per element is data.Length divided by count: 6 bytes with count 3 gives 2,
				// so Generic02. Only 2 and 3 are accepted, and a count of 0 throws
				// DivideByZeroException.
				switch (data.Length / count)
				{
				case 2:
					propertyDataType = PropertyDataType.Generic02;
					break;
				case 3:
					propertyDataType = PropertyDataType.Generic03;
					break;
				default:
					throw new InvalidOperationException("Invalid element size!");
				}
				logger.Info($"dev.WritePropertyValueAsync(objectIndex={objectIndex}, propertyId={propertyId}, dataType={propertyDataType} startIndex={startIndex}, count={count}, data.Length={data.Length}, verify={verify}, writePropertyProgress)");
				// dev must already have been opened by OpenAsync. The token only stops the task
				// before it starts; this call does not receive it.
				dev.WriteProperty(objectIndex, propertyId, propertyDataType, startIndex, count, data, verify, delegate(AsyncProgress p)
				{
					logger.Info($"WriteProperty current={p.Current}, %={p.Percentage}, CanBeCanceled={p.CanBeCanceled}");
					// The percentage is truncated to an int for ProgressModel.
					progress?.Invoke(new ProgressModel((int)p.Percentage, p.IsCompleted));
				});
			}, token);
		}

		public async Task<byte[]> ReadPropertyAsync(byte objectIndex, byte propertyId, ushort startIndex, ushort count, ushort elementSize, Action<ProgressModel> progress, CancellationToken token)
		{
			return await Task.Run(delegate
			{
				PropertyDataType propertyDataType = PropertyDataType.Control;
				// Unlike writes, the element size comes from the caller, and only 3, 4 or 5 bytes
				// map to a data type.
				switch (elementSize)
				{
				case 3:
					propertyDataType = PropertyDataType.Generic03;
					break;
				case 4:
					propertyDataType = PropertyDataType.Generic04;
					break;
				case 5:
					propertyDataType = PropertyDataType.Generic05;
					break;
				default:
					throw new InvalidOperationException("Invalid element size!");
				}
				logger.Info($"dev.ReadProperty(objectIndex={objectIndex}, propertyId={propertyId}, dataType={propertyDataType}, startIndex={startIndex}, count={count}, readPropertyProgress)");
				return dev.ReadProperty(objectIndex, propertyId, propertyDataType, startIndex, count, delegate(AsyncProgress p)
				{
					logger.Info($"readProperty current={p.Current}, %={p.Percentage}, CanBeCanceled={p.CanBeCanceled}");
					progress?.Invoke(new ProgressModel((int)p.Percentage, p.IsCompleted));
				});
			}, token);
		}

		public async Task OpenAsync(CancellationToken token)
		{
			// The bus comes first because the device is opened through it.
			await BusOpenAsync(token);
			await DeviceOpenAsync(token);
		}

		private async Task DeviceOpenAsync(CancellationToken token)
		{
			// Serializes opening and closing of dev so two callers cannot open it twice. WaitAsync()
			// does not block the calling thread.
			await semaphoreSlimDevice.WaitAsync();
			try
			{
				await Task.Run(delegate
				{
					if (dev == null)
					{
						// Opened only once; failures are retried with the executor's defaults, up
						// to three tries 500 ms apart.
						dev = _retriableExecutor.Execute(() => bus.OpenDevice((IndividualAddress)address, ConnectionModes.ConnectionOriented));
					}
				}, token);
			}
			catch (Exception ex)
			{
				logger.Error(ex);
				throw;
			}
			finally
			{
				semaphoreSlimDevice.Release();
			}
		}

		public void DeviceClose()
		{
			// Blocks the calling thread until any running open or close of the device finishes.
			semaphoreSlimDevice.Wait();
			try
			{
				if (dev != null)
				{
					dev.Dispose();
					dev = null;
				}
			}
			finally
			{
				semaphoreSlimDevice.Release();
			}
		}

		public async Task DeviceCloseAsync(CancellationToken token)
		{
			await semaphoreSlimDevice.WaitAsync();
			try
			{
				await Task.Run(delegate
				{
					if (dev != null)
					{
						dev.Dispose();
						dev = null;
					}
				}, token);
			}
			finally
			{
				semaphoreSlimDevice.Release();
			}
		}

		private async Task BusOpenAsync(CancellationToken token)
		{
			// Runs before taking semaphoreSlim because it may call BusClose, which waits on the
			// same non-reentrant semaphore and would deadlock if already held.
			CheckBusConnectivityValidity();
			await semaphoreSlim.WaitAsync();
			try
			{
				await Task.Run(delegate
				{
					AssureBusIsInitialized();
					if (!bus.IsConnected)
					{
						bus.Connect();
					}
				}, token);
			}
			finally
			{
				semaphoreSlim.Release();
			}
		}

		private void CheckBusConnectivityValidity()
		{
			if (bus != null && connectedInterface != _interfaceHelper.SelectedInterface)
			{
				// The device is closed first because it was opened through the old bus; clearing
				// connectedInterface lets AssureBusIsInitialized record the new one.
				DeviceClose();
				BusClose();
				connectedInterface = null;
			}
		}

		private void AssureBusIsInitialized()
		{
			if (bus == null)
			{
				// Read before building the bus so that connectedInterface records the interface
				// the bus actually came from.
				EtsManagement.DisplayConnectionInterface selectedInterface = _interfaceHelper.SelectedInterface;
				bus = _interfaceHelper.GetBusFromInterface();
				connectedInterface = selectedInterface;
			}
		}

		public void BusClose()
		{
			semaphoreSlim.Wait();
			try
			{
				if (bus != null)
				{
					// Disconnects before disposing, then clears bus so the next open builds a
					// fresh one.
					bus.Disconnect();
					bus.Dispose();
					bus = null;
				}
			}
			finally
			{
				semaphoreSlim.Release();
			}
		}

		public void GetOrInitialializeInterface()
		{
			EtsManagement.DisplayConnectionInterface selectedInterface = _interfaceHelper.SelectedInterface;
			using (new WaitCursor())
			{
				// ETS processes are ended on every call, even when an interface is already
				// selected.
				EtsManagement.EtsManager.Instance.KillAllETSProcesses();
				if (selectedInterface != null)
				{
					return;
				}
				// Read again after the processes are ended, in case a selection is available now.
				selectedInterface = _interfaceHelper.SelectedInterface;
			}
			// Only Cancel from the selection dialog aborts, as OperationCanceledException; any
			// other result returns without rechecking the selection.
			if (selectedInterface == null && _interfaceUIHelper.ShowInterfaceSelectionModal() == DialogButtonResult.Cancel)
			{
				throw new OperationCanceledException();
			}
		}
	}
}
