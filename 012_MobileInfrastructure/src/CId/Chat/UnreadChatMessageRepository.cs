using System;
using Core.Container;
using Core.Tools.Threading;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Chat;
using Mobile.Domain.Repositories.Collections.Dictionary;
using Mobile.Domain.Services.App;
using Mobile.Domain.Services.Apps;

namespace Mobile.Infrastructure.CId.Chat
{
    /// <summary>
    /// The broker's messages that came in while the chat app was not the one shown (the chat item's badge counts them);
    /// showing the chat app reads them all. Ready while the chat loader is.
    /// </summary>
    [Export(typeof(IUnreadChatMessageRepository))]
    public class UnreadChatMessageRepository : ReadyStatusProviderBase, IDisposable, IUnreadChatMessageRepository
    {
        private readonly IChatMessageLoader _chatMessageLoader;
        private readonly ICurrentAppService _currentAppService;

        public UnreadChatMessageRepository(
            IChatMessageLoader chatMessageLoader,
            ICurrentAppService currentAppService,
            IRepositoryDomainObjectsDictionaryFactory repositoryDomainObjectsDictionaryFactory)
            : base(ThreadKind.Main)
        {
            _chatMessageLoader = chatMessageLoader;
            _currentAppService = currentAppService;
            Messages = repositoryDomainObjectsDictionaryFactory.Create<IChatMessage>();
            _chatMessageLoader.AddedOrUpdated += OnMessageReceived;
            _chatMessageLoader.IsReadyChanged += OnLoaderIsReadyChanged;
            _currentAppService.Changed += OnCurrentAppChanged;
            IsReady = _chatMessageLoader.IsReady;
        }

        public IRepositoryDomainObjectsDictionary<IChatMessage> Messages { get; }

        public void Clear() => Messages.Clear();

        private void OnMessageReceived(IChatMessage message)
        {
            if (message.Sender == ChatMessageSender.Broker && _currentAppService.SelectedApp != AppKind.Chat && !Messages.ContainsKey(message.Id))
            {
                Messages.Add(message);
            }
        }

        private void OnCurrentAppChanged()
        {
            if (_currentAppService.SelectedApp == AppKind.Chat)
            {
                Clear();
            }
        }

        private void OnLoaderIsReadyChanged() => IsReady = _chatMessageLoader.IsReady;

        public void Dispose()
        {
            _chatMessageLoader.AddedOrUpdated -= OnMessageReceived;
            _chatMessageLoader.IsReadyChanged -= OnLoaderIsReadyChanged;
            _currentAppService.Changed -= OnCurrentAppChanged;
        }
    }
}
