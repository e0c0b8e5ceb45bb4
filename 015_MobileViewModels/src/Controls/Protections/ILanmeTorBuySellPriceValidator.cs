/*
 * Checks a LanmeTor protection price against a price limit for a trade side, returning error text
 * or null.
 */
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Controls.Protections
{
    public interface ILanmeTorBuySellPriceValidator
    {
        string? GetErrorOrNull(TradeSide tradeSide, decimal protectionPrice, decimal priceLimit);
    }
}
