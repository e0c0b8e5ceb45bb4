/*
 * Registers Attachments under its own name. The ! only silences the nullable warning; a null value
 * is still stored.
 */
using Core.Mapper.Configuration;

namespace Mobile.Domain.Chat.Attachments;

public class ChatAttachmentsMementoMap : ClassMap<ChatAttachmentsMemento>
{
    public ChatAttachmentsMementoMap()
    {
        Map(nameof(ChatAttachmentsMemento.Attachments),
            m => m.Attachments,
            (m, value) => m.Attachments = value!);
    }
}
