/*
 * Exposes the balance of the copy account that matches one follower as a nullable decimal, or null
 * while no such account is known. It listens to the copy accounts repository becoming ready and to
 * its account collection changing; each time, it looks up the matching account again and
 * invalidates. It also subscribes to the matched account's own Updated event, so balance changes
 * on that account invalidate the value too. CalculateValue reads the balance of whatever account
 * is currently tracked.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.Account;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.ValueSources;
using System.Linq;
using Core.Container;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.RemoveFunds
{
    public interface IFollowerBalanceValueSource : IValueSourcePerDependency<decimal?>
    {
    }

    [Export(InstanceKind.PerDependency, typeof(IFollowerBalanceValueSource))]
    public class FollowerBalanceValueSource : ValueSourcePerDependency<decimal?>, IFollowerBalanceValueSource,
        IIsReadyChangedListener, IRepositoryItemsChangedEventListener
    {
        #region Fields

        private readonly ICopyAccountsRepository _copyAccountsRepository;
        private readonly IFollower _follower;
        private readonly ISubAccountMatchingService _subAccountMatchingService;

        /// <summary>
        /// The matched account whose Updated event is currently subscribed; null when the
        /// repository is not ready or no account matches.
        /// </summary>
        private ICIdTraderAccount _cIdTraderAccount;

        #endregion

        #region Construction

        public FollowerBalanceValueSource(
            IFollower follower,
            ICopyAccountsRepository copyAccountsRepository,
            ISubAccountMatchingService subAccountMatchingService) : base(Core.Tools.Threading.ThreadKind.Ui)
        {
            _follower = follower;
            _copyAccountsRepository = copyAccountsRepository;
            _subAccountMatchingService = subAccountMatchingService;

            // Both listeners are implemented by this class through the interfaces it declares.
            _copyAccountsRepository.IsReadyChangedEvent.AddListener(this, true);
            _copyAccountsRepository.Accounts.ChangedEvent.AddListener(this, true);
            // Finds the account right away so the first value already reflects the repository's
            // current state.
            UpdateAccount();
        }

        #endregion

        #region Event handling

        void IIsReadyChangedListener.OnIsReadyChanged(IReadyStatusProvider sender)
        {
            // The account is looked up again before invalidating, so the recalculated value reads
            // the right account.
            UpdateAccount();
            Invalidate();
        }

        void IRepositoryItemsChangedEventListener.OnCollectionChanged()
        {
            UpdateAccount();
            Invalidate();
        }

        #endregion

        #region Implementation

        private void UpdateAccount()
        {
            // While the repository is not ready, no account is tracked and the value is null.
            if (!_copyAccountsRepository.IsReady)
            {
                SetAccount(null);
                return;
            }

            // Takes the first account that the matching service accepts for this follower; with
            // none, FirstOrDefault gives null.
            SetAccount(_copyAccountsRepository.Accounts.FirstOrDefault(IsMatchingAccount));
        }

        private void SetAccount(ICIdTraderAccount value)
        {
            // Passing the account already tracked changes nothing, which keeps the Updated handler
            // from being attached twice.
            if (_cIdTraderAccount == value)
                return;

            // The handler moves from the old account to the new one, so only the tracked account
            // can invalidate this value.
            if (_cIdTraderAccount != null)
                _cIdTraderAccount.Updated -= OnCidTraderAccountUpdated;

            _cIdTraderAccount = value;

            if (_cIdTraderAccount != null)
                _cIdTraderAccount.Updated += OnCidTraderAccountUpdated;
        }

        /// <summary>
        /// Null when no account is tracked, for example before the repository is ready.
        /// </summary>
        protected override decimal? CalculateValue() => _cIdTraderAccount?.Balance;

        private bool IsMatchingAccount(ICIdTraderAccount account)
        {
            return _subAccountMatchingService.CheckIfAccountMatchesFollower(account, _follower);
        }

        private void OnCidTraderAccountUpdated()
        {
            Invalidate();
        }

        /// <summary>
        /// Detaches from the repository and from the tracked account before the base class is
        /// disposed.
        /// </summary>
        public override void Dispose()
        {
            _copyAccountsRepository.IsReadyChangedEvent.RemoveListener(this);
            _copyAccountsRepository.Accounts.ChangedEvent.RemoveListener(this);

            if (_cIdTraderAccount != null)
                _cIdTraderAccount.Updated -= OnCidTraderAccountUpdated;

            base.Dispose();
        }

        #endregion
    }
}
