using Core.Binding.Core;

namespace Mobile.ViewModels.Apps.ChatApp.Attachments;

/// <summary>
/// Picks a file, compresses it and makes it the chat's last attachment.
/// </summary>
public interface IChatAttachmentCommand : IMobileCommand
{
}
