/*
 * Loads the latest messages, more messages from an oldestId, or new ones only, each as an array;
 * AddedOrUpdated reports single messages.
 */
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Chat {
	public interface IChatMessageLoader : IReadyStatusProviderExtended {
		Boolean IsLoadingMore { get; }

		event Action<IChatMessage> AddedOrUpdated;

		Task<IChatMessage[]> LoadLastMessages(IPublicCancellationToken cancellationToken);
		Task<IChatMessage[]> LoadMore(Int64 oldestId, IPublicCancellationToken cancellationToken);
		Task<IChatMessage[]> LoadNewOnly(IPublicCancellationToken cancellationToken);
	}
}
