/*
 * Icon kinds shown for a symbol status, numbered from Unknown (0) to LongOnly (6).
 */
namespace Mobile.Domain.Symbols
{
    public enum SymbolStatusIcon
    {
        Unknown,
        Open,
        MarketBreak,
        Closed,
        PendingOrdersAvailable,
        ClosingOnly,
        LongOnly
    }
}
