/*
 * Columns that history can be sorted by; CloseTime is an alias for ClosingTime, both equal to 0.
 */
namespace Mobile.Domain.Trade.History
{
    public enum HistoryFilterSortByOptions
    {
        ClosingTime = 0,
        OpeningTime = 1,
        Symbol = 2,
        Direction = 3,
        Size = 4,
        NetPL = 5,
        CloseTime = ClosingTime,
    }
}
