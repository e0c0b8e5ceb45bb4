/*
 * One chat message wrapped for display: the domain message, its creation time and an optional
 * attachment view model.
 */
using System;
using Core.Tools.NotifyPropertyChanged;
using Mobile.Domain.Chat;
using Mobile.ViewModels.Apps.ChatApp.Attachments;

namespace Mobile.ViewModels.Apps.ChatApp;

public interface IChatMessageViewModel : IViewModel, IDisposable
{
    IChatMessage Message { get; }

    DateTime CreateTimestamp { get; }

    IChatMessageAttachmentViewModel? AttachmentViewModel { get; }
}
