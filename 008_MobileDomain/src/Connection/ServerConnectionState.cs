/*
 * Server connection states; AccountListAccepted is pinned to 2, and NotConnected aliases
 * Disconnected (0).
 */
namespace Mobile.Domain.Connection {
	public enum ServerConnectionState {
		Disconnected,
		Authenticated,
		AccountListAccepted = 2,
		NotConnected = Disconnected,
	}
}
