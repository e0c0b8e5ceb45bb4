/*
 * Builds one broker group in the copy-trading account list. The group holds the parent accounts
 * whose broker name matches this broker and that have at least one visible follower. Each account
 * is wrapped in an expandable child view model, and the list is kept sorted by the injected
 * comparer. Construction also starts one asynchronous fetch of the broker plant's status, which
 * fills the status title and creates the tooltip command. Follower changes re-run the account
 * filter and culture changes recompute the title. Dispose removes both subscriptions and releases
 * the operation, the command and the collections.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Async;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Copy.PlantStatuses;
using Mobile.Domain.Localization;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.ViewModels.Apps.CopyApp.Copying.PlantStatuses;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Instrumentation.Collections;
using Core.Binding.Core;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.Grouping
{
    [Export(InstanceKind.ViewModel, typeof(IBrokerViewModel))]
    public sealed class BrokerViewModel :
        ExpandableViewModelBase<IExpandableParentAccountViewModel>,
        IBrokerViewModel,
        ICurrentCultureChangedListener
    {
        /// <summary>
        /// Child view models in comparer order, created from the filtered account collection below
        /// and following it.
        /// </summary>
        private readonly IViewModelCollection<IExpandableParentAccountViewModel> _accountViewModels;
        private readonly BrokerAccountSelectorItem _brokerAccountSelectorItem;
        /// <summary>
        /// Kept in a field so follower changes can tell the filtered collection to evaluate every
        /// account again; the same instance is unsubscribed in Dispose.
        /// </summary>
        private readonly RepositoryItemsRelayFilter<Domain.CId.Account.ICIdTraderAccount> _currentBrokerParentAccountsWithFollowerFilter;
        private readonly ICurrentCultureService _currentCultureService;
        private readonly IFilteredRepositoryItemsCollection<Domain.CId.Account.ICIdTraderAccount> _filteredVisibleItems;
        private readonly ISingularAsyncOperation _getPlantStatusOperation;
        private readonly IMobileRelayCommandFactory _mobileRelayCommandFactory;
        private readonly Func<PlantStatus, IPlantStatusTooltipNotification> _plantStatusNotificationFactory;
        private readonly IPlantStatusProvider _plantStatusProvider;
        private readonly ICalculatedField<string> _plantStatusTitleField;
        private readonly IVisibleFollowerRepository _visibleFollowerRepository;

        private IMobileCommand _infoTooltipCommand;
        /// <summary>
        /// Null until the fetch completes, and still null if the provider returns no status.
        /// </summary>
        private PlantStatus? _plantStatus;

        public BrokerViewModel(
            BrokerAccountSelectorItem brokerAccountSelectorItem,
            IParentAccountsRepository parentAccountsRepository,
            IVisibleFollowerRepository visibleFollowerRepository,
            IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory,
            IFollowerGroupsViewModelsFactory followerGroupsViewModelsFactory,
            IViewModelCollectionFactory viewModelCollectionFactory,
            Func<PlantStatus, IPlantStatusTooltipNotification> plantStatusNotificationFactory,
            IMobileRelayCommandFactory mobileRelayCommandFactory,
            ISingularAsyncOperationFactory singularAsyncOperationFactory,
            IBrokerViewModelItemsComparer brokerViewModelItemsComparer,
            IPlantStatusProvider plantStatusProvider,
            ICurrentCultureService currentCultureService)
            : base(mobileRelayCommandFactory)
        {
            _brokerAccountSelectorItem = brokerAccountSelectorItem;
            _visibleFollowerRepository = visibleFollowerRepository;
            _plantStatusNotificationFactory = plantStatusNotificationFactory;
            _mobileRelayCommandFactory = mobileRelayCommandFactory;
            _plantStatusProvider = plantStatusProvider;
            _currentCultureService = currentCultureService;

            // Created before the plant status operation starts, because GetPlantStatusAsync
            // refreshes this field once a status arrives.
            _plantStatusTitleField = CalculatedFields.CreateCalculatedField(this, nameof(PlantStatusTitle), CalculatePlantStatusTitle);

            Name = _brokerAccountSelectorItem.Account.BrokerTitle;
            BrokerName = _brokerAccountSelectorItem.Account.BrokerName;

            // The predicate depends on follower visibility as well as on the account itself, so
            // changes to the accounts repository alone would not keep the list current; see the
            // Changed subscription below.
            _currentBrokerParentAccountsWithFollowerFilter = new RepositoryItemsRelayFilter<Domain.CId.Account.ICIdTraderAccount>(FilterAccounts);
            _filteredVisibleItems = filteredRepositoryItemsCollectionFactory.Create(parentAccountsRepository.Accounts, _currentBrokerParentAccountsWithFollowerFilter);
            _accountViewModels =
                viewModelCollectionFactory.CreateSorted(_filteredVisibleItems,
                    followerGroupsViewModelsFactory.CreateExpandableParentAccountViewModel, brokerViewModelItemsComparer);

            // The operation is named after the class, and its delegate reads only fields assigned
            // above, so it finds them set when started on the next line.
            _getPlantStatusOperation =
                singularAsyncOperationFactory.Create(nameof(BrokerViewModel), GetPlantStatusAsync);
            _getPlantStatusOperation.Start();

            // A follower becoming visible or hidden can change which accounts pass FilterAccounts,
            // so each follower change makes the filter run again.
            _visibleFollowerRepository.Followers.Changed += _currentBrokerParentAccountsWithFollowerFilter.RaiseFilterChanged;

            // Broker groups always start expanded, unlike parent account groups, which expand only
            // when they have followers at construction.
            IsExpanded = true;

            // Registers for culture changes so the localized title can be rebuilt; the listener is
            // removed again in Dispose.
            _currentCultureService.CurrentCultureChangedEvent.AddListener(this);
        }

        public override IEnumerable<IExpandableParentAccountViewModel> Items => _accountViewModels;
        public string Name { get; }
        public string BrokerName { get; }
        public string PlantStatusTitle => _plantStatusTitleField.Value;

        public IMobileCommand InfoTooltipCommand
        {
            get => _infoTooltipCommand;
            private set => SetProperty(ref _infoTooltipCommand, value);
        }

        /// <summary>
        /// Only the title is cached here; the tooltip notification reads its strings each time its
        /// caption or description is requested.
        /// </summary>
        public void OnCurrentCultureChanged()
        {
            _plantStatusTitleField.Refresh();
        }

        private string CalculatePlantStatusTitle()
        {
            // Null while no status is known, and also for an Inactive plant, whose title mapping
            // is null.
            return _plantStatus?.ToPlantStatusTitle();
        }

        private bool FilterAccounts(Domain.CId.Account.ICIdTraderAccount account)
        {
            // An account is shown only when both hold: its broker name equals this group's broker
            // name by ordinal string equality, and the follower repository reports a visible
            // follower for it.
            return account.BrokerName == _brokerAccountSelectorItem.Account.BrokerName
                   && _visibleFollowerRepository.HasVisibleFollower(account);
        }

        private async Task GetPlantStatusAsync(IPublicCancellationToken cancellationToken)
        {
            // A null result leaves the title null and InfoTooltipCommand unset, so the view gets
            // no tooltip command.
            _plantStatus = await _plantStatusProvider.GetPlantStatusAsync(_brokerAccountSelectorItem.Account.PlantId, cancellationToken);
            if (_plantStatus == null)
            {
                return;
            }

            _plantStatusTitleField.Refresh();

            // The notification is built only once a concrete status exists, and the command is
            // bound to its Show method.
            var plantStatusTooltipNotification = _plantStatusNotificationFactory(_plantStatus.Value);
            InfoTooltipCommand = _mobileRelayCommandFactory.Create(plantStatusTooltipNotification.Show);
        }

        public override void Dispose()
        {
            // Unsubscribe first so no follower or culture event reaches this instance while its
            // collections are being disposed.
            _visibleFollowerRepository.Followers.Changed -= _currentBrokerParentAccountsWithFollowerFilter.RaiseFilterChanged;
            _currentCultureService.CurrentCultureChangedEvent.RemoveListener(this);

            _getPlantStatusOperation.Dispose();

            // The command is null when the fetch never produced a status.
            InfoTooltipCommand?.Dispose();

            // The view models are disposed before the filtered collection they were built from.
            _accountViewModels.Dispose();
            _filteredVisibleItems.Dispose();
            base.Dispose();
        }
    }
}
