/*
 * Represents one parent trading account inside a broker group, with an expandable list of its
 * followers. The followers come from the visible follower repository, narrowed to those the
 * checking service accepts for this parent account. Each follower is wrapped in a view model given
 * the parent's deposit currency. The account row itself is a selector item view model from an
 * injected factory. Dispose releases these in a fixed order and ignores repeat calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.Account;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector.Items;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Instrumentation.Collections;
using Core.Tools.Extensions;


namespace Mobile.ViewModels.Apps.CopyApp.Copying.Grouping
{
    [Export(InstanceKind.ViewModel, typeof(IExpandableParentAccountViewModel))]
    public sealed class ExpandableParentAccountViewModel :
        ExpandableViewModelBase<IFollowerViewModel>,
        IExpandableParentAccountViewModel
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ExpandableParentAccountViewModel));

        private readonly IFilteredRepositoryItemsCollection<Domain.Copy.Followers.IFollower> _accountFollowers;
        private readonly IViewModelCollection<IFollowerViewModel> _followerViewModels;

        /// <summary>
        /// Set on the first Dispose so a second call only logs.
        /// </summary>
        private bool _isDisposed;

        public ExpandableParentAccountViewModel(
            ICIdTraderAccount parentAccount,
            IVisibleFollowerRepository visibleFollowerRepository,
            IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory,
            IFollowerViewModelFactory followerViewModelFactory,
            IMobileRelayCommandFactory mobileRelayCommandFactory,
            IViewModelCollectionFactory viewModelCollectionFactory,
            IParentAccountCheckingService parentAccountCheckingService,
            Func<ICIdTraderAccount, IParentAccountSelectorItemViewModel> parentAccountSelectorItemViewModelFactory)
            : base(mobileRelayCommandFactory)
        {
            // The display name is the trader login's string form, not the account name.
            Name = parentAccount.TraderLogin.ToString();

            _accountFollowers = filteredRepositoryItemsCollectionFactory.Create(visibleFollowerRepository.Followers,
                new RepositoryItemsRelayFilter<Domain.Copy.Followers.IFollower>(follower =>
                {
                    return parentAccountCheckingService.CheckIfAccountIsParentForFollower(parentAccount, follower);
                }));

            // Unlike the broker level, followers are not sorted; each view model gets the parent's
            // deposit currency and that currency's digit count.
            _followerViewModels = viewModelCollectionFactory.Create(_accountFollowers,
                follower => followerViewModelFactory.Create(follower, parentAccount.DepositCurrency, parentAccount.DepositCurrencyDigits));

            AccountViewModel = parentAccountSelectorItemViewModelFactory(parentAccount);
            // The expanded state is decided once, from whether any follower matched at
            // construction; later follower changes do not alter it here.
            IsExpanded = _accountFollowers.Any();
        }

        public string Name { get; }
        public override IEnumerable<IFollowerViewModel> Items => _followerViewModels;
        public IParentAccountSelectorItemViewModel AccountViewModel { get; }

        public override void Dispose()
        {
            if (_isDisposed)
            {
                // A repeated Dispose logs an error and returns, so the owned view models and
                // collections are never disposed twice.
                _logger.DevError("Unwanted second dispose");
                return;
            }
            _isDisposed = true;
            AccountViewModel.Dispose();
            // Follower view models are disposed before the filtered collection that feeds them.
            _followerViewModels.Dispose();
            _accountFollowers.Dispose();
            base.Dispose();
        }
    }
}
