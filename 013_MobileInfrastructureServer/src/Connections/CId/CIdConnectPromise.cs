/*
 * Wraps one connection attempt as a promise. The constructor hooks Connected and Disconnected and
 * then starts Connect; whichever event fires first detaches both handlers and completes the
 * promise with Success or Failure.
 */
using Mobile.Domain.CId;
using Mobile.Domain.Connection;
using Mobile.Domain.Promises;

namespace Mobile.Infrastructure.Server.Connections.CId;

public class CIdConnectPromise : Promise<PromiseResult>
{
	private readonly ICIdConnection _connection;

	public CIdConnectPromise(ICIdConnection connection, Core.Tools.Cancellation.IPublicCancellationToken publicCancellationToken)
		: base(publicCancellationToken)
	{
		_connection = connection;
		// Handlers are attached before Connect starts, so an event raised during Connect itself is
		// not missed.
		_connection.Connected += OnConnected;
		_connection.Disconnected += OnDisconnected;
		_connection.Connect();
	}

	private void OnDisconnected(DisconnectReason disconnectReason)
	{
		Unsubscribe();
		RaiseCompleted(PromiseResult.Failure);
	}

	private void OnConnected()
	{
		Unsubscribe();
		RaiseCompleted(PromiseResult.Success);
	}

	private void Unsubscribe()
	{
		_connection.Connected -= OnConnected;
		_connection.Disconnected -= OnDisconnected;
	}
}
