/*
 * Shows the partner's transactions as a tab. Transactions from the lazy repository pass through a
 * partner filter, are mapped to transaction view models, and reach the view through a UI-thread
 * collection. The same repository also feeds the loading status view model. Dispose releases the
 * loading status, the filtered collection and the UI-thread collection.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Trade;
using Mobile.Domain.Transactions;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Controls.Progress;
using Mobile.ViewModels.PartnerProgram.PartnerCenter.Transactions.Filter;
using Mobile.ViewModels.TradeWatch.Transactions;
using mStrings = Mobile.LocalizedStrings.MobileStrings;

namespace Mobile.ViewModels.PartnerProgram.PartnerCenter.Transactions;

[Export(typeof(IPartnerTransactionCollectionViewModel))]
public sealed class PartnerTransactionCollectionViewModel : TabViewModel, IPartnerTransactionCollectionViewModel
{
	private readonly IFilteredRepositoryItemsCollection<ITransaction> _filteredTransactions;
	private readonly UIThreadCollection<ITransactionViewModel> _transactionUIThreadCollection;

	public PartnerTransactionCollectionViewModel(
		ILazyTransactionRepository lazyTransactionRepository,
		Func<ILoadingStatusProvider, ILoadingStatusViewModel> loadingStatusViewModelFactory,
		IViewModelCollectionFactory viewModelCollectionFactory,
		Func<IPartnerTransactionFilter> filterFactory,
		IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory,
		ITransactionViewModelFactory transactionViewModelFactory)
	{
		// The repository serves as the loading status provider, so the tab can show progress while
		// transactions load.
		LoadingStatusViewModel = loadingStatusViewModelFactory(lazyTransactionRepository);

		var transactionsFilter = filterFactory();
		// Filtering runs on repository items before any view model is made, so a transaction the
		// filter rejects never gets a view model.
		_filteredTransactions =
			filteredRepositoryItemsCollectionFactory.Create(lazyTransactionRepository.Transactions, transactionsFilter);

		// transactionViewModelFactory.Create is passed as the mapping from each filtered
		// transaction to its view model.
		var collection = viewModelCollectionFactory.Create(_filteredTransactions, transactionViewModelFactory.Create);

		_transactionUIThreadCollection = collection.AsUIThreadCollection();
	}

	public ILoadingStatusViewModel LoadingStatusViewModel { get; }

	public IEnumerable<ITransactionViewModel> Transactions => _transactionUIThreadCollection;

	public override string AnalyticScreenId => "PartnerTransactionCollection";

	public override string Title => mStrings.Transactions;

	public override void Dispose()
	{
		LoadingStatusViewModel.Dispose();
		_filteredTransactions.Dispose();
		_transactionUIThreadCollection.Dispose();

		base.Dispose();
	}
}
