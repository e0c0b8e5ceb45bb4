using Android.App;
using Android.Content;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Threading.Dispatcher;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Browser;

namespace Mobile.Droid.Infrastructure.Services
{
	/// <summary>
	/// Opens a url in the app that handles it (e.g. a social network's own app) when one is installed:
	/// the view intent is limited to non-browser apps, and when no such app exists the url goes to the
	/// external browser.
	/// </summary>
	[Export(InstanceKind.Singleton,
		typeof(IExternalAppUrlService))]
	public class DroidExternalAppUrlService : IExternalAppUrlService
	{
		/// <summary>
		/// Intent.FLAG_ACTIVITY_REQUIRE_NON_BROWSER: the intent starts only a non-browser app.
		/// </summary>
		private const ActivityFlags RequireNonBrowser = (ActivityFlags)0x00000400;

		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(DroidExternalAppUrlService));

		private readonly IBrowserService _browserService;
		private readonly IUIThreadDispatcher _uiThreadDispatcher;

		public DroidExternalAppUrlService(IBrowserService browserService, IUIThreadDispatcher uiThreadDispatcher)
		{
			_browserService = browserService;
			_uiThreadDispatcher = uiThreadDispatcher;
		}

		public void OpenInExternalAppOrBrowser(string url)
		{
			if (string.IsNullOrEmpty(url))
				return;

			_uiThreadDispatcher.TryExecuteSyncOrSchedule(() => Open(url), nameof(DroidExternalAppUrlService));
		}

		private void Open(string url)
		{
			try
			{
				var intent = new Intent(Intent.ActionView)
					.AddFlags(ActivityFlags.NewTask | RequireNonBrowser)
					.SetData(global::Android.Net.Uri.Parse(url));
				Android.App.Application.Context.StartActivity(intent);
			}
			catch (ActivityNotFoundException)
			{
				_logger.Info("No app handles the url, it is opened in the browser");
				_browserService.OpenExternalBrowser(url);
			}
		}
	}
}
