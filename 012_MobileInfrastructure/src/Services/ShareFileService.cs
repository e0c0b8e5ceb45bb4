/*
 * Opens the platform share sheet for a file path on the UI thread and returns a task that
 * completes when sharing ends. The task yields true on success and false when the share request
 * throws, so share errors become a result rather than an exception. A file name with no characters
 * returns an already-completed task.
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
	[Export(typeof(IShareFileService))]
	public class ShareFileService : IShareFileService
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ShareFileService));
		
		private readonly IUIThreadDispatcher _uiThreadDispatcher;

		public ShareFileService(IUIThreadDispatcher uiThreadDispatcher)
		{
			_uiThreadDispatcher = uiThreadDispatcher;
		}

		public Task Share(string fileName)
		{
			if (!fileName.HasChars())
			{
				_logger.Info("Nothing to share");
				return Task.CompletedTask;
			}

			// The completion source links the dispatcher callback, which may run now or later, to
			// the task returned here.
			var tcs = new TaskCompletionSource<bool>();

			_uiThreadDispatcher.TryExecuteSyncOrSchedule(
				async () =>
				{
					try
					{
						await Microsoft.Maui.ApplicationModel.DataTransfer.Share.RequestAsync(
							new ShareFileRequest
							{
								File = new ShareFile(fileName)
							});

						tcs.TrySetResult(true);
					}
					catch (Exception exc)
					{
						_logger.Warn(exc, "Error during sharing file");
						_logger.DevError("File sharing issue");
						tcs.TrySetResult(false);
					}
				},
				nameof(ShareFileService),
				DispatcherPriority.Render);

			return tcs.Task;

		}
	}
}
