/*
 * Adds a parameterless Initialize to a ready-status provider.
 */
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Connection;

public interface IDelayedInitializationProvider : IReadyStatusProvider {
	void Initialize ();
}
