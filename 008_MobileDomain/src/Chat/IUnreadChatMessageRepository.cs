/*
 * Holds unread messages in a domain-object dictionary, with a Clear method and ready status.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Repositories.Collections.Dictionary;

namespace Mobile.Domain.Chat {
	public interface IUnreadChatMessageRepository : IReadyStatusProviderExtended {
		IRepositoryDomainObjectsDictionary<IChatMessage> Messages { get; }
		void Clear();
	}
}
