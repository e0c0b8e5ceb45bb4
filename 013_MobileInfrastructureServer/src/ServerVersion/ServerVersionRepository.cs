/*
 * Fetches the server version whenever the communicator is ready and marks itself ready once a
 * version arrives. The constructor subscribes first and then tries at once, which covers a
 * communicator that is already ready.
 */
using Core.Container;
using Core.Tools.Threading;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.Promises;
using Mobile.Domain.ServerVersion;

namespace Mobile.Infrastructure.Server.ServerVersion;

[Export(typeof(IServerVersionRepository))]
public class ServerVersionRepository : ReadyStatusProviderBase, IServerVersionRepository
{
	private readonly IServerCommunicator _serverCommunicator;
	private readonly IServerVersionService _serverVersionService;
	public string ServerVersion { get; private set; }

	public ServerVersionRepository(IServerCommunicator serverCommunicator, IServerVersionService serverVersionService)
		: base(ThreadKind.Ui)
	{
		_serverCommunicator = serverCommunicator;
		_serverVersionService = serverVersionService;
		_serverCommunicator.IsReadyChanged += GetServerVersion;
		GetServerVersion();
	}

	private void GetServerVersion()
	{
		// IsReadyChanged also fires when readiness is lost, and this check skips the request then;
		// each transition to ready sends a new request.
		if (_serverCommunicator.IsReady)
		{
			_serverVersionService.GetServerVersionAsync().OnSuccess(OnServerVersionReceived);
		}
	}

	private void OnServerVersionReceived(GetServerVersionResult getServerVersionResult)
	{
		ServerVersion = getServerVersionResult.Version;
		IsReady = true;
	}

	public void Dispose()
	{
		_serverCommunicator.IsReadyChanged -= GetServerVersion;
	}
}
