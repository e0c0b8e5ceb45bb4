/*
 * Returns the TimeSpan to wait between attempts and takes no arguments.
 */
namespace Mobile.Domain.Connection {
	public interface IReconnectionDelayProvider {
		TimeSpan GetDelayBetweenAttempts();
	}
}
