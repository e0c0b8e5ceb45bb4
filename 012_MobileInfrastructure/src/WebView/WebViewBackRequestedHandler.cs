/*
 * Handles a back request from a web view by either doing nothing, logging out or closing the top
 * screen. Handle first requires the linked-account repository to be ready. It then logs out when
 * the repository holds no accounts, and otherwise closes the view model of the last back-stack
 * entry through the navigation service.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Application;
using Mobile.Domain.Repositories.Account;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.Navigation.BackStack;

namespace Mobile.Infrastructure.WebView;

[Export(typeof(IWebViewBackRequestedHandler), InstanceKind.SingleInstance)]
public class WebViewBackRequestedHandler : IWebViewBackRequestedHandler
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger("WebViewBackRequestedHandler");

    private readonly IMainThreadBackStack _backStack;

    /// <summary>
    /// Lazy, so the repository is resolved on the first Handle call rather than when this singleton
    /// is constructed.
    /// </summary>
    private readonly Lazy<ILoginableLinkedAccountRepository> _loginableLinkedAccountRepositoryLazy;

    private readonly ILogoutService _logoutService;

    private readonly INavigationService _navigationService;

    public WebViewBackRequestedHandler(INavigationService navigationService, IMainThreadBackStack backStack,
	    Lazy<ILoginableLinkedAccountRepository> loginableLinkedAccountRepositoryLazy, ILogoutService logoutService)
    {
        _navigationService = navigationService;
        _backStack = backStack;
        _loginableLinkedAccountRepositoryLazy = loginableLinkedAccountRepositoryLazy;
        _logoutService = logoutService;
    }

	public void Handle()
	{
		// Returning here stops the handler before the account check, so an empty list seen while
		// the repository is unready cannot trigger a logout.
		if (!_loginableLinkedAccountRepositoryLazy.Value.IsReady)
		{
			_logger.Warn("LoginableLinkedAccountRepository is not ready");
			return;
		}

		if (!_loginableLinkedAccountRepositoryLazy.Value.Accounts.Any())
		{
			// The logout task is started and the method returns without closing any screen.
			_logoutService.LogoutAsync();
			return;
		}

		// The last entry is taken as the top of the stack. An empty stack, or an entry without a
		// view model, leaves the request with no effect.
		var viewModel = _backStack.MainThreadBackStack.LastOrDefault()?.ViewModel;
		if (viewModel is not null)
		{
			_navigationService.TryDisposeAndClose(viewModel);
		}
	}
}
