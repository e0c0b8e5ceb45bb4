namespace Mobile.Domain.Chat.Attachments.Extensions;

public static class AttachmentDownloadingStatusExtensions
{
    /// <summary>
    /// InProgress maps to Downloading and Failed maps to Failed. Any other value, including ones
    /// added later, yields null.
    /// </summary>
    public static AttachmentStatus? ToAttachmentStatus(this AttachmentDownloadingStatus uploadingStatus)
    {
        switch (uploadingStatus)
        {
            case AttachmentDownloadingStatus.InProgress:
                return AttachmentStatus.Downloading;

            case AttachmentDownloadingStatus.Failed:
                return AttachmentStatus.Failed;

            default:
                return null;
        }
    }
}
