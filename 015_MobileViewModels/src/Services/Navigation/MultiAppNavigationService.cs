/*
 * Opens a top-level app by kind. Funds management is first offered to the external-browser
 * service, and if that service does not handle it, the screen is pushed onto the current
 * navigation. Every other kind replaces the whole back stack with the one built by the back-stack
 * service.
 */
using Core.Container;
using Mobile.Domain.Services.App;
using Mobile.ViewModels.Apps.FundsManagementApp;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using System;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Services.Navigation
{
	[Export(typeof(IMultiAppNavigationService))]
	public sealed class MultiAppNavigationService : IMultiAppNavigationService
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(MultiAppNavigationService));

		private readonly IMultiAppBackStackService _multiAppBackStackService;
		private readonly INavigationService _navigationService;
		/// <summary>
		/// Held lazily so the browser service and its many dependencies are created only when funds
		/// management is first opened.
		/// </summary>
		private readonly Lazy<IOpenFundsManagementInExternalBrowserService> _openFundsManagementInExternalBrowserServiceLazy;

		public MultiAppNavigationService(INavigationService navigationService, IMultiAppBackStackService multiAppBackStackService, 
			Lazy<IOpenFundsManagementInExternalBrowserService> openFundsManagementInExternalBrowserServiceLazy)
		{
			_navigationService = navigationService;
			_multiAppBackStackService = multiAppBackStackService;
			_openFundsManagementInExternalBrowserServiceLazy = openFundsManagementInExternalBrowserServiceLazy;
		}

		public async Task NavigateTo(AppKind appKind, object parameters, IPublicCancellationToken publicCancellationToken)
		{
			_logger.Info($"{nameof(NavigateTo)}: {appKind}");
			// A null token is replaced with None so the services below can read it without null
			// checks.
			publicCancellationToken ??= PublicCancellationToken.None;

			if (appKind == AppKind.FundsManagement)
			{
				var tryOpenFundsManagementInExternalBrowser =  await _openFundsManagementInExternalBrowserServiceLazy.Value.TryOpenFundsManagementInExternalBrowser(appKind, parameters, publicCancellationToken);
				// True means the browser flow took over, including any error or relogin dialog it
				// showed, so no in-app screen is opened.
				if (tryOpenFundsManagementInExternalBrowser)
				{
					return;
				}

				// Funds management is pushed directly here and never reaches the back-stack
				// service's FundsManagement branch.
				_navigationService.Push(typeof(FundsManagementViewModel), parameters);
				return;
			}
			
			var backStack = await _multiAppBackStackService.GetBackStack(appKind, parameters, publicCancellationToken);
			_navigationService.SetBackStack(backStack);
		}
	}
}
