/*
 * Delivers bonus transactions through an event, with Activate and Suspend controlling the source;
 * disposable.
 */
using Mobile.Domain.Bonuses;

namespace Mobile.Infrastructure.Server.Repositories.Bonuses;

public interface IBonusTransactionPumpSource : IDisposable
{
	void Activate();
	void Suspend();
	event Action<IBonusTransaction>? Received;
}
