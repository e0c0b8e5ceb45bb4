/*
 * Symbol trading modes with explicit codes 0 to 3. FullAccess, at 0, is the default value.
 */
namespace Mobile.Domain.Symbols
{
    public enum TradingMode
    {
        FullAccess = 0,
        CloseOnly = 1,
        DisabledWithPendingOrderExecution = 2,
        FullyDisabled = 3,
    }
}
