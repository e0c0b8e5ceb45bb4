/*
 * Sort direction; Desc, Asc and ByDescending alias the two base values.
 */
namespace Mobile.Domain.Trade.History
{
    public enum HistoryFilterSortingType
    {
        Ascending = 0,
        Descending = 1,
        Desc = Descending,
        Asc = Ascending,
        ByDescending = Descending,
    }
}
