/*
 * Fixes the bottom menu button to the chat app and drives the inherited badge from the unread
 * message repository. The badge is computed once at construction and again on every change of the
 * message collection. The handler is removed in Dispose before the base class releases its own
 * subscription and command.
 */
using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.Analytic;
using Mobile.Domain.Chat;
using Mobile.Domain.Services;
using Mobile.Domain.Services.App;
using Mobile.Domain.Services.Apps;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.BottomMenu
{
    /// <summary>
    /// The chat app's button; its badge is the number of unread chat messages, empty when there are none.
    /// </summary>
    [Export(InstanceKind.Transient, typeof(IBottomMenuChatAppItemViewModel))]
    public class BottomMenuChatAppItemViewModel : BottomMenuAppItemViewModel, IBottomMenuChatAppItemViewModel
    {
        private readonly IUnreadChatMessageRepository _unreadChatMessageRepository;

        public BottomMenuChatAppItemViewModel(
            IBottomMenuContext bottomMenuContext,
            ICurrentAppService currentAppService,
            IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory,
            IMultiAppNavigationService multiAppNavigationService,
            IUnreadChatMessageRepository unreadChatMessageRepository,
            IAccountCalculatedInfoProvider accountCalculatedInfoProvider,
            IAnalyticService analyticService
        ) : base(
            AppKind.Chat,
            bottomMenuContext,
            currentAppService,
            asyncMobileRelayCommandFactory,
            multiAppNavigationService,
            accountCalculatedInfoProvider,
            analyticService
        )
        {
            _unreadChatMessageRepository = unreadChatMessageRepository;
            // Every change recounts the whole collection, so both additions and removals update
            // the badge.
            _unreadChatMessageRepository.Messages.Changed += UpdateBadge;
            UpdateBadge();
        }

        private void UpdateBadge()
        {
            var count = _unreadChatMessageRepository.Messages.Count;
            // Example: three unread messages give "3", and zero gives an empty string rather than
            // "0".
            BadgeValue = count == 0 ? string.Empty : count.ToString();
        }

        public override void Dispose()
        {
            // Removed before base.Dispose, so no badge update runs after the base has been torn
            // down.
            _unreadChatMessageRepository.Messages.Changed -= UpdateBadge;
            base.Dispose();
        }
    }
}
