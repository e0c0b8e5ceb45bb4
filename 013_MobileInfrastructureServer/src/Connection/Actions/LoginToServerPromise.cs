/*
 * Turns the connection manager's Authenticated and Disconnected events into a single promise
 * result. It subscribes in the constructor, so it must exist before the login it awaits can raise
 * either event. Whichever event arrives first decides the result.
 */
using Mobile.Domain.Connection;
using Mobile.Domain.Promises;
using Mobile.Infrastructure.Server.Managers;

namespace Mobile.Infrastructure.Server.Connection.Actions;

/// <summary>
/// Completes with the account once the trading connection is authenticated, or with a failure
/// when it reports a disconnect first. Handlers are removed on completion.
/// </summary>
public sealed class LoginToServerPromise : Promise<AuthenticationActionResult>
{
    private readonly IServerConnectionManager _serverConnectionManager;

    public LoginToServerPromise(IServerConnectionManager serverConnectionManager)
    {
        _serverConnectionManager = serverConnectionManager;
        _serverConnectionManager.Authenticated += OnAuthenticated;
        _serverConnectionManager.Disconnected += OnDisconnected;
    }

    private void OnAuthenticated(AuthenticatedArgs args)
    {
        // Unsubscribing before completing keeps a later event from completing the promise a second
        // time.
        Unsubscribe();
        RaiseCompleted(new AuthenticationActionResult(args.Account));
    }

    private void OnDisconnected(DisconnectReason disconnectReason)
    {
        Unsubscribe();
        // Maps disconnect reasons to failure kinds. For example, TokenExpired and AlreadyLoggedIn
        // give AuthenticationFailed. Any reason not listed here gives ConnectionFailed.
        var result = disconnectReason switch
        {
            DisconnectReason.TraderAccountLoginDisabled => ConnectionFailedResult.AccountDisabled,
            DisconnectReason.UnknownTraderAccount or DisconnectReason.InvalidDesiredAccount => ConnectionFailedResult.AccountNotFound,
            DisconnectReason.TokenExpired or DisconnectReason.AlreadyLoggedIn => ConnectionFailedResult.AuthenticationFailed,
            _ => ConnectionFailedResult.ConnectionFailed,
        };
        RaiseCompleted(new AuthenticationActionResult(result));
    }

    private void Unsubscribe()
    {
        _serverConnectionManager.Authenticated -= OnAuthenticated;
        _serverConnectionManager.Disconnected -= OnDisconnected;
    }
}
