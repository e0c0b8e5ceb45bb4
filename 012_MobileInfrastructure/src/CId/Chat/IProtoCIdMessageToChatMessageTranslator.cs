/*
 * Declares synchronous conversion of a ProtoCIDMessage into the domain IChatMessage.
 */
using Mobile.Domain.Chat;
using Core.Protobuf.CId.Messages;

namespace Mobile.Infrastructure.CId.Chat
{
    public interface IProtoCIdMessageToChatMessageTranslator
    {
        IChatMessage ToDomain(ProtoCIDMessage protoCidMessage);
    }
}
