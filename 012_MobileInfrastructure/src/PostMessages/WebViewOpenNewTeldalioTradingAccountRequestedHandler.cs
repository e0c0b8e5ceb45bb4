/*
 * Handles the web view's request for a new Teldalio trading account by starting automatic account
 * creation, but only when that service reports ready. The service is resolved lazily on the first
 * Handle call.
 */
using System;
using System.Threading;
using Core.Container;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Extensions;
using Mobile.Domain.Promises;

namespace Mobile.Infrastructure.PostMessages;

[Export(typeof(IWebViewOpenNewTeldalioTradingAccountRequestedHandler))]
public class WebViewOpenNewTeldalioTradingAccountRequestedHandler : IWebViewOpenNewTeldalioTradingAccountRequestedHandler
{
    private readonly Lazy<IAutoCreateNewTradingAccountService> _autoCreateNewTradingAccountServiceLazy;

    public WebViewOpenNewTeldalioTradingAccountRequestedHandler(Lazy<IAutoCreateNewTradingAccountService> autoCreateNewTradingAccountServiceLazy)
    {
        _autoCreateNewTradingAccountServiceLazy = autoCreateNewTradingAccountServiceLazy;
    }

    public void Handle()
    {
        // When the service is not ready, the request is dropped rather than queued.
        if (_autoCreateNewTradingAccountServiceLazy.Value.IsNotReady())
        {
            return;
        }

        // CancellationToken.None is passed, so once started the creation cannot be cancelled from
        // here.
        _autoCreateNewTradingAccountServiceLazy.Value
            .CreateAccount(CancellationToken.None)
            .OnSuccess(OnAccountCreated)
            .OnFailure(OnFailedToCreatedAccount);
    }

    private void OnAccountCreated(AuthenticationActionResult result)
    {
    }

    private void OnFailedToCreatedAccount(AuthenticationActionResult result)
    {
    }
}
