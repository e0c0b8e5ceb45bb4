/*
 * Reconciles the filter's trader account lists with the account repository. After the filter
 * repository, the account repository and the partial update service report ready, it computes the
 * lists that the repository's accounts imply. It sends them through the partial update service
 * only if they differ from the current ones; unchanged lists return true without a request.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Mobile.Domain.Async;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Extensions;
using Mobile.Domain.Repositories.Account;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Domain.Blotter.Filter.Update
{
    [Export(typeof(IUpdateAccountsInBlotterFilterService))]
    public class UpdateAccountsInBlotterFilterService : IUpdateAccountsInBlotterFilterService
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(UpdateAccountsInBlotterFilterService));
        private readonly ILoginableLinkedAccountRepository _accountRepository;
        private readonly IBlotterFilterPartialUpdateService _blotterFilterPartialUpdateService;
        private readonly IBlotterFilterRepository _filterRepository;

        public UpdateAccountsInBlotterFilterService(
            IBlotterFilterRepository filterRepository,
            ILoginableLinkedAccountRepository accountRepository,
            ISingularAsyncOperationFactory singularAsyncOperationFactory,
            IBlotterFilterPartialUpdateService blotterFilterPartialUpdateService)
        {
            _filterRepository = filterRepository;
            _accountRepository = accountRepository;
            _blotterFilterPartialUpdateService = blotterFilterPartialUpdateService;
        }

        public async Task<bool> UpdateAccountsAsync(IPublicCancellationToken cancellationToken)
        {
            await Task.WhenAll(
                _filterRepository.ReadyAsync(cancellationToken),
                _accountRepository.ReadyAsync(cancellationToken),
                _blotterFilterPartialUpdateService.ReadyAsync(cancellationToken));

            IBlotterFilter currentFilter = _filterRepository.Filter;
            ICIdTraderAccount[] currentFilterAccounts = currentFilter.EnabledCIdTraderAccounts.Concat(currentFilter.DisabledCIdTraderAccounts).ToArray();
            IRepositoryItems<ICIdTraderAccount> repositoryAccounts = _accountRepository.Accounts;
            // itemsToDelete holds repository accounts that neither filter list contains yet, and
            // itemsToAdd holds filter accounts the repository no longer has.
            ICIdTraderAccount[] itemsToDelete = repositoryAccounts.Except(currentFilterAccounts).ToArray();
            ICIdTraderAccount[] itemsToAdd = currentFilterAccounts.Except(repositoryAccounts).ToArray();

            // New accounts start enabled and vanished ones are dropped. Example: enabled {A},
            // disabled {B} and repository {A, C} give itemsToDelete {C} and itemsToAdd {B}, so
            // enabled becomes {A, C} and disabled becomes empty. Except also removes duplicates
            // within a list.
            ICIdTraderAccount[] newEnabledAccounts = currentFilter.EnabledCIdTraderAccounts.Concat(itemsToDelete).Except(itemsToAdd).ToArray();
            ICIdTraderAccount[] newDisabledAccounts = currentFilter.DisabledCIdTraderAccounts.Except(itemsToAdd).ToArray();

            // Checking both lists first avoids queuing a request when nothing changed.
            if (AreAccountsTheSame(newEnabledAccounts, currentFilter.EnabledCIdTraderAccounts) && AreAccountsTheSame(newDisabledAccounts, currentFilter.DisabledCIdTraderAccounts))
                return true;

            // Only the two account lists are set; every other field of the request is null and so
            // keeps its current filter value.
            PartialUpdateFilterRequest request = new(null, newEnabledAccounts, newDisabledAccounts);
            _logger.Info("Before UpdateFilterAsync(...)");
            return await _blotterFilterPartialUpdateService.UpdateFilterAsync(request, cancellationToken);
        }

        private static bool AreAccountsTheSame(IReadOnlyCollection<ICIdTraderAccount> leftItems, IReadOnlyCollection<ICIdTraderAccount> rightItems)
        {
            // Both sides are sorted by TraderLogin, so list order does not matter, and the sorted
            // elements are then compared with their default equality.
            if (leftItems.Count != rightItems.Count)
                return false;

            return rightItems.OrderBy(i => i.TraderLogin).SequenceEqual(leftItems.OrderBy(i => i.TraderLogin));
        }
    }
}
