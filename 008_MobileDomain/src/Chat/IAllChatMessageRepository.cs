/*
 * Holds all chat messages as repository items with loading and ready status; StartLoadingMore
 * returns void, and LastMessagesLoaded is the one event it declares.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Domain.Chat {
	public interface IAllChatMessageRepository : ILoadingStatusProvider, IReadyStatusProviderExtended {
		IRepositoryItems<IChatMessage> Messages { get; }

		void StartLoadingMore();
		event Action LastMessagesLoaded;
	}
}
