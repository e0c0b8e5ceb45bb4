/*
 * Runs a view action either right away or through the UI thread dispatcher, mapping each inflate
 * priority to a dispatcher priority: High to Highest, Normal to Normal and Background to Low.
 */
using System;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.Droid.Infrastructure.Views;

namespace Mobile.Droid.miriNex.Views;

public class ViewActionScheduler(IUIThreadDispatcher uiThreadDispatcher) : IViewActionScheduler
{
	public void InvokeOrSchedule(Action action, string actionName, InflatePriority inflatePriority, IPublicCancellationToken cancellationToken)
	{
		switch (inflatePriority)
		{
			case InflatePriority.Now:
				// Runs synchronously on the caller's thread and checks the token only once, before
				// the call. Any priority value without a case throws.
				if (!cancellationToken.IsCanceled)
					action();
				break;
			case InflatePriority.High:
				uiThreadDispatcher.ExecuteAsync(action, actionName, DispatcherPriority.Highest, cancellationToken);
				break;
			case InflatePriority.Normal:
				uiThreadDispatcher.ExecuteAsync(action, actionName, DispatcherPriority.Normal, cancellationToken);
				break;
			case InflatePriority.Background:
				uiThreadDispatcher.ExecuteAsync(action, actionName, DispatcherPriority.Low, cancellationToken);
				break;
			default:
				throw new ArgumentOutOfRangeException(nameof(inflatePriority), inflatePriority, "Unknown InflatePriority or OnDemand shouldn't be here");
		}
	}
}
