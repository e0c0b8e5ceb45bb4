/*
 * Sends requests and registers callbacks keyed by the event type TEvent, each callback receiving
 * the event and a string.
 */
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Connection
{
	public interface ICommunicator : IRequestSender, IReadyStatusProviderExtended
	{
		IDisposable RegisterCallback<TEvent>(Action<TEvent, string> handler);

		void UnregisterCallback<TEvent>(Action<TEvent, string> handler);
	}
}
