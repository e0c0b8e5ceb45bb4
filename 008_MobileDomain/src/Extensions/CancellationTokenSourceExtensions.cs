/*
 * Fails a TaskCompletionSource with a cancellation exception if it is still pending.
 */
using System;
using System.Threading.Tasks;

namespace Mobile.Domain.Extensions
{
	public static class CancellationTokenSourceExtensions
	{
		public static void TryToSetOperationCanceledException<T>(this TaskCompletionSource<T> taskCompletionSource)
		{
			// Faults the task with OperationCanceledException; the false result when it was
			// already complete is discarded.
			taskCompletionSource.TrySetException(new OperationCanceledException());
		}
	}
}
