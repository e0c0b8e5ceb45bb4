/*
 * Singleton entry point for proxy diagnostics. It holds the main-thread timer factory and the GUID
 * service and hands them, with the caller's sender and token, to a new ProxyDiagnosticPromise on
 * each call. CIdConnection calls it after its pipeline opens and treats the outcome as a pass or
 * fail for the current proxy.
 */
using System.Threading;
using Core.Protobuf.CId.Messages;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Timers.PowerConsumingTimer;
using Mobile.Domain.Promises;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Connection;
using Core.Tools.Guid;

namespace Mobile.Infrastructure.Server.Connections.CId;

[Export(InstanceKind.Singleton, typeof(IProxyDiagnosticService))]
public class ProxyDiagnosticService : IProxyDiagnosticService
{
	private readonly IGuidService _guidService;

	private readonly IPowerConsumingMainThreadTimerFactory _powerConsumingMainThreadTimerFactory;

	public ProxyDiagnosticService(IPowerConsumingMainThreadTimerFactory powerConsumingMainThreadTimerFactory, IGuidService guidService)
	{
		_powerConsumingMainThreadTimerFactory = powerConsumingMainThreadTimerFactory;
		_guidService = guidService;
	}

	/// <summary>
	/// Nothing is cached, so every call sends its own session-id request.
	/// </summary>
	public IPromise<ValuePromiseResult<string?>> CheckProxyStatusAsync(IRequestAsPromiseSender connection, CancellationToken cancellationToken)
	{
		return new ProxyDiagnosticPromise(connection, cancellationToken, _powerConsumingMainThreadTimerFactory, _guidService);
	}
}
