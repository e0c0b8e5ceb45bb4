/*
 * Trading connection contract: it sends requests, authenticates with a CId trader account, exposes
 * the connected endpoint and account, disconnects with a reason, and routes typed responses to
 * registered callbacks.
 */
using Mobile.Domain.CId.Account;
using Mobile.Domain.Connection;
using Mobile.Connection.Connection;

namespace Mobile.Infrastructure.Server.Connections;

public interface ITradingConnection : IRequestSender
{
    ConnectionEndPoint ConnectedEndPoint { get; }

    ICIdTraderAccount CurrentCIdTraderAccount { get; }
    ICIdTraderAccount CurrentOrLastCIdTraderAccount { get; }

    event Action CurrentCIdTraderAccountChanged;

    void Authenticate( ICIdTraderAccount cIdTraderAccount );
    event Action Authenticated;

    void Disconnect( DisconnectReason disconnectReason );
    event Action<DisconnectReason> Disconnected;

    event Action<AuthenticationError> AuthenticateFailed;
    /// <summary>
    /// Authentication failures arrive on two events, one with AuthenticationError and one with
    /// LegacyAuthenticationError, so a subscriber wanting every failure needs both.
    /// </summary>
    event Action<LegacyAuthenticationError> LegacyAuthenticateFailed;

    void SendRequestWithoutSubscription( object request );

    IDisposable RegisterCallback<TResponse>( Action<TResponse, string> handler );

    void UnregisterCallback<TResponse>( Action<TResponse, string> callback );
}
