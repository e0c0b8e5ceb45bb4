/*
 * Describes a chat message with its text, sender, UTC creation time and optional attachment.
 */
using Mobile.Domain.Instrumentation;

namespace Mobile.Domain.Chat {
	public interface IChatMessage : IDomainObjectWithId {
		string Text { get; }
		ChatMessageSender Sender { get; }
		DateTime UtcCreateTimestamp { get; }
		IChatMessageAttachment? Attachment { get; }
	}
}
