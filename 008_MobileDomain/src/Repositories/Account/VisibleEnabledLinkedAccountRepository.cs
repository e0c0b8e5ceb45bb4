/*
 * Narrows enabled linked accounts to the visible ones. An account passes if it is the current
 * trader account or is not hidden, so the current account stays listed even when hidden. Hidden
 * state and the current account can change without the source collection changing, so the filter
 * is rerun on any account update, any change to the source accounts, and any change of current
 * account. Ready status follows the enabled repository through the base class.
 */
using Core.Container;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.User;
using StrongInject;

namespace Mobile.Domain.Repositories.Account
{
    [Export(typeof(IVisibleEnabledLinkedAccountRepository))]
    public class VisibleEnabledLinkedAccountRepository : ReadyStatusWrapper, IVisibleEnabledLinkedAccountRepository
    {
        private readonly ICurrentTraderAccountProvider _currentTraderAccountProvider;
        private readonly IEnabledLinkedAccountRepository _enabledLinkedAccountRepository;
        private readonly IFilteredRepositoryItemsCollection<ICIdTraderAccount> _filteredVisibleAccounts;

        public VisibleEnabledLinkedAccountRepository(
            IEnabledLinkedAccountRepository enabledLinkedAccountRepository,
            IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory,
            ICurrentTraderAccountProvider currentTraderAccountProvider)
            : base(enabledLinkedAccountRepository)
        {
            _enabledLinkedAccountRepository = enabledLinkedAccountRepository;
            _currentTraderAccountProvider = currentTraderAccountProvider;

            _filteredVisibleAccounts = filteredRepositoryItemsCollectionFactory.Create(_enabledLinkedAccountRepository.Accounts,
                new RepositoryItemsRelayFilter<ICIdTraderAccount>(IsAccountVisibleFilter));

            _enabledLinkedAccountRepository.AccountUpdated += OnAccountUpdated;
            _enabledLinkedAccountRepository.Accounts.Changed += RefreshVisibleAccounts;
            _currentTraderAccountProvider.CurrentTraderAccountChanged += RefreshVisibleAccounts;
        }

        public IRepositoryItems<ICIdTraderAccount> Accounts => _filteredVisibleAccounts;

        private void RefreshVisibleAccounts()
        {
            _filteredVisibleAccounts.Refresh();
        }

        /// <summary>
        /// The updated account is not inspected; any single update reruns the filter over the whole
        /// collection.
        /// </summary>
        private void OnAccountUpdated(ICIdTraderAccount a)
        {
            RefreshVisibleAccounts();
        }

        private bool IsAccountVisibleFilter(ICIdTraderAccount cIdTraderAccount)
        {
            // Identity comparison: only the very instance held as current is exempt. Another
            // object for the same account still goes through the IsHidden check.
            if (ReferenceEquals(_currentTraderAccountProvider.CurrentTraderAccount, cIdTraderAccount))
            {
                return true;
            }

            return !cIdTraderAccount.IsHidden;
        }

        /// <summary>
        /// All three handlers are detached before the filtered collection is disposed, so no
        /// refresh can reach a disposed collection.
        /// </summary>
        public override void Dispose()
        {
            _enabledLinkedAccountRepository.AccountUpdated -= OnAccountUpdated;
            _enabledLinkedAccountRepository.Accounts.Changed -= RefreshVisibleAccounts;
            _currentTraderAccountProvider.CurrentTraderAccountChanged -= RefreshVisibleAccounts;
            _filteredVisibleAccounts.Dispose();
            base.Dispose();
        }
    }
}
