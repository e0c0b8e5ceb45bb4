/*
 * Attachment of a chat message: name and info text, an optional progress percentage, an async
 * command acting on the attachment, a thread-safe status source and an optional image preview.
 */
using System;
using Core.Tools.NotifyPropertyChanged;
using Mobile.Domain.Chat.Attachments;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.Apps.ChatApp.Attachments;

public interface IChatMessageAttachmentViewModel : IViewModel, IDisposable
{
    string Name { get; }
        
    string Info { get; }

    /// <summary>
    /// Null when no progress percentage is available.
    /// </summary>
    int? ProgressInPercent { get; }
        
    IAsyncMobileCommand AttachmentCommand { get; }

    /// <summary>
    /// The status itself is nullable inside the value source, so a missing status is distinct from
    /// any AttachmentStatus value.
    /// </summary>
    IThreadSafeValueSourceViewModel<AttachmentStatus?> Status { get; }
        
    IChatMessageAttachmentImagePreviewViewModel? ImagePreviewViewModel { get; }
}
