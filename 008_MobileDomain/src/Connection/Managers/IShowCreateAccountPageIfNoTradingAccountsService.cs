/*
 * Adds methods to a ready-status provider that stop and start its response to navigation events.
 */
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Connection.Managers;

public interface IShowCreateAccountPageIfNoTradingAccountsService : IReadyStatusProvider
{
	void StopRespondingToNavigationEvents();
	void StartRespondingToNavigationEvents();
}
