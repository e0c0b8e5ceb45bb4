/*
 * Derives a file name from an attachment id and its name.
 */
namespace Mobile.ViewModels.Apps.ChatApp.Attachments;

public interface IChatAttachmentFileNameProvider
{
    string GetFileName(long attachmentId, string attachmentName);
}
