/*
 * Builds a troubleshooting snapshot of the trading server connection: its state, the current and
 * last authenticated trader logins, and the server version. The last account comes from the
 * Authenticated event subscribed in the constructor, so it stays set after the current account is
 * cleared.
 */
using Core.Container;
using Mobile.Domain.Application;
using Mobile.Domain.CId.Account;
using Mobile.Domain.ServerVersion;

namespace Mobile.Domain.Connection.Troubleshooting;

[Export(InstanceKind.SingleInstance, typeof(ITroubleshootingServiceStateProvider), typeof(ServerConnectionStateProvider))]
public class ServerConnectionStateProvider : ITroubleshootingServiceStateProvider
{
    private readonly IServerConnectionStatusProvider _serverConnectionStatusProvider;
    private readonly IServerVersionRepository _serverVersionRepository;
    /// <summary>
    /// Null until the first Authenticated event after construction; each later event overwrites it.
    /// </summary>
    private ICIdTraderAccount? _lastCIdTraderAccount;

    public ServerConnectionStateProvider(
        IServerConnectionStatusProvider serverConnectionStatusProvider,
        IServerVersionRepository serverVersionRepository)
    {
        _serverConnectionStatusProvider = serverConnectionStatusProvider;
        _serverVersionRepository = serverVersionRepository;
        _serverConnectionStatusProvider.Authenticated += OnAuthenticated;
    }

    /// <summary>
    /// Reads live values from the status provider and the version repository on each call, so every
    /// snapshot reflects the moment it is requested.
    /// </summary>
    public IServiceState GetState()
    {
        return new ServerConnectionTroubleshootingState
        {
            State = _serverConnectionStatusProvider.State,
            CurrentLogin = _serverConnectionStatusProvider.CurrentTraderAccount is { } traderAccount
                ? traderAccount.TraderLogin
                : null,
            LastLogin = _lastCIdTraderAccount is { } cIdTraderAccount ? cIdTraderAccount.TraderLogin : null,
            ServerVersion = _serverVersionRepository.ServerVersion
        };
    }

    private void OnAuthenticated(AuthenticatedArgs authenticatedArgs)
    {
        _lastCIdTraderAccount = authenticatedArgs.Account;
    }
}
