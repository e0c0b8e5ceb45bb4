/*
 * Shares plain text, or a link with a title, through the platform share sheet. The request is
 * dispatched to the UI thread with Sync priority. Both overloads log and return without sharing
 * when any input has no characters.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Mobile.ViewModels.Services;
using Microsoft.Maui.ApplicationModel.DataTransfer;

namespace Mobile.Infrastructure.Services
{
	[Export(typeof(IShareLinkService))]
	public class ShareLinkService : IShareLinkService
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ShareLinkService));

		private readonly IUIThreadDispatcher _dispatcher;

		public ShareLinkService(IUIThreadDispatcher dispatcher)
		{
			_dispatcher = dispatcher;
		}

		public async Task Share(string text)
		{
			if (!text.HasChars())
			{
				_logger.Info("Nothing to share");
				return;
			}

			_logger.Info("Sharing " + text);
			await _dispatcher.ExecuteAsync(() =>
			{
				// The share request's task is discarded inside the callback. The awaited
				// dispatcher call finishes once the request has been issued, not when the sheet
				// closes.
				Microsoft.Maui.ApplicationModel.DataTransfer.Share.RequestAsync(text);
			}, nameof(Microsoft.Maui.ApplicationModel.DataTransfer.Share.RequestAsync), DispatcherPriority.Sync, PublicCancellationToken.None);
		}

		public async Task Share(string link, string title)
		{
			if ((!link.HasChars()) || (!title.HasChars()))
			{
				_logger.Info("Nothing to share");
				return;
			}

			_logger.Info("Sharing " + link + " with title " + title);
			await _dispatcher.ExecuteAsync(() =>
			{
				// The link goes in Text and the title in Title. Because of the check above, an
				// empty title also stops the share.
				var shareRequest = new ShareTextRequest
				{
					Title = title,
					Text = link
				};
				Microsoft.Maui.ApplicationModel.DataTransfer.Share.RequestAsync(shareRequest);
			}, nameof(Microsoft.Maui.ApplicationModel.DataTransfer.Share.RequestAsync), DispatcherPriority.Sync, PublicCancellationToken.None);
		}
	}
}
