/*
 * Immutable attachment reference holding an id, a name and a size.
 */
namespace Mobile.Domain.Chat;

public class ChatMessageAttachment : IChatMessageAttachment
{
    public ChatMessageAttachment(long id, string name, long size)
    {
        Id = id;
        Name = name;
        Size = size;
    }

    public long Id { get; }

    public string Name { get; }

    public long Size { get; }
}
