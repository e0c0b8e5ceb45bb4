using System;
using Core.Tools.Cancellation;

namespace Mobile.Droid.Infrastructure.Services
{
	/// <summary>
	/// Runs each operation key at most once on the UI thread.
	/// </summary>
	public interface IOneTimeOperationScheduler
	{
		void EnqueueIfNotDone(Action operation, string actionName, string operationKey, IPublicCancellationToken cancellationToken);
	}
}
