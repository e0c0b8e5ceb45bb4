/*
 * Chat screen contract: a UI-thread message collection with loading status, draft text and an
 * optional draft attachment, commands to send, pick an attachment source or discard it, flags for
 * sending and attachment processing, and scroll state; it also handles back presses and dynamic
 * menus.
 */
using System;
using Core.Binding.Core;
using Mobile.ViewModels.Apps.ChatApp.Attachments;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Controls.Progress;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Apps.ChatApp;

public interface IChatAppViewModel : IAppViewModelWithDynamicMenus, IAllPlatformsCustomBackPressedHandlerViewModel, IDisposable
{
    UIThreadCollection<IChatMessageViewModel> Messages { get; }

    ILoadingStatusViewModel LoadingStatusViewModel { get; }

    bool IsAttachFileVisible { get; }

    bool IsAttachmentProcessing { get; }

    IChatDraftAttachmentViewModel? AttachmentViewModel { get; }

    bool IsSendingMessage { get; }
        
    IMobileCommand SendMessageCommand { get; }

    IMobileCommand ShowAttachmentSourcePickerCommand { get; }
        
    IMobileCommand DiscardAttachmentCommand { get; }

    /// <summary>
    /// DraftMessage and LastShownItemIndex are the only settable members, so the view writes them
    /// back into the model.
    /// </summary>
    string? DraftMessage { get; set; }
        
    /// <summary>
    /// Nullable, so null means there is no index to scroll to.
    /// </summary>
    int? IndexToScroll { get; }
        
    int LastShownItemIndex { get; set; }
}
