/*
 * Persisted memento holding a string-to-string map of attachments, empty by default.
 */
using Mobile.Domain.Persistence;

namespace Mobile.Domain.Chat.Attachments;

public class ChatAttachmentsMemento : IRootMemento, IStorableMemento
{
    public Dictionary<string, string> Attachments { get; set; } = new();
}
