/*
 * Runs a delegate, synchronously or asynchronously, and on failure retries after a fixed delay
 * until the try budget is spent. It logs each retry as a warning and the final failure as an
 * error. Cancellation exceptions are rethrown at once and never retried.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace JaldeMex.Omega.UI.Dali.Knx
{
	using NLog;
	using System.Runtime.CompilerServices;

	public class RetriableExecutor
	{
		private readonly Logger logger = LogManager.GetCurrentClassLogger();

		private readonly TimeSpan _delay;

		private readonly int _retryCount;

		public TimeSpan DefaultDelay
		{
			get
			{
				return TimeSpan.FromMilliseconds(500.0);
			}
		}

		public RetriableExecutor(int retryCount = 3, TimeSpan? delay = null)
		{
			// With the defaults of 3 tries and 500 ms, a call that keeps failing runs three times
			// with two waits, about 1 s in total, before the last exception is rethrown.
			_delay = delay ?? DefaultDelay;
			_retryCount = retryCount;
		}

		public async Task<T> ExecuteAsync<T>(Func<Task<T>> action)
		{
			T returnValue;
			int tryAmount = 0;
			while (true)
			{
				tryAmount++;
				try
				{
					returnValue = await action();
				}
				catch (OperationCanceledException)
				{
					throw;
				}
				catch (Exception ex)
				{
					// A retryCount of 0 or 1 allows exactly one try, since the first failure
					// already meets the limit.
					if (tryAmount >= _retryCount)
					{
						logger.Error($"Call failed ({tryAmount}/{_retryCount}).");
						throw;
					}
					logger.Warn($"Call failed ({tryAmount}/{_retryCount}). Will retry in {_delay.TotalMilliseconds} ms. Exception: {ex}");
					await Task.Delay(_delay);
					continue;
				}
				break;
			}
			return returnValue;
		}

		public T Execute<T>(Func<T> action)
		{
			T returnValue;
			int tryAmount = 0;
			while (true)
			{
				tryAmount++;
				try
				{
					returnValue = action();
				}
				catch (OperationCanceledException)
				{
					throw;
				}
				catch (Exception ex)
				{
					if (tryAmount >= _retryCount)
					{
						logger.Error($"Call failed ({tryAmount}/{_retryCount}).");
						throw;
					}
					logger.Warn($"Call failed ({tryAmount}/{_retryCount}). Will retry in {_delay.TotalMilliseconds} ms. Exception: {ex}");
					// Blocks the calling thread, unlike the Task.Delay used in ExecuteAsync.
					Thread.Sleep(_delay);
					continue;
				}
				break;
			}
			return returnValue;
		}
	}
}
