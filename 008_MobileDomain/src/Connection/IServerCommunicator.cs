/*
 * Combines promise, task and callback request sending with ready status and the current trader
 * account, and adds a void SendRequestWithoutSubscription.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection.Tasks;
using Mobile.Domain.User;

namespace Mobile.Domain.Connection
{
	public interface IServerCommunicator : IRequestAsPromiseSender, IRequestAsTaskSender, ICommunicator, IReadyStatusProviderExtended, ICurrentTraderAccountProvider
	{
		void SendRequestWithoutSubscription(object request);
	}
}
