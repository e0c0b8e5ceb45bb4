using Core.Container;

namespace Mobile.ViewModels.Apps.ChatApp.Attachments;

/// <summary>
/// "id_name": two attachments of the same name are kept apart by their ids.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IChatAttachmentFileNameProvider))]
public sealed class ChatAttachmentFileNameProvider : IChatAttachmentFileNameProvider
{
	public string GetFileName(long attachmentId, string attachmentName) => $"{attachmentId}_{attachmentName}";
}
