/*
 * Builds the bottom-menu item for the invites app. It passes AppKind.Invites and the shared
 * services to the base item. The caption comes from the invite app name provider and the badge
 * from the invited traders count display string. Both values follow change events from their
 * sources, and Dispose detaches the same handlers before base disposal.
 */
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Account;
using Mobile.Domain.Analytic;
using Mobile.Domain.Invite;
using Mobile.Domain.Repositories;
using Mobile.Domain.Services;
using Mobile.Domain.Services.App;
using Mobile.Domain.Services.Apps;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.BottomMenu
{
    [Export(InstanceKind.Singleton, typeof(IBottomMenuInviteAppItemViewModel))]
    public class BottomMenuInviteAppItemViewModel : BottomMenuAppItemViewModel, IBottomMenuInviteAppItemViewModel
    {
        private readonly ICalculatedField<string> _caption;
        private readonly IInviteAppNameProvider _inviteAppNameProvider;
        private readonly IInvitedTradersCountRepository _invitedTradersCountRepository;
        
        public BottomMenuInviteAppItemViewModel(
            IBottomMenuContext bottomMenuContext,
            ICurrentAppService currentAppService,
            IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory,
            IMultiAppNavigationService multiAppNavigationService,
            IInviteAppNameProvider inviteAppNameProvider,
            IInvitedTradersCountRepository invitedTradersCountRepository,
            IAccountCalculatedInfoProvider accountCalculatedInfoProvider,
            IAnalyticService analyticService
        ) : base(
            AppKind.Invites,
            bottomMenuContext,
            currentAppService,
            asyncMobileRelayCommandFactory,
            multiAppNavigationService,
            accountCalculatedInfoProvider,
            analyticService
        )
        {
            _inviteAppNameProvider = inviteAppNameProvider;
            _invitedTradersCountRepository = invitedTradersCountRepository;
            // The caption is recomputed only when the provider raises InviteAppNameChanged, which
            // is wired to Refresh below.
            _caption = this.CreateCalculatedField(nameof(Caption),
                () => _inviteAppNameProvider.GetAppName()
            );
            _inviteAppNameProvider.InviteAppNameChanged += _caption.Refresh;
            _invitedTradersCountRepository.InvitedTradersCountDisplayStringChanged += UpdateBadge;
            // Sets the badge once right away, because the change event only covers later updates.
            UpdateBadge();
        }
        public override string Caption => _caption.Value;

        private void UpdateBadge() => BadgeValue = _invitedTradersCountRepository.InvitedTradersCountDisplayString;

        public override void Dispose()
        {
            // The method-group handlers can be detached because delegates with the same target and
            // method compare equal.
            _inviteAppNameProvider.InviteAppNameChanged -= _caption.Refresh;
            _invitedTradersCountRepository.InvitedTradersCountDisplayStringChanged -= UpdateBadge;
            base.Dispose();
        }
    }
}
