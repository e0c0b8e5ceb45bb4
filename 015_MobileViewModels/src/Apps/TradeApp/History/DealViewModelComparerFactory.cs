/*
 * Builds a row comparer in two stages. The chosen column decides first, with its direction
 * applied. Ties fall back to a fixed order that ignores the direction.
 */
using System;
using Core.Container;
using Mobile.Domain.Deals;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.Domain.Trade.History;

namespace Mobile.ViewModels.Apps.TradeApp.History;

/// <summary>
/// Rows that compare equal on the chosen column keep a stable order: the later closing deal, then
/// the higher deal id, comes first.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IDealViewModelComparerFactory))]
public sealed class DealViewModelComparerFactory : IDealViewModelComparerFactory
{
    private readonly IDealSizeComparisonService _dealSizeComparisonService;

    public DealViewModelComparerFactory(IDealSizeComparisonService dealSizeComparisonService)
    {
        _dealSizeComparisonService = dealSizeComparisonService;
    }

    public IItemsComparer<IDealViewModel> Create(HistoryFilterSortingType sortingType, HistoryFilterSortByOptions sortBy)
    {
        // Any sortBy value not listed sorts by execution time; symbol names compare
        // case-insensitively, and a null name sorts before any name.
        Func<IClosingLightDeal, IClosingLightDeal, int> compareColumn = sortBy switch
        {
            HistoryFilterSortByOptions.OpeningTime => (x, y) => x.PositionOpenTime.CompareTo(y.PositionOpenTime),
            HistoryFilterSortByOptions.Symbol => (x, y) => string.Compare(x.Symbol?.Name, y.Symbol?.Name, StringComparison.OrdinalIgnoreCase),
            HistoryFilterSortByOptions.Direction => (x, y) => x.TradeSide.CompareTo(y.TradeSide),
            HistoryFilterSortByOptions.Size => (x, y) => _dealSizeComparisonService.Compare(x.ClosedSize, x.BaseToUsdConversionRate, y.ClosedSize, y.BaseToUsdConversionRate),
            HistoryFilterSortByOptions.NetPL => (x, y) => x.NetProfit.CompareTo(y.NetProfit),
            _ => (x, y) => x.ExecutionTimeUtc.CompareTo(y.ExecutionTimeUtc)
        };

        // Descending negates only the column result: with NetPL, 10 against 5 gives 1, then −1, so
        // 10 comes first.
        var sign = sortingType == HistoryFilterSortingType.Descending ? -1 : 1;

        return new ItemsRelayComparer<IDealViewModel>((first, second) =>
        {
            // The sign is applied here only, so the tie-breakers below keep their order in both
            // directions.
            var result = sign * compareColumn(first.Deal, second.Deal);
            if (result != 0)
            {
                return result;
            }

            // The second deal is compared with the first on purpose, so the later execution, then
            // the higher id, comes first.
            result = second.Deal.ExecutionTimeUtc.CompareTo(first.Deal.ExecutionTimeUtc);
            return result != 0 ? result : second.Deal.Id.CompareTo(first.Deal.Id);
        });
    }
}
