/*
 * Draft chat attachment: display name, info text and the underlying file.
 */
using Mobile.Domain.Services.Files;

namespace Mobile.ViewModels.Apps.ChatApp.Attachments;

public interface IChatDraftAttachmentViewModel
{
    string Name { get; }
        
    string Info { get; }
        
    IFile Attachment { get; }
}
