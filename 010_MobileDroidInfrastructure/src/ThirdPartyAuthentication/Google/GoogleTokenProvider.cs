/*
 * Bridges a UI-thread Google token receiver to a task that any thread can await. RequestToken
 * schedules work on the UI dispatcher at low priority and returns the TaskCompletionSource's task
 * at once. The dispatched lambda creates a receiver, awaits its task, and maps success,
 * cancellation or failure onto the returned task. The dispatch uses PublicCancellationToken.None,
 * so the request cannot be cancelled through the dispatcher.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.CId.ThirdPartyAuthentication;
using System;
using System.Threading.Tasks;

namespace Mobile.Droid.Infrastructure.ThirdPartyAuthentication.Google
{
	[Export(InstanceKind.Singleton,
		typeof(IGoogleTokenProvider))]
	public class GoogleTokenProvider : IGoogleTokenProvider
	{
		private readonly IGoogleTokenReceiverFactory _googleTokenReceiverFactory;
		private readonly IUIThreadDispatcher _uiThreadDispatcher;

		public GoogleTokenProvider(IGoogleTokenReceiverFactory googleTokenReceiverFactory,
			IUIThreadDispatcher uiThreadDispatcher)
		{
			_googleTokenReceiverFactory = googleTokenReceiverFactory;
			_uiThreadDispatcher = uiThreadDispatcher;
		}

		public Task<RequestExternalTokenResult> RequestToken()
		{
			var taskSource = new TaskCompletionSource<RequestExternalTokenResult>();

			_uiThreadDispatcher.ExecuteAsync(async () =>
			{
				ThreadAssert.IsUI();
				try
				{
					// The receiver is disposed when its task ends, whether it succeeds or throws.
					using (var googleTokenReceiver = _googleTokenReceiverFactory.Create())
					{
						RequestExternalTokenResult result = await googleTokenReceiver.Task;
						taskSource.SetResult(result);
					}
				}
				catch (OperationCanceledException)
				{
					// A cancellation from the receiver becomes a cancelled task rather than a
					// faulted one, so awaiting callers see a cancellation exception.
					taskSource.TrySetCanceled();
				}
				catch (Exception ex)
				{
					taskSource.TrySetException(ex);
				}
			}, $"{nameof(GoogleTokenProvider)}.{nameof(RequestToken)}", DispatcherPriority.Low, PublicCancellationToken.None);

			return taskSource.Task;
		}
	}
}
