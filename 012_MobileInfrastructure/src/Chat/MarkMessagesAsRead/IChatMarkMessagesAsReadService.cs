/*
 * Extends IReadyStatusProviderExtended with one parameterless void TryToMarkMessagesAsRead call.
 */
using Mobile.Domain.Application.Ready;

namespace Mobile.Infrastructure.Chat.MarkMessagesAsRead
{
    public interface IChatMarkMessagesAsReadService: IReadyStatusProviderExtended
    {
        void TryToMarkMessagesAsRead();
    }
}
