/*
 * Computes whether the current-account ribbon is shown. It is hidden only when the current account
 * is shared with the logged-in user; no account, or any other sharing status, shows it. The cached
 * value is recalculated after the current account changes.
 */
using Core.Container;
using Core.Tools.Threading;
using Mobile.Domain.CId.Account;
using Mobile.Domain.User;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Account
{
    [Export(typeof(ICurrentAccountRibbonVisibilityValueSource))]
    public class CurrentAccountRibbonVisibilityValueSource : ValueSource<bool>, ICurrentAccountRibbonVisibilityValueSource
    {
        private readonly ICurrentTraderAccountProvider _currentTraderAccountProvider;
        private readonly ISharingStatusDetectionService _sharingStatusDetectionService;

        public CurrentAccountRibbonVisibilityValueSource(ICurrentTraderAccountProvider currentTraderAccountProvider,
            ISharingStatusDetectionService sharingStatusDetectionService) : base(ThreadKind.NotMatters)
        {
            _currentTraderAccountProvider = currentTraderAccountProvider;
            _sharingStatusDetectionService = sharingStatusDetectionService;
            // Only an account switch invalidates the cached value; a change in sharing status
            // alone does not trigger recalculation here. Dispose removes this subscription.
            _currentTraderAccountProvider.CurrentTraderAccountChanged += Invalidate;
        }

        protected override bool CalculateValue()
        {
            var account = _currentTraderAccountProvider.CurrentTraderAccount;
            // With no current account, the ribbon counts as visible.
            return account == null || _sharingStatusDetectionService.GetStatus(account) != AccountSharingStatus.SharedWithMe;
        }

        public void Dispose()
        {
            _currentTraderAccountProvider.CurrentTraderAccountChanged -= Invalidate;
        }
    }
}
