/*
 * Computes a nullable flag telling whether the given strategy is already followed from the
 * currently selected account, and recalculates it on the main thread when something changes. The
 * constructor subscribes to the follower repository's collection changes, its readiness changes
 * and the account switch, and every handler just calls Invalidate, so the base class recalculates
 * through CalculateValue. Dispose removes the same three subscriptions before the base cleanup
 * runs.
 */
using Core.Container;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Copy.Followers.Account;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Extensions;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying
{
    public class StrategyAlreadyCopiedValueSource : ValueSourcePerDependency<bool?>, IStrategyAlreadyCopiedValueSource,
        Application.Ready.IIsReadyChangedListener, Repositories.Collections.IRepositoryItemsChangedEventListener
    {
        private readonly IFollowerRepository _followerRepository;
        private readonly ISelectedAccountProvider _selectedAccountProvider;
        private readonly IStrategyFollowerDetectionService _strategyFollowerDetectionService;
        private readonly IStrategyProvider _strategyProvider;

        public StrategyAlreadyCopiedValueSource(IStrategyProvider strategyProvider,
            ISelectedAccountProvider selectedAccountProvider,
            IFollowerRepository followerRepository,
            IStrategyFollowerDetectionService strategyFollowerDetectionService) : base(Core.Tools.Threading.ThreadKind.Main)
        {
            _strategyProvider = strategyProvider;
            _selectedAccountProvider = selectedAccountProvider;
            _followerRepository = followerRepository;
            _strategyFollowerDetectionService = strategyFollowerDetectionService;

            // These listener registrations pass the instance itself; the matching RemoveListener
            // calls in Dispose must stay paired with them.
            _followerRepository.Followers.ChangedEvent.AddListener(this, true);
            _followerRepository.IsReadyChangedEvent.AddListener(this, true);

            _selectedAccountProvider.SelectedAccountChanged += Invalidate;
        }

        public void OnIsReadyChanged(Application.Ready.IReadyStatusProvider sender)
        {
            Invalidate();
        }

        public void OnCollectionChanged()
        {
            Invalidate();
        }

        protected override bool? CalculateValue()
        {
            // Null means the answer is not known yet, because the repository is not ready or no
            // account is selected, so consumers must treat null differently from false.
            if (_followerRepository.IsNotReady()) { return null; }
            var selectedAccount = _selectedAccountProvider.SelectedAccount;
            if (selectedAccount is null) { return null; }
            return _strategyFollowerDetectionService.IsStrategyIsFollowedFromAccount(_strategyProvider, selectedAccount);
        }

        public override void Dispose()
        {
            // Subscriptions are removed before base.Dispose, so no event can invalidate the source
            // while the base class is tearing it down.
            _followerRepository.Followers.ChangedEvent.RemoveListener(this);
            _followerRepository.IsReadyChangedEvent.RemoveListener(this);
            _selectedAccountProvider.SelectedAccountChanged -= Invalidate;

            base.Dispose();
        }
    }
}
