/*
 * Disposable holder for an optional image preview as raw bytes.
 */
using System;

namespace Mobile.ViewModels.Apps.ChatApp.Attachments;

public interface IChatMessageAttachmentImagePreviewViewModel : IDisposable
{
    byte[]? ImagePreview { get; }
}
