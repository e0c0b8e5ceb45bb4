/*
 * Each call invokes the injected factory, and the promise it returns sends its version request
 * when constructed, so every call issues a request.
 */
using Core.Container;
using Mobile.Domain.Promises;

namespace Mobile.Infrastructure.Server.ServerVersion;

[Export(typeof(IServerVersionService))]
public class ServerVersionService : IServerVersionService
{
	private readonly Func<IGetServerVersionPromise> _getServerVersionPromiseFactory;

	public ServerVersionService(Func<IGetServerVersionPromise> getServerVersionPromiseFactory)
	{
		_getServerVersionPromiseFactory = getServerVersionPromiseFactory;
	}

	public IPromise<GetServerVersionResult> GetServerVersionAsync()
	{
		return _getServerVersionPromiseFactory();
	}
}
