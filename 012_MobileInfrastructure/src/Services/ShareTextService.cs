/*
 * Shares a text through the platform share sheet on the UI thread and returns a task that yields
 * true when the request finishes and false when it throws. The share request is awaited inside the
 * dispatched callback, so the task completes only after the request's own task does.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Mobile.ViewModels.Services;
using Microsoft.Maui.ApplicationModel.DataTransfer;

namespace Mobile.Infrastructure.Services
{
	[Export(typeof(IShareTextService))]
	public class ShareTextService : IShareTextService
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ShareTextService));
		
		private readonly IUIThreadDispatcher _uiThreadDispatcher;

		public ShareTextService(IUIThreadDispatcher uiThreadDispatcher)
		{
			_uiThreadDispatcher = uiThreadDispatcher;
		}

		public Task Share(string text)
		{
			// Text with no characters returns a completed task without using the dispatcher.
			if (!text.HasChars())
			{
				_logger.Info("Nothing to share");
				return Task.CompletedTask;
			}

			var tcs = new TaskCompletionSource<bool>();

			_uiThreadDispatcher.TryExecuteSyncOrSchedule(
				async () =>
				{
					try
					{
						await Microsoft.Maui.ApplicationModel.DataTransfer.Share.RequestAsync(
							new ShareTextRequest
							{
								Text = text
							});

						tcs.TrySetResult(true);
					}
					catch (Exception exc)
					{
						_logger.Warn(exc, "Error during sharing text");
						_logger.DevError("Text sharing issue");
						tcs.TrySetResult(false);
					}
				},
				nameof(ShareTextService),
				DispatcherPriority.Render);

			return tcs.Task;

		}
	}
}
