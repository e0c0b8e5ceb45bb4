/*
 * Returns a TimeSpan delay between attempts and takes no arguments.
 */
namespace Mobile.Domain.Connection {
	public interface ITradingConnectionDelayProvider {
		TimeSpan GetDelayBetweenAttempts ();
	}
}
