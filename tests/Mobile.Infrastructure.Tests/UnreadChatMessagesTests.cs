using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Chat;
using Mobile.Domain.Services.App;
using Mobile.Domain.Services.Apps;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Tests;

namespace Mobile.Infrastructure.Tests;

/// <summary>
/// The chat item's badge: the broker's messages that come in while another app shows, made by the program's container.
/// </summary>
public class UnreadChatMessagesTests
{
    [Fact]
    public void Broker_messages_count_while_another_app_shows_and_are_read_when_the_chat_shows()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        var loader = new Loader();
        var container = new ExportContainer([typeof(CId.Chat.UnreadChatMessageRepository).Assembly, typeof(CurrentAppService).Assembly, typeof(ChatMessage).Assembly]);
        container.RegisterInstance<IChatMessageLoader>(loader);
        container.RegisterInstance(Stub.Of<ILastShownAppPersistenceService>());
        var apps = container.Resolve<ICurrentAppService>();
        var unread = container.Resolve<IUnreadChatMessageRepository>();
        apps.SelectedApp = AppKind.Trade;

        loader.Receive(new ChatMessage(1, "Welcome", null, DateTime.UtcNow, ChatMessageSender.Broker));
        loader.Receive(new ChatMessage(2, "My question", null, DateTime.UtcNow, ChatMessageSender.Trader));
        loader.Receive(new ChatMessage(3, "Our answer", null, DateTime.UtcNow, ChatMessageSender.Broker));
        Assert.Equal(2, unread.Messages.Count);

        apps.SelectedApp = AppKind.Chat;
        loader.Receive(new ChatMessage(4, "Read at once", null, DateTime.UtcNow, ChatMessageSender.Broker));
        Assert.Empty(unread.Messages);
    }

    private sealed class Loader : IChatMessageLoader
    {
        public bool IsReady => true;
        public bool IsLoadingMore => false;
        public IEvent<IIsReadyChangedListener> IsReadyChangedEvent => null;
        public event Action IsReadyChanged { add { } remove { } }
        public event Action Ready { add { } remove { } }
        public event Action NotReady { add { } remove { } }
        public event Action<IChatMessage> AddedOrUpdated;
        public void Receive(IChatMessage message) => AddedOrUpdated?.Invoke(message);
        public Task<IChatMessage[]> LoadLastMessages(IPublicCancellationToken cancellationToken) => Task.FromResult(Array.Empty<IChatMessage>());
        public Task<IChatMessage[]> LoadMore(long oldestId, IPublicCancellationToken cancellationToken) => LoadLastMessages(cancellationToken);
        public Task<IChatMessage[]> LoadNewOnly(IPublicCancellationToken cancellationToken) => LoadLastMessages(cancellationToken);
    }
}
