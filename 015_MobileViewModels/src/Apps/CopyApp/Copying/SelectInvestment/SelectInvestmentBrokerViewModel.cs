/*
 * Represents one broker group in the investment selection dialog and lists the follower accounts
 * that pass a filter built from this broker and the shared context. Followers from the repository
 * are filtered, mapped to account row view models, sorted by the account comparer and exposed
 * through a UI-thread collection. A singular async operation, started in the constructor, fetches
 * the broker's plant status and refreshes Title when it arrives.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using JetBrains.Annotations;
using Mobile.Domain.Async;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Copy.PlantStatuses;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.ViewModels.Apps.CopyApp.Copying.PlantStatuses;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.SelectInvestment;

[Export(InstanceKind.ViewModel, typeof(ISelectInvestmentBrokerViewModel))]
public sealed class SelectInvestmentBrokerViewModel : ViewModel, ISelectInvestmentBrokerViewModel
{
    private readonly BrokerAccountSelectorItem _brokerAccountSelectorItem;
    private readonly IFilteredRepositoryItemsCollection<IFollower> _filteredFollowers;
    private readonly ISingularAsyncOperation _getPlantStatusOperation;
    private readonly IPlantStatusProvider _plantStatusProvider;
    /// <summary>
    /// Stays null until the plant status loads, and stays null if the provider returns no status.
    /// </summary>
    private string? _plantStatusTitle;

    public SelectInvestmentBrokerViewModel(BrokerAccountSelectorItem brokerAccountSelectorItem, ISelectInvestmentContext selectInvestmentContext,
        [Model] IPlantStatusProvider plantStatusProvider, ISingularAsyncOperationFactory singularAsyncOperationFactory,
        IFollowerRepository followerRepository, IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory,
        Func<BrokerAccountSelectorItem, ISelectInvestmentContext, ISelectInvestmentFollowersFilter> selectInvestmentFollowersFilterFactory,
        IViewModelCollectionFactory viewModelCollectionFactory, Func<IFollower, ISelectInvestmentContext, ISelectInvestmentAccountViewModel> selectInvestmentAccountViewModelFactory,
        ISelectInvestmentAccountViewModelComparer selectInvestmentAccountViewModelComparer)
    {
        _brokerAccountSelectorItem = brokerAccountSelectorItem;
        _plantStatusProvider = plantStatusProvider;
        BrokerName = brokerAccountSelectorItem.Account.BrokerName;
        // The filter receives both the broker item and the context, so which followers appear
        // depends on this broker and on the shared selection state.
        _filteredFollowers = filteredRepositoryItemsCollectionFactory.Create(followerRepository.Followers, selectInvestmentFollowersFilterFactory(brokerAccountSelectorItem, selectInvestmentContext));
        var investmentAccountViewModels = viewModelCollectionFactory.CreateSorted(
            _filteredFollowers,
            follower => selectInvestmentAccountViewModelFactory(follower, selectInvestmentContext),
            selectInvestmentAccountViewModelComparer);
        Accounts = investmentAccountViewModels.AsUIThreadCollection();

        // Created after every field that GetPlantStatusAsync reads has been assigned, so the fetch
        // never sees an unset provider or broker item.
        _getPlantStatusOperation = singularAsyncOperationFactory.Create(nameof(SelectInvestmentBrokerViewModel), GetPlantStatusAsync);
        _getPlantStatusOperation.Start();
    }

    /// <summary>
    /// Until the status arrives, the null title concatenates as empty, so a broker title "Demo"
    /// shows as "Demo - " until the status fills in the rest.
    /// </summary>
    public string Title => _brokerAccountSelectorItem.Account.BrokerTitle + " - " + _plantStatusTitle;

    public string BrokerName { get; }

    [Model]
    public IUIThreadCollection<ISelectInvestmentAccountViewModel> Accounts { get; }

    private async Task GetPlantStatusAsync(IPublicCancellationToken cancellationToken)
    {
        var plantStatus = await _plantStatusProvider.GetPlantStatusAsync(_brokerAccountSelectorItem.Account.PlantId, cancellationToken);

        if (plantStatus == null)
        {
            return;
        }

        _plantStatusTitle = plantStatus.Value.ToPlantStatusTitle();
        // Title is computed, so its change has to be raised by hand for bindings to read it again.
        RaisePropertyChanged(nameof(Title));
    }

    public override void Dispose()
    {
        // The operation is disposed first, then the sorted collection, then the filtered source
        // that collection was built over.
        _getPlantStatusOperation.Dispose();
        Accounts.Dispose();
        _filteredFollowers.Dispose();

        base.Dispose();
    }
}
