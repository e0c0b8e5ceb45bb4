/*
 * Creates a chat message view model from a domain chat message.
 */
using Mobile.Domain.Chat;

namespace Mobile.ViewModels.Apps.ChatApp;

public interface IChatMessageViewModelFactory
{
    IChatMessageViewModel Create(IChatMessage chatMessage);
}
