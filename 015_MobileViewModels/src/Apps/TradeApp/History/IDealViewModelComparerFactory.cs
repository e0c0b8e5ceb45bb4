using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.Domain.Trade.History;

namespace Mobile.ViewModels.Apps.TradeApp.History;

/// <summary>
/// Orders history rows by the column and direction the user chose in the history filter.
/// </summary>
public interface IDealViewModelComparerFactory
{
    IItemsComparer<IDealViewModel> Create(HistoryFilterSortingType sortingType, HistoryFilterSortByOptions sortBy);
}
