/*
 * Drives the investment selection dialog. It filters the broker repository with a filter built
 * from the shared context, maps each broker to a group view model that shares that context, and
 * sorts the groups so the current broker comes first. The caller gets its answer through the
 * context's task: an account row click sets the chosen follower, and cancelling the dialog cancels
 * the task.
 */
using System;
using Core.Container;
using JetBrains.Annotations;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Parameters;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Dialogs.Base;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.SelectInvestment;

[Export(InstanceKind.ViewModel, typeof(ISelectInvestmentDialogFragmentViewModel))]
public class SelectInvestmentDialogFragmentViewModel : SimpleDialogViewModelBase, ISelectInvestmentDialogFragmentViewModel
{
    private readonly IFilteredRepositoryItemsCollection<BrokerAccountSelectorItem> _filteredBrokers;

    public SelectInvestmentDialogFragmentViewModel(ISelectInvestmentContext selectInvestmentContext,
        IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory, [Model] IBrokersRepository brokersRepository,
        [Model] INavigationService navigationService, IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory,
        Func<ISelectInvestmentContext, ISelectInvestmentBrokersFilter> selectInvestmentBrokersFilterFactory,
        Func<BrokerAccountSelectorItem, ISelectInvestmentContext, ISelectInvestmentBrokerViewModel> selectInvestmentBrokerViewModelFactory,
        IViewModelCollectionFactory viewModelCollectionFactory, IBrokerViewModelComparer brokerViewModelComparer, IBrokerConfigurationRepository brokerConfigurationRepository)
        : base(asyncMobileRelayCommandFactory, navigationService)
    {
        SelectInvestmentContext = selectInvestmentContext;
        _filteredBrokers = filteredRepositoryItemsCollectionFactory.Create(brokersRepository.Items, selectInvestmentBrokersFilterFactory(selectInvestmentContext));
        var brokerViewModels = viewModelCollectionFactory.CreateSorted(_filteredBrokers,
            broker => selectInvestmentBrokerViewModelFactory(broker, selectInvestmentContext),
            new ItemsRelayComparer<ISelectInvestmentBrokerViewModel>((left, right) => brokerViewModelComparer.Compare(left, right, brokerConfigurationRepository.CurrentBrokerConfiguration)));
        Brokers = brokerViewModels.AsUIThreadCollection();
    }

    public override string AnalyticScreenId => "SelectFollowerDialog";

    [Model]
    public IUIThreadCollection<ISelectInvestmentBrokerViewModel> Brokers { get; }

    public ISelectInvestmentContext SelectInvestmentContext { get; }

    public override string Title => MobileStrings.SelectInvestment;

    protected override void OnCancel()
    {
        // TrySetCanceled leaves the task as it is if an account was already chosen, so a cancel
        // after a click doesn't override the result.
        SelectInvestmentContext.TaskCompletionSource.TrySetCanceled();
    }

    /// <summary>
    /// Submit resolves nothing itself; the chosen follower reaches the caller through an account
    /// row click on the context.
    /// </summary>
    protected override System.Threading.Tasks.Task OnSubmit()
    {
        return System.Threading.Tasks.Task.CompletedTask;
    }

    public override void Dispose()
    {
        // The view-model collection is disposed before the filtered source it was built from.
        Brokers.Dispose();
        _filteredBrokers.Dispose();

        base.Dispose();
    }
}
