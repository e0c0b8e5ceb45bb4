using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Tools.Time;
using Mobile.Domain.Chat;

namespace Mobile.Infrastructure.CId.Chat
{
    /// <summary>
    /// Time in Unix milliseconds; the sender from FromBroker; an attachment only when the message has one.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IProtoCIdMessageToChatMessageTranslator))]
    public class ProtoCIdMessageToChatMessageTranslator : IProtoCIdMessageToChatMessageTranslator
    {
        public IChatMessage ToDomain(ProtoCIDMessage protoCidMessage)
        {
            // A null attachment name becomes an empty string, and the attachment's id and size are
            // copied unchanged.
            var attachment = protoCidMessage.Attachment == null
                ? null
                : new ChatMessageAttachment(protoCidMessage.Attachment.Id, protoCidMessage.Attachment.Name ?? string.Empty, protoCidMessage.Attachment.Size);
            // Null text likewise becomes an empty string, so the domain message never carries null
            // text.
            return new ChatMessage(protoCidMessage.MessageId, protoCidMessage.Text ?? string.Empty, attachment,
                protoCidMessage.UtcCreateTimestamp.GetDateTimeFromMilliseconds(),
                protoCidMessage.FromBroker ? ChatMessageSender.Broker : ChatMessageSender.Trader);
        }
    }
}
