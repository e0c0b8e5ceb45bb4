using System;
using Core.Tools.Cancellation;

namespace Mobile.Droid.Infrastructure.Views
{
	/// <summary>
	/// Runs a view action now or queues it on the UI thread according to its priority.
	/// </summary>
	public interface IViewActionScheduler
	{
		void InvokeOrSchedule(Action action, string actionName, InflatePriority inflatePriority, IPublicCancellationToken cancellationToken);
	}
}
