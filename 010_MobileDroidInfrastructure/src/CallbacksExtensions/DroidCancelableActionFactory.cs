using System;
using Core.Tools.Callbacks;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Core.Container;

namespace Mobile.Droid.Infrastructure.CallbacksExtensions
{
	/// <summary>
	/// The wrapped action runs on the UI thread (at once when already there), and only while the
	/// token is not cancelled, so a callback from Java arriving late reaches no disposed view.
	/// </summary>
	[Export(InstanceKind.Singleton, typeof(ICancelableActionFactory))]
	public class DroidCancelableActionFactory : ICancelableActionFactory
	{
		private readonly IUIThreadDispatcher _uiThreadDispatcher;

		public DroidCancelableActionFactory(IUIThreadDispatcher uiThreadDispatcher)
		{
			_uiThreadDispatcher = uiThreadDispatcher;
		}

		public Action Create(Action action, IPublicCancellationToken cancellationToken)
		{
			return () =>
			{
				if (cancellationToken.IsCanceled)
				{
					return;
				}

				_uiThreadDispatcher.TryExecuteSyncOrSchedule(action, nameof(DroidCancelableActionFactory), cancellationToken);
			};
		}
	}
}
