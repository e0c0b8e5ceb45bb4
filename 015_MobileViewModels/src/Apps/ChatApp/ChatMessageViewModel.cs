/*
 * Builds one view model per chat message, with the factory choosing the row type by sender. Each
 * row wraps its message and exposes its timestamp. A row creates the attachment view model only
 * when the message carries an attachment, and disposes it with itself. The broker row adds the
 * current account's broker title and a troubleshooting click command.
 */
using Core.Container;
using Mobile.Domain.Chat;
using Mobile.Domain.User;
using Mobile.ViewModels.Apps.ChatApp.Attachments;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.TestTools.TroubleshootingClickCommand;

namespace Mobile.ViewModels.Apps.ChatApp;

/// <summary>
/// A chat row: the message, its time, and its attachment's view model when it carries one.
/// </summary>
public class ChatMessageViewModel : ViewModel, IChatMessageViewModel
{
    public ChatMessageViewModel(IChatMessage message, Func<IChatMessage, IChatMessageAttachmentViewModel> attachmentViewModelFactory)
    {
        Message = message;
        // The attachment factory is called only for a message with an attachment, since the
        // attachment view model reads message.Attachment without a null check.
        AttachmentViewModel = message.Attachment == null ? null : attachmentViewModelFactory(message);
    }

    public IChatMessage Message { get; }

    public DateTime CreateTimestamp => Message.UtcCreateTimestamp;

    public IChatMessageAttachmentViewModel? AttachmentViewModel { get; }

    public override void Dispose()
    {
        // Null-conditional because rows for text-only messages have no attachment view model.
        AttachmentViewModel?.Dispose();
        base.Dispose();
    }
}

/// <summary>
/// A message from the broker, shown with the broker's name of the current trading account.
/// </summary>
public sealed class BrokerChatMessageViewModel : ChatMessageViewModel, IBrokerChatMessageViewModel
{
    public BrokerChatMessageViewModel(IChatMessage message, Func<IChatMessage, IChatMessageAttachmentViewModel> attachmentViewModelFactory,
        ICurrentTraderAccountProvider currentTraderAccountProvider, ITroubleshootingClickCommand troubleshootingClickCommand)
        : base(message, attachmentViewModelFactory)
    {
        // Read once at construction: a later account switch does not change rows already built,
        // and no current account gives an empty name.
        BrokerName = currentTraderAccountProvider.CurrentTraderAccount?.BrokerTitle ?? string.Empty;
        TroubleshootingClickCommand = troubleshootingClickCommand;
    }

    public string BrokerName { get; }

    public ITroubleshootingClickCommand TroubleshootingClickCommand { get; }
}

/// <summary>
/// Broker messages get the broker row, the trader's own the plain one.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IChatMessageViewModelFactory))]
public sealed class ChatMessageViewModelFactory : IChatMessageViewModelFactory
{
    private readonly Func<IChatMessage, ChatMessageViewModel> _traderMessageFactory;
    private readonly Func<IChatMessage, BrokerChatMessageViewModel> _brokerMessageFactory;

    public ChatMessageViewModelFactory(Func<IChatMessage, ChatMessageViewModel> traderMessageFactory,
        Func<IChatMessage, BrokerChatMessageViewModel> brokerMessageFactory)
    {
        _traderMessageFactory = traderMessageFactory;
        _brokerMessageFactory = brokerMessageFactory;
    }

    /// <summary>
    /// Any sender value other than Broker gets the trader row.
    /// </summary>
    public IChatMessageViewModel Create(IChatMessage chatMessage) =>
        chatMessage.Sender == ChatMessageSender.Broker ? _brokerMessageFactory(chatMessage) : _traderMessageFactory(chatMessage);
}
