using Mobile.Domain.Services.Files;

namespace Mobile.ViewModels.Apps.ChatApp.Attachments;

/// <summary>
/// The file attached to the chat draft: its name and a line with its name and size.
/// </summary>
public sealed class ChatDraftAttachmentViewModel : IChatDraftAttachmentViewModel
{
    public ChatDraftAttachmentViewModel(IFile attachment, IChatAttachmentInfoFormatter chatAttachmentInfoFormatter)
    {
        Attachment = attachment;
        Name = attachment.Name;
        Info = chatAttachmentInfoFormatter.Format(attachment.Name, attachment.Data?.LongLength ?? 0);
    }

    public string Name { get; }

    public string Info { get; }

    public IFile Attachment { get; }
}
