/*
 * Singleton that builds connect promises and also offers a task-based connect bounded by 120
 * seconds. ConnectWith120SecondsTimeout awaits the wrapped promise and folds its result into one
 * of three ConnectionResult values.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Timers.PowerConsumingTimer;
using Mobile.Domain.CId;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;

namespace Mobile.Infrastructure.Server.Connections.CId;

[Export(InstanceKind.Singleton, typeof(ICIdConnectPromiseFactory))]
public class CIdConnectPromiseFactory : ICIdConnectPromiseFactory
{
	private readonly IPowerConsumingMainThreadTimerFactory _timerFactory;

	public CIdConnectPromiseFactory(IPowerConsumingMainThreadTimerFactory timerFactory)
	{
		_timerFactory = timerFactory;
	}

	public IPromise<PromiseResult> Create(ICIdConnection connection, IPublicCancellationToken publicCancellationToken)
	{
		return new CIdConnectPromise(connection, publicCancellationToken);
	}

	public async Task<ConnectionResult> ConnectWith120SecondsTimeout(ICIdConnection connection, IPublicCancellationToken token)
	{
		PromiseResult result = await Create(connection, token).WrapWithTimeout(_timerFactory, 120.Seconds());
		if (result.Succeed)
		{
			return ConnectionResult.Connected;
		}
		// A failure counts as Timeout only when it is a ServerResult carrying a TimeoutError;
		// every other failure becomes ConnectionCanceled, whatever its cause.
		return (result is ServerResult serverResult && serverResult.Error is TimeoutError) ? ConnectionResult.Timeout : ConnectionResult.ConnectionCanceled;
	}
}
