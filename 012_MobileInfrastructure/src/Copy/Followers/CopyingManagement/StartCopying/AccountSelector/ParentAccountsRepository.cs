/*
 * Exposes a filtered view of the copy accounts that holds only accounts with no parent account ID
 * and whose sharing status is not Success. Every account in the view has its Updated event relayed
 * as one AccountUpdated event. The subscriptions follow the view's add and remove events and are
 * dropped on Dispose. Readiness comes from the copy accounts repository through the base wrapper.
 * FindParentAccount searches this view for the account that matches a follower.
 */
using System;
using System.Linq;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.Account;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Account;

namespace Mobile.Infrastructure.Copy.Followers.CopyingManagement.StartCopying.AccountSelector
{
    [Export(typeof(IParentAccountsRepository))]
    public class ParentAccountsRepository : ReadyStatusWrapper, IParentAccountsRepository
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ParentAccountsRepository));
        private readonly IFilteredRepositoryItemsCollection<ICIdTraderAccount> _accounts;
        private readonly IParentAccountCheckingService _parentAccountCheckingService;

        public ParentAccountsRepository(ICopyAccountsRepository copyAccountsRepository,
            IParentAccountCheckingService parentAccountCheckingService,
            IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory, ISharingStatusDetectionService sharingStatusDetectionService) : base(copyAccountsRepository)
        {
            _parentAccountCheckingService = parentAccountCheckingService;
            // The filter runs the sharing status check for each account it evaluates, so the
            // view's contents depend on that service's result.
            _accounts =
                filteredRepositoryItemsCollectionFactory.Create(copyAccountsRepository.Accounts,
                    new RepositoryItemsRelayFilter<ICIdTraderAccount>(account => account.ParentAccountId is null && !(sharingStatusDetectionService.GetStatus(account) == AccountSharingStatus.Success)));
            // Accounts already in the view must be subscribed here, because ItemsAdded reports
            // only accounts added later.
            _accounts.ForEach(SubscribeToAccount);
            _accounts.ItemsAdded += OnAccountsAdded;
            _accounts.ItemsRemoved += OnAccountsRemoved;
        }

        public IRepositoryItems<ICIdTraderAccount> Accounts => _accounts;

        public event Action? AccountUpdated;

        public ICIdTraderAccount? FindParentAccount(IFollower follower)
        {
            // While not ready it returns null and logs nothing.
            if (!IsReady)
                return null;
            // SingleOrDefault throws if more than one account passes the parent check, so the
            // check must match at most one account.
            var result = Accounts.SingleOrDefault(account => _parentAccountCheckingService.CheckIfAccountIsParentForFollower(account, follower));

            if (result is null)
            {
                // The detailed info entry is written only when the follower carries parent account
                // parameters.
                if (follower.ParentAccountParameters != null)
                {
                    var parameters = follower.ParentAccountParameters.Value;
                    _logger.Info($"Parent account could not be found for follower with TraderId {parameters.TraderId}, " +
                                 $"PlantId {parameters.PlantId}, Environment {parameters.Environment}");
                }

                // This error entry is logged on every miss, with or without parameters.
                _logger.DevError("Follower parent account could not be found");
            }

            return result;
        }

        private void OnAccountsRemoved(System.Collections.Generic.IEnumerable<ICIdTraderAccount> removedItems)
        {
            removedItems.ForEach(UnsubscribeFromAccount);
        }

        private void OnAccountsAdded(System.Collections.Generic.IEnumerable<ICIdTraderAccount> newItems)
        {
            newItems.ForEach(SubscribeToAccount);
        }


        private void SubscribeToAccount(ICIdTraderAccount account)
        {
            account.Updated += RaiseAccountUpdated;
        }

        private void RaiseAccountUpdated()
        {
            AccountUpdated.Raise();
        }

        private void UnsubscribeFromAccount(ICIdTraderAccount account)
        {
            account.Updated -= RaiseAccountUpdated;
        }

        public override void Dispose()
        {
            // Unsubscribes only the accounts in the view at this moment, then detaches the
            // collection handlers so no later adds or removes resubscribe.
            _accounts.ForEach(UnsubscribeFromAccount);
            _accounts.ItemsAdded -= OnAccountsAdded;
            _accounts.ItemsRemoved -= OnAccountsRemoved;
            base.Dispose();
        }
    }
}
