/*
 * Raises PingSent, PingReceived and OnPingTimeout; the last two carry a TimeSpan.
 */
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Connection {
	public interface IPingService : IReadyStatusProvider {
		event Action<TimeSpan> PingReceived;
		event Action<TimeSpan> OnPingTimeout;
		event Action PingSent;
	}
}
