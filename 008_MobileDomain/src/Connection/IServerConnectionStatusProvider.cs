/*
 * Reports the server connection state, with events for authentication, disconnection with a
 * reason, and an authentication timeout that needs reconnection; it also supplies the current
 * trader account.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.User;

namespace Mobile.Domain.Connection
{
	public interface IServerConnectionStatusProvider : IReadyStatusProviderExtended, ICurrentTraderAccountProvider
	{
		ServerConnectionState State { get; }
		event Action<AuthenticatedArgs> Authenticated;
		event Action<DisconnectReason> Disconnected;
		event Action AuthenticationTimeoutNeedReconnection;
	}
}
