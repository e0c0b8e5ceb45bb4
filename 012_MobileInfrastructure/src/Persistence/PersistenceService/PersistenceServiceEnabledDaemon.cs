/*
 * Turns on saving in the persistence service once the trading connection has both a current trader
 * account and a connected endpoint. The condition is checked at construction and again on each
 * Authenticated event, and the handler is detached once the condition holds.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Persistence;
using Mobile.Infrastructure.Server.Connections;

namespace Mobile.Infrastructure.Persistence.PersistenceService;

[Export(InstanceKind.Singleton, typeof(IPersistenceServiceEnabledDaemon))]
public class PersistenceServiceEnabledDaemon : IPersistenceServiceEnabledDaemon
{
	private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(PersistenceServiceEnabledDaemon));
	private readonly IPersistenceService _persistenceService;
	private readonly ITradingConnection _tradingConnection;

	public PersistenceServiceEnabledDaemon(
		ITradingConnection tradingConnection,
		IPersistenceService persistenceService)
	{
		_tradingConnection = tradingConnection;
		_persistenceService = persistenceService;

		_tradingConnection.Authenticated += OnAuthenticated;

		// Covers the case where the connection was already authenticated before this object was
		// built, when no event will follow.
		CheckEnability();
	}

	public void Dispose()
	{
		_tradingConnection.Authenticated -= OnAuthenticated;
	}

	private void OnAuthenticated()
	{
		_logger.Info(nameof(OnAuthenticated));
		CheckEnability();
	}

	private void CheckEnability()
	{
		// The null-conditional operators leave the check false, rather than throwing, when the
		// connection is null.
		if (_tradingConnection?.CurrentCIdTraderAccount is not null
		    && _tradingConnection?.ConnectedEndPoint is not null)
		{
			// Detached before enabling, so this daemon calls EnableSave at most once. EnableSave
			// ignores any repeated calls anyway.
			_tradingConnection.Authenticated -= OnAuthenticated;

			_persistenceService.EnableSave();
		}
	}
}
