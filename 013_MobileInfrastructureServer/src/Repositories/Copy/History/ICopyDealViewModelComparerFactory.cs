/*
 * Builds a comparer that orders copy deals by a history sorting type and a sort-by option.
 */
using System.Collections.Generic;
using Mobile.Domain.Copy.StrategyProviders.History;
using Mobile.Domain.Trade.History;

namespace Mobile.Infrastructure.Server.Repositories.Copy.History;

public interface ICopyDealViewModelComparerFactory
{
	IComparer<ICopyDeal> Create(HistoryFilterSortingType sortingType, HistoryFilterSortByOptions sortBy);
}
