/*
 * Reports CId login state through a variable Status source, flags for automatic login and
 * reconnection, and events for login errors, lost connection, auth events and a not-authenticated
 * signal; details of the logged-in user come from its base interface.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Connection
{
	public interface ICIdMainConnectionStatusProvider : ICIdLoggedInUserService, IReadyStatusProviderExtended
	{
		bool IsLoggedInAutomatically { get; }
		bool IsReconnected { get; }
		IVariableValueSource<ICIdConnectionStatus> Status { get; }
		event Action<Error> LoginError;
		event Action ConnectionLost;
		event Action<CIdAuthEventArgs> AuthEventReceived;
		event Action CtidIsNotAuthenticatedEventReceived;
	}
}
