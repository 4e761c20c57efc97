/*
 * Watches a view model's CurrentStatus changes and cancels a token source after too many failures
 * in a row. The constructor subscribes once. Each failed status raises _failCount and any OK
 * status resets it to zero. Clean swaps in a fresh token source and clears the counters before
 * reuse, because a cancelled source stays cancelled.
 */
using System.Threading;
using Welnolin.M2M.Base.DataTransfers.ViewModels;

namespace Welnolin.M2M.Base.DataTransfers.ErrorHandlers
{
	public class DataExchangeStatusErrorHandler
	{
		public DataExchangeStatusErrorHandler(IDataExchangeConfigurationViewModel dataExchangeConfigurationViewModel, int numberErrorsForCancel, CancellationTokenSource cancellationTokenSource)
		{
			CancellationTokenSource = cancellationTokenSource;
			dataExchangeConfigurationViewModel.PropertyChanged += (sender, e) =>
			{
				if (e.PropertyName == "CurrentStatus")
				{
					if (!dataExchangeConfigurationViewModel.isOk())
					{
						_failState = true;
						_failCount++;
					}
					else
					{
						_failState = false;
						_failCount = 0;
					}
					
					// Cancellation needs more than numberErrorsForCancel consecutive failures.
					// With 3, the fourth failure in a row sets FailCancel, and every later failure
					// calls Cancel again.
					if (_failState && _failCount > numberErrorsForCancel)
					{
						FailCancel = true;
						if (CancellationTokenSource != null)
						{
							CancellationTokenSource.Cancel();
						}
					}
				}
				
			};
		}

		public bool FailCancel { get; set; }
		public CancellationTokenSource CancellationTokenSource { get; set; }

		public void Clean(CancellationTokenSource cancellationTokenSource)
		{
			CancellationTokenSource = cancellationTokenSource;
			_failCount = 0;
			_failState = false;
			FailCancel = false;
		}

		#region Private

		private int _failCount;
		private bool _failState;

		#endregion
	}
}
