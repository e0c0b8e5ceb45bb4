/*
 * Maps an uploading status onto AttachmentStatus: InProgress becomes Uploading, Failed stays
 * Failed, and any other value becomes null.
 */
namespace Mobile.Domain.Chat.Attachments.Extensions;

public static class AttachmentUploadingStatusExtensions
{
    public static AttachmentStatus? ToAttachmentStatus(this AttachmentUploadingStatus uploadingStatus)
    {
        switch (uploadingStatus)
        {
            case AttachmentUploadingStatus.InProgress:
                return AttachmentStatus.Uploading;

            case AttachmentUploadingStatus.Failed:
                return AttachmentStatus.Failed;

            default:
                return null;
        }
    }
}
