/*
 * Shows the account's transactions as a sorted list of row view models built from a lazily loaded
 * repository and kept in sync with the UI thread. The repository also drives the loading status.
 * Construction wires up the list first and then asks the repository to load. Dispose releases the
 * status view model and the list.
 */
using Core.Container;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.Domain.Transactions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Controls.Progress;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Apps.TradeApp.Transactions;

/// <summary>
/// The trade app tab of the account's deposits and withdrawals, newest first. The history is
/// requested when the tab is created; rows without a date go last.
/// </summary>
[Export(InstanceKind.InstancePerDependency, typeof(ITransactionsTabViewModel))]
public sealed class TransactionsTabViewModel : TabViewModel, ITransactionsTabViewModel
{
    /// <summary>
    /// Default captions for the two transaction kinds, which a view can replace through the public
    /// setters.
    /// </summary>
    private string? _depositText = MobileStrings.DepositAsNoun;
    private string? _withdrawalText = MobileStrings.WithdrawalAsNoun;

    public TransactionsTabViewModel(ILazyTransactionRepository transactionRepository,
        ITransactionViewModelFactory transactionViewModelFactory,
        IViewModelCollectionFactory viewModelCollectionFactory,
        Func<ILoadingStatusProvider, ILoadingStatusViewModel> loadingStatusViewModelFactory)
    {
        // The repository itself is the loading status provider, so the status follows its loading.
        LoadingStatusViewModel = loadingStatusViewModelFactory(transactionRepository);
        // The arguments are swapped in Nullable.Compare, which sorts newest first. A null date
        // compares below any value, so undated rows land last: for times t1 earlier than t2 and
        // one undated row, the order is t2, t1, undated.
        Items = viewModelCollectionFactory.CreateSorted(transactionRepository.Transactions,
                transactionViewModelFactory.Create,
                new ItemsRelayComparer<ITransactionViewModel>((first, second) =>
                    Nullable.Compare(second.Date.Value, first.Date.Value)))
            .AsUIThreadCollection();
        // Called after Items has been built over the repository's Transactions, so that collection
        // turns whatever is loaded into rows.
        transactionRepository.LoadTransactionsIfNeeded();
    }

    public override string Title => MobileStrings.Transactions;

    public override string AnalyticScreenId => "Transactions";

    public UIThreadCollection<ITransactionViewModel> Items { get; }

    public ILoadingStatusViewModel LoadingStatusViewModel { get; }

    public string? DepositText
    {
        get => _depositText;
        set => SetProperty(ref _depositText, value);
    }

    public string? WithdrawalText
    {
        get => _withdrawalText;
        set => SetProperty(ref _withdrawalText, value);
    }

    public override void Dispose()
    {
        LoadingStatusViewModel.Dispose();
        Items.Dispose();
        base.Dispose();
    }
}
