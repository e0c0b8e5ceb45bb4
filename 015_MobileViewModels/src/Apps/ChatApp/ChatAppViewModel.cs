/*
 * Runs the support chat screen. Repository messages are mapped to row view models, kept sorted
 * newest first and exposed as a UI-thread collection. The draft text, draft attachment, scroll
 * target and sending flag live in thread-safe fields, and changes to them re-evaluate the commands
 * and menu visibility. The attachment commands write the shared last-attachment service, whose
 * Changed event rebuilds the draft attachment view model here. Sending reads the draft, calls the
 * send service and clears the draft only on success. Repository events set IndexToScroll to 0, and
 * scrolling near the oldest row requests more.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events;
using Mobile.Domain.Chat;
using Mobile.Domain.Extensions;
using Mobile.Domain.Parameters;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.Domain.Services.App;
using Mobile.Domain.Services.Files;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.ChatApp.Attachments;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.Progress;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Files.Compressors;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.ChatApp;

/// <summary>
/// The support chat. Messages are listed newest first (index 0 is the newest, the view shows it at
/// the bottom); scrolling towards the oldest loads older pages. The draft is a text plus at most one
/// attachment, which the attachment commands put into <see cref="ILastChatAttachmentService"/>.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(ChatAppViewModel), typeof(IChatAppViewModel))]
public sealed class ChatAppViewModel : PageViewModel<EmptyViewModelParameter>, IChatAppViewModel
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ChatAppViewModel));

    private readonly IAllChatMessageRepository _allChatMessageRepository;
    private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
    private readonly IChatAttachmentInfoFormatter _chatAttachmentInfoFormatter;
    private readonly IThreadSafeField<string?> _draftMessage;
    private readonly IThreadSafeField<IChatDraftAttachmentViewModel?> _attachmentViewModel;
    private readonly IThreadSafeField<int?> _indexToScroll;
    private readonly IThreadSafeField<bool> _isSendingMessage;
    private readonly ILastChatAttachmentService _lastChatAttachmentService;
    private readonly IViewModelCollection<IChatMessageViewModel> _messageViewModels;
    private readonly IMultiAppNavigationService _multiAppNavigationService;
    private readonly INavigationService _navigationService;
    /// <summary>
    /// Its public token goes to every send and is cancelled in Dispose; SendMessage checks it after
    /// the await and leaves the draft alone once cancelled.
    /// </summary>
    private readonly IPrivateCancellationToken _sendCancellationToken;
    private readonly ISendChatMessageService _sendChatMessageService;
    /// <summary>
    /// -1 until the view first reports a shown row.
    /// </summary>
    private int _lastShownItemIndex = -1;

    public ChatAppViewModel(
        IMainThreadDispatcher mainThreadDispatcher,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory,
        IValidationAdapterFactory validationAdapterFactory,
        IAllChatMessageRepository allChatMessageRepository,
        ISendChatMessageService sendChatMessageService,
        IChatMessageViewModelFactory chatMessageViewModelFactory,
        IViewModelCollectionFactory viewModelCollectionFactory,
        Func<ILoadingStatusProvider, ILoadingStatusViewModel> loadingStatusViewModelFactory,
        ILastChatAttachmentService lastChatAttachmentService,
        IChatAttachmentInfoFormatter chatAttachmentInfoFormatter,
        IMobileRelayCommandFactory mobileRelayCommandFactory,
        IChatAttachmentCommandFactory chatAttachmentCommandFactory,
        IFileAdapter fileAdapter,
        IFileCompressor fileCompressor,
        IBrokerConfigurationRepository brokerConfigurationRepository,
        IMultiAppNavigationService multiAppNavigationService,
        INavigationService navigationService,
        IAnalyticService analyticService)
        : base(mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory)
    {
        _allChatMessageRepository = allChatMessageRepository;
        _sendChatMessageService = sendChatMessageService;
        _lastChatAttachmentService = lastChatAttachmentService;
        _chatAttachmentInfoFormatter = chatAttachmentInfoFormatter;
        _brokerConfigurationRepository = brokerConfigurationRepository;
        _multiAppNavigationService = multiAppNavigationService;
        _navigationService = navigationService;
        _sendCancellationToken = privateCancellationTokenFactory.Create();

        // The comparer keeps index 0 the newest message, which both IndexToScroll = 0 and the
        // load-more threshold in LastShownItemIndex rely on.
        _messageViewModels = viewModelCollectionFactory.CreateSorted(
            _allChatMessageRepository.Messages,
            chatMessageViewModelFactory.Create,
            new NewestFirstComparer());
        Messages = _messageViewModels.AsUIThreadCollection();
        LoadingStatusViewModel = loadingStatusViewModelFactory(_allChatMessageRepository);

        // The three draft-related fields call OnDraftChanged on change; they are created before
        // the commands, which is why OnDraftChanged calls the commands with ?.
        _draftMessage = this.CreateMutable<string?>(null, OnDraftChanged);
        _attachmentViewModel = this.CreateMutable<IChatDraftAttachmentViewModel?>(null, OnDraftChanged);
        _indexToScroll = this.CreateMutable((int?)null);
        _isSendingMessage = this.CreateMutable(false, OnDraftChanged);

        SendMessageCommand = mobileRelayCommandFactory.Create(SendMessage, CanSendMessage);
        // The file adapter shows the platform's picker of attachment sources (camera, gallery, files).
        ShowAttachmentSourcePickerCommand = chatAttachmentCommandFactory.Create(fileAdapter, fileCompressor, () => IndexToScroll = 0);
        // Discard clears the shared service, not the field; the draft view model follows through
        // OnLastAttachmentChanged when the service raises Changed.
        DiscardAttachmentCommand = mobileRelayCommandFactory.Create(
            () => _lastChatAttachmentService.LastAttachment = null, () => AttachmentViewModel is not null);

        // Each of these five subscriptions is removed in Dispose; a new one needs its removal
        // there too.
        _allChatMessageRepository.LastMessagesLoaded += OnLastMessagesLoaded;
        _allChatMessageRepository.Messages.ItemsAdded += OnMessagesAdded;
        _sendChatMessageService.IsReadyChanged += OnSendChatMessageServiceIsReadyChanged;
        _lastChatAttachmentService.Changed += OnLastAttachmentChanged;
        _lastChatAttachmentService.IsProcessingChanged += OnIsAttachmentProcessingChanged;
        // An attachment picked before the screen was opened (e.g. shared from another app) becomes
        // the draft at once.
        OnLastAttachmentChanged();
        analyticService.Track(new ChatOpenedEvent());
    }

    public override string Title => MobileStrings.LiveChat;

    public override string AnalyticScreenId => AnalyticScreen.LiveChat;

    public UIThreadCollection<IChatMessageViewModel> Messages { get; }

    public ILoadingStatusViewModel LoadingStatusViewModel { get; }

    /// <summary>
    /// One attachment per message: the attach button is shown only while there is none in the draft
    /// and none being prepared.
    /// </summary>
    public bool IsAttachFileVisible => AttachmentViewModel is null && !IsAttachmentProcessing;

    /// <summary>
    /// Read live from the shared service; OnIsAttachmentProcessingChanged raises the change
    /// notification for it.
    /// </summary>
    public bool IsAttachmentProcessing => _lastChatAttachmentService.IsProcessing;

    public IChatDraftAttachmentViewModel? AttachmentViewModel
    {
        get => _attachmentViewModel.Get();
        private set => _attachmentViewModel.Set(value);
    }

    public bool IsSendingMessage
    {
        get => _isSendingMessage.Get();
        private set => _isSendingMessage.Set(value);
    }

    public IMobileCommand SendMessageCommand { get; }

    public IMobileCommand ShowAttachmentSourcePickerCommand { get; }

    public IMobileCommand DiscardAttachmentCommand { get; }

    public string? DraftMessage
    {
        get => _draftMessage.Get();
        set => _draftMessage.Set(value);
    }

    public int? IndexToScroll
    {
        get => _indexToScroll.Get();
        private set => _indexToScroll.Set(value);
    }

    /// <summary>
    /// Messages are newest first, so a large index is an old message. Older messages are requested
    /// once fewer than <see cref="ChatConstants.ItemsLeftCountToLoadMore"/> are left below the last
    /// one shown.
    /// </summary>
    public int LastShownItemIndex
    {
        get => _lastShownItemIndex;
        set
        {
            // An unchanged index returns here, so reporting the same row again does not request
            // another page.
            if (!SetProperty(ref _lastShownItemIndex, value))
            {
                return;
            }

            // With 50 rows and ItemsLeftCountToLoadMore at 10, the threshold is 50 - 1 - 10 = 39.
            // Index 39 and beyond, with 10 rows left below, starts loading, and every further
            // index change past it calls StartLoadingMore again. With no rows, any index of 0 or
            // more passes.
            if (value >= _messageViewModels.Count - 1 - ChatConstants.ItemsLeftCountToLoadMore)
            {
                _allChatMessageRepository.StartLoadingMore();
            }
        }
    }

    /// <summary>
    /// Menus are hidden while a message is being composed, so the input keeps the screen.
    /// </summary>
    public bool HideMenus => !string.IsNullOrEmpty(DraftMessage) || AttachmentViewModel is not null;

    /// <summary>
    /// With the bottom menu, back leaves the chat for the trade app; otherwise the chat was pushed
    /// from the side menu and back closes it.
    /// </summary>
    public void HandleBackPressed()
    {
        // Reads the current configuration on every press, so a change of broker settings applies
        // to the next back press.
        if (_brokerConfigurationRepository.CurrentBrokerConfiguration.IsBottomMenuEnabled)
        {
            _multiAppNavigationService.NavigateTo(AppKind.Trade, cancellationToken: PublicCancellationToken.None);
            return;
        }

        _navigationService.TryDisposeAndClose(this);
    }

    /// <summary>
    /// Whitespace-only text counts as empty: '   ' alone cannot be sent, but '   ' with an
    /// attachment can.
    /// </summary>
    private bool CanSendMessage() =>
        !IsSendingMessage
     && _sendChatMessageService.IsReady
     && (!string.IsNullOrWhiteSpace(DraftMessage) || AttachmentViewModel is not null);

    private async void SendMessage()
    {
        // Re-checked because the handler may run after the state changed, e.g. a second tap while
        // a send is still in flight.
        if (!CanSendMessage())
        {
            return;
        }

        // Setting this runs OnDraftChanged, which disables the send command for the duration of
        // the send.
        IsSendingMessage = true;
        try
        {
            // Both are read before the await, so the send uses the draft as it was when the send
            // started.
            var attachment = AttachmentViewModel?.Attachment;
            // Trimmed before sending: '  hi ' goes out as 'hi'.
            var text = DraftMessage?.Trim();
            bool isSent;
            if (attachment is not null)
            {
                // The server rejects an empty text, so a message with only a file carries a space.
                var textWithAttachment = string.IsNullOrEmpty(text) ? ChatConstants.DefaultTextBecauseOfCIdValidationError : text;
                isSent = await _sendChatMessageService.SendWithAttachmentAsync(textWithAttachment, attachment, _sendCancellationToken.PublicToken);
            }
            else
            {
                // Only non-whitespace text gets here, since CanSendMessage requires it when
                // nothing is attached.
                isSent = await _sendChatMessageService.SendAsync(text, _sendCancellationToken.PublicToken);
            }

            if (_sendCancellationToken.PublicToken.IsCanceled)
            {
                return;
            }

            if (!isSent)
            {
                // The draft is kept, so the user can send it again.
                _logger.Info("Chat message was not sent");
                return;
            }

            // Clearing the shared attachment drops the draft attachment via
            // OnLastAttachmentChanged; index 0 brings the sent message into view.
            DraftMessage = string.Empty;
            _lastChatAttachmentService.LastAttachment = null;
            IndexToScroll = 0;
        }
        finally
        {
            // Reset in every case, including a failed or cancelled send, so the command can be
            // enabled again.
            IsSendingMessage = false;
        }
    }

    /// <summary>
    /// Refreshes everything derived from the draft, attachment and processing state: menu
    /// visibility, the attach button and all three commands' can-execute.
    /// </summary>
    private void OnDraftChanged()
    {
        RaisePropertyChanged(nameof(HideMenus));
        RaisePropertyChanged(nameof(IsAttachFileVisible));
        SendMessageCommand?.RaiseCanExecuteChanged();
        ShowAttachmentSourcePickerCommand?.RaiseCanExecuteChanged();
        DiscardAttachmentCommand?.RaiseCanExecuteChanged();
    }

    private void OnLastAttachmentChanged()
    {
        var file = _lastChatAttachmentService.LastAttachment;
        // A new draft view model is built on every change, even when the file is the same
        // instance.
        AttachmentViewModel = file is null ? null : new ChatDraftAttachmentViewModel(file, _chatAttachmentInfoFormatter);
    }

    private void OnIsAttachmentProcessingChanged()
    {
        RaisePropertyChanged(nameof(IsAttachmentProcessing));
        // Processing changes IsAttachFileVisible as well, so the draft refresh follows.
        OnDraftChanged();
    }

    private void OnSendChatMessageServiceIsReadyChanged() => SendMessageCommand.RaiseCanExecuteChanged();

    /// <summary>
    /// When the latest page has loaded, the view jumps to the newest message.
    /// </summary>
    private void OnLastMessagesLoaded() => IndexToScroll = 0;

    /// <summary>
    /// A new message (sent or received) scrolls to the newest one; a page of older messages does not.
    /// </summary>
    private void OnMessagesAdded(System.Collections.Generic.IReadOnlyCollection<IChatMessage> newItems)
    {
        // A batch scrolls only if it contains the message with the latest timestamp. A new message
        // at 10:05 does; a page of older ones from 09:00 to 09:30 does not. The empty list is
        // handled before MaxBy.
        var newest = _allChatMessageRepository.Messages.Count == 0
            ? null
            : _allChatMessageRepository.Messages.MaxBy(message => message.UtcCreateTimestamp);
        if (newest is not null && newItems.Contains(newest))
        {
            IndexToScroll = 0;
        }
    }

    public override void Dispose()
    {
        // Events are detached first so none arrives during teardown; cancelling the send token
        // before disposing it makes a pending SendMessage stop at its IsCanceled check.
        _allChatMessageRepository.LastMessagesLoaded -= OnLastMessagesLoaded;
        _allChatMessageRepository.Messages.ItemsAdded -= OnMessagesAdded;
        _sendChatMessageService.IsReadyChanged -= OnSendChatMessageServiceIsReadyChanged;
        _lastChatAttachmentService.Changed -= OnLastAttachmentChanged;
        _lastChatAttachmentService.IsProcessingChanged -= OnIsAttachmentProcessingChanged;
        _sendCancellationToken.Cancel();
        _sendCancellationToken.Dispose();
        SendMessageCommand.Dispose();
        ShowAttachmentSourcePickerCommand.Dispose();
        DiscardAttachmentCommand.Dispose();
        // The UI-thread wrapper is disposed before the sorted collection it wraps.
        Messages.Dispose();
        _messageViewModels.Dispose();
        LoadingStatusViewModel.Dispose();
        _draftMessage.Dispose();
        _attachmentViewModel.Dispose();
        _indexToScroll.Dispose();
        _isSendingMessage.Dispose();
        base.Dispose();
    }

    /// <summary>
    /// Newest message first; messages created at the same moment are ordered by id.
    /// </summary>
    private sealed class NewestFirstComparer : IItemsComparer<IChatMessageViewModel>
    {
        public int Compare(IChatMessageViewModel x, IChatMessageViewModel y)
        {
            // y is compared with x, giving descending order: 10:05 sorts before 10:00, and at
            // equal times id 8 comes before id 7.
            var byTime = y.Message.UtcCreateTimestamp.CompareTo(x.Message.UtcCreateTimestamp);
            return byTime != 0 ? byTime : y.Message.Id.CompareTo(x.Message.Id);
        }
    }
}
