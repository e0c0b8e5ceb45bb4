/*
 * Immutable chat message holding an id, text, sender, UTC creation time and at most one optional
 * attachment. Id fulfils IDomainObjectWithId.
 */
using Mobile.Domain.Instrumentation;

namespace Mobile.Domain.Chat;

public class ChatMessage : IChatMessage, IDomainObjectWithId
{
    public ChatMessage(long id, string text, IChatMessageAttachment? attachment, DateTime utcCreateTimestamp, ChatMessageSender sender)
    {
        Id = id;
        Text = text;
        UtcCreateTimestamp = utcCreateTimestamp;
        Sender = sender;
        Attachment = attachment;
    }

    public long Id { get; }

    public string Text { get; }

    public ChatMessageSender Sender { get; }

    public DateTime UtcCreateTimestamp { get; }

    public IChatMessageAttachment? Attachment { get; }
}
